// Stand-in for the game's servers: replies to the requests of the in-game features (jobs), each
// computed from the request and the player's state kept for the run. The features are split over
// JobsGm.cs (the stand-in's own GM commands), JobsWorld.cs (scene, NPCs, monsters, combat),
// JobsGrowth.cs (god weapons, costumes, mounts, wings, skills, ranks, medals, cards, achievements),
// JobsActivities.cs (draws, activities, gifts, sign-in), JobsQuests.cs (quests, dungeons, camp war,
// arena, escort), JobsCross.cs (cross-server battle), JobsTreasure.cs (treasure hunt, spending rebate), JobsBossHome.cs (boss home floors), JobsFloor.cs (the dungeon hall's story dungeons and treasure realms), JobsGuildActs.cs (guild boss, manor stage), JobsGuildStorage.cs (guild storage), JobsTeamDungeon.cs (team dungeons), JobsEnvelopes.cs (recharge red envelopes), JobsSocial.cs (chat, mail, friends, party, guild) and JobsItems.cs (bag, shops,
// mall, auction, trade, recharge); each answers null for a code it does not serve.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> HandleJob(Session s, int code, JObject req)
        {
            if (s.role == null)
                return new Reply[0];
            return Spending(s, Followed(s, EnvelopeJob(s, code, req) ?? TreasureJob(s, code, req) ?? GmJob(s, code, req) ?? WorldJob(s, code, req) ?? GrowthJob(s, code, req) ?? ActivityJob(s, code, req)
                ?? CampWarJob(s, code, req) ?? CrossJob(s, code, req) ?? FloorJob(s, code, req) ?? QuestJob(s, code, req) ?? BossHomeJob(s, code, req) ?? GuildActJob(s, code, req) ?? GuildStorageJob(s, code, req) ?? SocialJob(s, code, req) ?? ItemJob(s, code, req) ?? TeamDungeonJob(s, code, req) ?? new Reply[0]));
        }

        static readonly Dictionary<string, List<JObject>> tables = new Dictionary<string, List<JObject>>();

        /// <summary>The rows of one of the client's data tables (src/Resources/&lt;name&gt;.json, copied beside the program).</summary>
        static List<JObject> Table(string name)
        {
            lock (tables)
            {
                if (!tables.TryGetValue(name, out var rows))
                {
                    var path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
                    tables[name] = rows = File.Exists(path) ? (JObject.Parse(File.ReadAllText(path))["data"] as JArray ?? new JArray()).OfType<JObject>().ToList() : new List<JObject>();
                }
                return rows;
            }
        }
    }
}
