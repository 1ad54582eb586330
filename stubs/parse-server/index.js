// Stand-in for the game's back end and billing validation, for local runs only.
// A real ParseServer at /parse (PostgreSQL) plus POST /validate, a billing
// stand-in that answers every purchase-validation request as unpaid.
// Log to stdout only (no ./logs folder); must be set before parse-server is loaded.
process.env.PARSE_SERVER_LOGS_FOLDER = 'null';
const express = require('express');
const { ParseServer } = require('parse-server');

const port = Number(process.env.PARSE_PORT || 1337);
const host = '127.0.0.1';

async function main() {
  const server = new ParseServer({
    appId: 'streetchallenge',
    masterKey: 'local-master-key',
    restAPIKey: 'local-rest-key',
    serverURL: `http://${host}:${port}/parse`,
    databaseURI: process.env.PARSE_DATABASE_URI || 'postgres://parse:parse@127.0.0.1:5432/parse',
    cloud: __dirname + '/cloud/main.js',
    directAccess: false,
    allowClientClassCreation: true,
  });
  await server.start();

  const app = express();
  app.use('/parse', server.app);

  app.post('/validate', express.json(), (req, res) => {
    const body = req.body || {};
    const data = (body.receipt && body.receipt.data) || {};
    const product = data.productId || 'unknown-product';
    const bundle = data.packageName || body.application || 'unknown-application';
    const store = body.storename || 'unknown-store';
    res.status(200).json({
      status: 21003,
      message: `purchase ${product} of ${bundle} in store ${store} is not paid: no billing service here`,
    });
  });

  app.listen(port, host, () => {
    console.log(`parse stand-in listening on http://${host}:${port}/parse (validate: /validate)`);
  });
}

main().catch((err) => {
  console.error(err);
  process.exit(1);
});
