// Stand-in for the game's servers: the account store kept across a restart of the stand-in, as the
// real servers keep it: the accounts, their characters and the quick-login keys are written to the
// settings' stateFile whenever a character is created or enters, and read back when the stand-in
// starts, so a client that lost the connection can reconnect (10005) once the stand-in is back.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        class SavedAccounts
        {
            public Dictionary<string, List<Role>> accounts = new Dictionary<string, List<Role>>();
            public Dictionary<long, string> quickKeys = new Dictionary<long, string>();
        }

        void LoadAccounts()
        {
            if (settings.stateFile.Length == 0 || !File.Exists(settings.stateFile))
                return;
            var saved = JObject.Parse(File.ReadAllText(settings.stateFile)).ToObject<SavedAccounts>();
            foreach (var account in saved.accounts)
                accounts[account.Key] = account.Value;
            foreach (var key in saved.quickKeys)
                quickKeys[key.Key] = key.Value;
            nextRoleId = accounts.Values.SelectMany(l => l).Select(r => r.id + 1).DefaultIfEmpty(nextRoleId).Max();
        }

        void SaveAccounts()
        {
            if (settings.stateFile.Length == 0)
                return;
            File.WriteAllText(settings.stateFile, JObject.FromObject(new SavedAccounts
            {
                accounts = accounts.ToDictionary(a => a.Key, a => a.Value),
                quickKeys = quickKeys.ToDictionary(k => k.Key, k => k.Value),
            }).ToString());
        }
    }
}
