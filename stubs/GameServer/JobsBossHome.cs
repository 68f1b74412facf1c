// Stand-in for the game's servers: the boss home (FloorPanel's 传奇挑战 tab, function 87). Its floors are BossHomeDataTbl rows:
// 32020 enters a floor (its id as the chapter) inside the row's enterTime, from its level, with the row's times entries a day,
// for cost.num of its ticket (cost.type) from the bag; the character goes to the row's scene (sceneType 14), where the bosses
// are the scene's MonDataTbl monsters of type 3, and is told its stay's end (12011, the row's time in seconds) and the bosses
// alive (12602, again to everyone on the floor at each kill); when the stay is up it is sent back to town, as 32021 does at once.
// The floors' bosses alive also go out with the field bosses (12607, JobsQuests' BossScenes). Each reply is computed from the request and the state kept for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        const int BossHomeFunction = 87, BossHomeSceneType = 14, BossType = 3;

        class BossHomeVisits
        {
            public DateTime day;
            public readonly Dictionary<int, int> used = new Dictionary<int, int>();   // floor id -> entries today
            public long until;                                                         // unix seconds the current stay ends
        }

        readonly Dictionary<long, BossHomeVisits> bossHomeVisits = new Dictionary<long, BossHomeVisits>();

        BossHomeVisits VisitsOf(Role r)
        {
            if (!bossHomeVisits.TryGetValue(r.id, out var v) || v.day != DateTime.Today)
                bossHomeVisits[r.id] = v = new BossHomeVisits { day = DateTime.Today };
            return v;
        }

        static bool BossHomeScene(int scene) => (int?)SceneRow(scene)?["sceneType"] == BossHomeSceneType;

        IEnumerable<Reply> BossHomeJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                case 32020: return EnterBossHome(s, (int?)req["chapter"] ?? 0);
                // Leaving a boss home floor for the town (the scene panel's quit, DUNGEONS_BOSSHOME_LEAVE).
                case 32021:
                    if (!BossHomeScene(PlaceOf(s.role).scene))
                        return null;
                    return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
                default: return null;
            }
        }

        IEnumerable<Reply> EnterBossHome(Session s, int id)
        {
            var me = s.role;
            var row = Table("BossHomeDataTbl").FirstOrDefault(b => (int)b["id"] == id);
            var visits = VisitsOf(me);
            var h = Of(me);
            int now = DateTime.Now.Hour * 100 + DateTime.Now.Minute;
            int scene = (int?)row?["scene"] ?? 0;
            int cost = (int?)row?["cost"]?["num"] ?? 0;
            if (row == null || !BossHomeScene(scene) || me.level < Math.Max(FunctionLevel(BossHomeFunction), (int)row["level"])
                || now < (int)row["enterTime"]["start"] || now > (int)row["enterTime"]["stop"]
                || visits.used.TryGetValue(id, out int used) && used >= (int)row["times"] || GoodsCount(h, (int)row["cost"]["type"]) < cost)
                return new[] { R(32020, ChapterLines(), REFUSED) };
            visits.used[id] = used + 1;
            long until = NowSec + (int)row["time"];
            visits.until = until;
            var paid = Take(h, (int)row["cost"]["type"], cost);
            var at = (SceneRow(scene)["initPositions"] as JArray)?.FirstOrDefault();
            After((int)row["time"] * 1000L, () =>
            {
                if (sessions.Contains(s) && s.role == me && PlaceOf(me).scene == scene && visits.until == until)
                {
                    var back = MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY);
                    Push(s, back.code, back.body);
                }
            });
            return new[]
            {
                R(32020, ChapterLines()),
                MoveTo(s, scene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY),
                Changed(BAG, paid),
                R(12011, new JObject
                {
                    ["time"] = until,
                    ["times"] = new JArray(visits.used.Select(u => new JObject { ["id"] = u.Key, ["times"] = u.Value })),
                }),
                R(12602, BossHomeBosses(scene, 1)),
            };
        }

        // The bosses of a floor's scene (its MonDataTbl type 3 monsters, JobsQuests' BossesOf) with how many of each are alive on the line.
        JObject BossHomeBosses(int scene, int line)
        {
            var mobs = WorldOf(scene, line).mobs;
            return new JObject
            {
                ["boss"] = new JArray(BossesOf(scene).Select(b => new JObject { ["type"] = b, ["num"] = mobs.Count(m => (int?)m.row["monid"] == b && !m.dead) })),
            };
        }

        // A kill on a boss home floor: everyone there is told the bosses left.
        IEnumerable<Reply> BossHomeKilled(Session s, Mob mob)
        {
            var p = PlaceOf(s.role);
            if (!BossHomeScene(p.scene) || (int?)mob.row["type"] != BossType)
                return new Reply[0];
            var left = BossHomeBosses(p.scene, p.line);
            foreach (var o in Near(s).ToList())
                Push(o, 12602, left);
            return new[] { R(12602, left) };
        }
    }
}
