#!/usr/bin/env bash
# Starts the local stand-in for the game's Parse back end (PostgreSQL + node index.js).
# Idempotent; run from any directory, as root, on Debian 12.
set -euo pipefail

DIR="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PORT="${PARSE_PORT:-1337}"
HEALTH="http://127.0.0.1:${PORT}/parse/health"
LOG="$DIR/server.log"

healthy() {
  node -e "require('http').get(process.argv[1], r => process.exit(r.statusCode === 200 ? 0 : 1)).on('error', () => process.exit(1))" "$HEALTH"
}

# node keeps answering /parse/health when PostgreSQL is down, so check both.
if healthy && pg_isready -q -h 127.0.0.1; then
  echo "parse stand-in already up at http://127.0.0.1:${PORT}/parse"
  exit 0
fi

# PostgreSQL
if ! command -v pg_ctlcluster >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
PGVER="$(ls /usr/lib/postgresql | sort -V | tail -n 1)"
if [ ! -d "/etc/postgresql/$PGVER/main" ]; then
  pg_createcluster "$PGVER" main
fi
if ! pg_ctlcluster "$PGVER" main status >/dev/null 2>&1; then
  pg_ctlcluster "$PGVER" main start
fi
for _ in $(seq 1 30); do
  pg_isready -q -h 127.0.0.1 && break
  sleep 1
done
pg_isready -h 127.0.0.1

pgsql() { (cd / && runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtAc "$1"); }
if [ "$(pgsql "SELECT 1 FROM pg_roles WHERE rolname = 'parse'")" != "1" ]; then
  pgsql "CREATE ROLE parse LOGIN PASSWORD 'parse'"
fi
if [ "$(pgsql "SELECT 1 FROM pg_database WHERE datname = 'parse'")" != "1" ]; then
  pgsql "CREATE DATABASE parse OWNER parse"
fi

# node packages
if [ ! -d "$DIR/node_modules/parse-server" ]; then
  (cd "$DIR" && npm ci --no-audit --no-fund)
fi

# server (may still be running if only PostgreSQL was down)
if ! healthy; then
  (cd "$DIR" && setsid nohup node index.js &) >"$LOG" 2>&1 < /dev/null
fi
for _ in $(seq 1 60); do
  if healthy; then
    echo "parse stand-in ready at http://127.0.0.1:${PORT}/parse (log: $LOG)"
    exit 0
  fi
  sleep 1
done
echo "parse stand-in did not come up within 60 s; log tail:" >&2
tail -n 40 "$LOG" >&2 || true
exit 1
