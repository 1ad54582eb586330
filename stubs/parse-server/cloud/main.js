// Stand-in for the game's cloud code (plain re-creation for local runs only).

Parse.Cloud.beforeSave('Gifts', (request) => {
  const gift = request.object;
  if (gift.get('active') === undefined) {
    gift.set('active', true);
  }
});

Parse.Cloud.define('removePresent', async (request) => {
  const id = request.params.present;
  if (!id) {
    throw new Parse.Error(Parse.Error.INVALID_QUERY, 'missing param: present');
  }
  const gift = await new Parse.Query('Gifts').get(id, { useMasterKey: true });
  gift.set('active', false);
  await gift.save(null, { useMasterKey: true });
  return id;
});
