// Stand-in for the game's servers: the cross-server battlefield (sign-up queue, the entry window, the jump to the
// battle scene and back, the mining of crystals, handing them in for honour and points, the two sides' honour, the
// result, and the cooldown after leaving a battle early). Each reply is computed from the request, the characters
// kept for the run, CrossServiceBattleConfigTbl and the stand-in's clock.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Function 74 is the battle's gate; the entry window after the queue fills and the cooldown after leaving early.
        const int CrossFunction = 74, CrossEnterSeconds = 60, CrossDesertSeconds = 90;
        const byte CROSS_NONE = 0, CROSS_WAITING = 1, CROSS_CAN_ENTER = 2, CROSS_ENTERED = 3;

        class CrossState
        {
            public int type, index, time, backScene, backX, backY;
            public byte state, kingdom;
            public long cdUntil;
            public int stone, handed, honour, points;
            public long collecting, collectUntil;   // the crystal being mined and when the mining is done (ms)
        }

        // A crystal of a battle: placed from the battle scene's DataSceneCollectRefreshTbl rows; mined, it is gone
        // until the row's respawn seconds have passed.
        class Crystal
        {
            public long id;
            public int cfg, x, y, respawn;
            public bool gone;
        }

        readonly Dictionary<int, List<Crystal>> crystals = new Dictionary<int, List<Crystal>>();   // battle type -> its crystals
        long nextCrystalId = 3000001;

        readonly Dictionary<long, CrossState> cross = new Dictionary<long, CrossState>();
        readonly Dictionary<int, List<Session>> crossQueue = new Dictionary<int, List<Session>>();
        readonly Dictionary<int, int[]> crossHonour = new Dictionary<int, int[]>();   // battle type -> {red, blue}
        readonly HashSet<Session> crossTold = new HashSet<Session>();

        IEnumerable<Reply> CrossJob(Session s, int code, JObject req)
        {
            // The battle's open state and the sign-up cooldown are told once the character stands in its scene (12001), on its next request.
            if (PlaceOf(s.role).inScene && crossTold.Add(s))
            {
                Push(s, 11000, new JObject { ["is_open"] = CrossOpen(CrossRows().FirstOrDefault()) ? 1 : 0 });
                Push(s, 11001, new JObject { ["time"] = (int)CrossOf(s.role).cdUntil });   // the desertion cooldown's end (0: none)
            }
            switch (code)
            {
                case 11002: return CrossRegister(s, (int?)req["id"] ?? 0);
                case 11003: return CrossEnter(s);
                case 11004: return CrossQuit(s);
                case 11008: return CrossHandIn(s);
                case 12901 when InCrossScene(s): return (long?)req["collect_id"] is long id && id != 0 ? CrossCollect(s, id) : CrossMined(s);
                case 12902 when InCrossScene(s): return CrossCollectCancel(s);
            }
            return null;
        }

        static List<JObject> CrossRows() => Table("CrossServiceBattleConfigTbl");
        static JObject CrossRow(int type) => CrossRows().FirstOrDefault(r => (int)r["battleType"] == type);
        static int CrossNow() => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // A slot of the row's "time" list (HHMM, the stand-in's UTC day) holding now, or null.
        static JToken CrossSlot(JObject row)
        {
            var now = DateTime.UtcNow;
            int hm = now.Hour * 100 + now.Minute;
            return (row?["time"] as JArray)?.FirstOrDefault(t => (int)t["openTime"] <= hm && hm < (int)t["endTime"]);
        }

        static bool CrossOpen(JObject row) => CrossSlot(row) != null;

        // The end of today's open slot, in unix seconds.
        static int CrossEnd(JObject row)
        {
            int end = (int?)CrossSlot(row)?["endTime"] ?? 0;
            var day = DateTime.UtcNow.Date.AddHours(end / 100).AddMinutes(end % 100);
            return (int)new DateTimeOffset(day, TimeSpan.Zero).ToUnixTimeSeconds();
        }

        CrossState CrossOf(Role r)
        {
            if (!cross.TryGetValue(r.id, out var c))
                cross[r.id] = c = new CrossState();
            return c;
        }

        static JObject CrossRegisterBody(CrossState c) => new JObject { ["id"] = c.type, ["state"] = c.state, ["index"] = c.index, ["time"] = c.time };

        // Sign-up: in the battle's open time, at the row's levels, not in the cooldown, not already queued or inside.
        // The queue starts a battle once it holds the row's defaultBattleNum players: each is told it may enter.
        IEnumerable<Reply> CrossRegister(Session s, int type)
        {
            var row = CrossRow(type);
            var c = CrossOf(s.role);
            int lv = s.role.level;
            if (row == null || !CrossOpen(row) || lv < FunctionLevel(CrossFunction) || lv < (int)row["needLv"]["baseLv"] || lv > (int)row["needLv"]["topLv"]
                || c.cdUntil > CrossNow() || c.state == CROSS_WAITING || c.state == CROSS_ENTERED)
                return new[] { R(11002, CrossRegisterBody(c), REFUSED) };
            if (!crossQueue.TryGetValue(type, out var queue))
                crossQueue[type] = queue = new List<Session>();
            queue.Add(s);
            c.type = type;
            c.state = CROSS_WAITING;
            c.index = queue.Count;
            c.time = CrossNow();
            var replies = new List<Reply> { R(11002, CrossRegisterBody(c)) };
            if (queue.Count >= Math.Max(1, (int)row["defaultBattleNum"]))
            {
                foreach (var o in queue)
                {
                    var oc = CrossOf(o.role);
                    oc.state = CROSS_CAN_ENTER;
                    oc.time = CrossNow() + CrossEnterSeconds;
                    if (o == s) replies.Add(R(11002, CrossRegisterBody(oc)));
                    else Push(o, 11002, CrossRegisterBody(oc));
                }
                queue.Clear();
            }
            return replies;
        }

        IEnumerable<Session> CrossIn(int type) => sessions.Where(o => o.role != null && cross.TryGetValue(o.role.id, out var c) && c.state == CROSS_ENTERED && c.type == type).ToList();

        JObject CrossMyInfo(CrossState c) => new JObject
        {
            ["kingdom"] = c.kingdom, ["t_kill"] = 0, ["t_assist"] = 0, ["t_stone"] = c.handed, ["stone"] = c.stone,
            ["h_kill"] = 0, ["h_assist"] = 0, ["h_stone"] = c.honour, ["p_kill"] = 0, ["p_assist"] = 0, ["p_stone"] = c.points,
        };

        JObject CrossHonourBody(int type)
        {
            if (!crossHonour.TryGetValue(type, out var h))
                crossHonour[type] = h = new int[2];
            return new JObject { ["red_honor"] = h[0], ["blue_honor"] = h[1] };
        }

        // Entering, inside the entry window: the side with fewer players now inside, then the battle scene.
        IEnumerable<Reply> CrossEnter(Session s)
        {
            var c = CrossOf(s.role);
            var row = CrossRow(c.type);
            int scene = (int?)row?["senceId"] ?? 0;
            if (c.state != CROSS_CAN_ENTER || c.time < CrossNow() || SceneRow(scene) == null)
                return new[] { R(11003, new JObject(), REFUSED) };
            var inside = CrossIn(c.type);
            c.kingdom = (byte)(inside.Count(o => cross[o.role.id].kingdom == 1) <= inside.Count(o => cross[o.role.id].kingdom == 2) ? 1 : 2);
            c.state = CROSS_ENTERED;
            c.stone = c.handed = c.honour = c.points = 0;
            var here = PlaceOf(s.role);
            c.backScene = here.scene; c.backX = here.x; c.backY = here.y;
            var at = (SceneRow(scene)["initPositions"] as JArray)?.FirstOrDefault();
            return new[]
            {
                R(11007, CrossMyInfo(c)),
                R(11005, new JObject { ["type"] = c.type, ["end_time"] = CrossEnd(row) }),
                R(11006, CrossHonourBody(c.type)),
                R(11002, CrossRegisterBody(c)),
                MoveTo(s, scene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY),
                R(12503, FlagSyn(CrystalsOf(c.type).Where(k => !k.gone), new long[0])),
            };
        }

        // Leaving: back where the character came from; leaving while the battle is still on starts the cooldown (11001).
        IEnumerable<Reply> CrossQuit(Session s)
        {
            var c = CrossOf(s.role);
            if (c.state != CROSS_ENTERED)
                return new[] { R(11004, new JObject(), REFUSED) };
            var row = CrossRow(c.type);
            bool over = crossHonour.TryGetValue(c.type, out var h) && h.Max() >= (int?)row?["topHonourValue"];
            c.state = CROSS_NONE;
            c.stone = 0;
            c.collecting = 0;
            var replies = new List<Reply> { MoveTo(s, c.backScene, c.backX, c.backY), R(11002, CrossRegisterBody(c)) };
            if (!over && CrossOpen(row))
            {
                c.cdUntil = CrossNow() + CrossDesertSeconds;
                replies.Add(R(11001, new JObject { ["time"] = (int)c.cdUntil }));
            }
            return replies;
        }

        bool InCrossScene(Session s) => cross.TryGetValue(s.role.id, out var c) && c.state == CROSS_ENTERED && PlaceOf(s.role).scene == ((int?)CrossRow(c.type)?["senceId"] ?? 0);

        // The battle's crystals: each DataSceneCollectRefreshTbl row of its scene places `num` of its collect on the row's
        // listed cells, else across its range.
        List<Crystal> CrystalsOf(int type)
        {
            if (crystals.TryGetValue(type, out var list))
                return list;
            crystals[type] = list = new List<Crystal>();
            int scene = (int?)CrossRow(type)?["senceId"] ?? 0;
            foreach (var row in Table("DataSceneCollectRefreshTbl").Where(r => (int?)r["sceneId"] == scene))
            {
                var range = row["position"];
                var cells = (range?["poslist"] as JArray ?? new JArray()).Select(c => ((int)c["x"], (int)c["y"])).ToList();
                int lx = (int?)range?["lt"]?["x"] ?? 0, ty = (int?)range?["lt"]?["y"] ?? 0, rx = (int?)range?["rd"]?["x"] ?? lx, by = (int?)range?["rd"]?["y"] ?? ty;
                for (int i = 0; i < ((int?)row["num"] ?? 1); i++)
                {
                    var cell = i < cells.Count ? cells[i] : (Math.Min(lx, rx) + i % (Math.Abs(rx - lx) + 1), Math.Min(ty, by) + i / (Math.Abs(rx - lx) + 1) % (Math.Abs(ty - by) + 1));
                    list.Add(new Crystal { id = nextCrystalId++, cfg = (int)row["collectId"], x = cell.Item1, y = cell.Item2, respawn = (int?)row["respawn"] ?? 0 });
                }
            }
            return list;
        }

        static JObject FlagSyn(IEnumerable<Crystal> entering, IEnumerable<long> leaving) => new JObject
        {
            ["flag_enter_infos"] = new JArray(entering.Select(k => new JObject
            {
                ["flag_id"] = k.id, ["flag_cfg_id"] = k.cfg, ["pos_x"] = k.x, ["pos_y"] = k.y, ["owner_type"] = 0, ["owner_id"] = new JArray(),
            })),
            ["del_flag_ids"] = new JArray(leaving),
        };

        // Mining starts at a crystal still standing within reach (2 cells), below the row's carry limit, one at a time;
        // the reply gives the end of the mining (the collect's time, unix seconds). A refused start also stops the mining (12902).
        IEnumerable<Reply> CrossCollect(Session s, long collectId)
        {
            var c = CrossOf(s.role);
            var row = CrossRow(c.type);
            var p = PlaceOf(s.role);
            var k = CrystalsOf(c.type).FirstOrDefault(x => x.id == collectId && !x.gone);
            var cfg = Table("CollectDataTbl").FirstOrDefault(r => (int?)r["id"] == k?.cfg);
            if (k == null || cfg == null || Math.Abs(k.x - p.x) > 2 || Math.Abs(k.y - p.y) > 2 || c.stone >= (int)row["mineCarryLimit"] || c.collecting != 0)
                return new[]
                {
                    R(12901, new JObject { ["collect_id"] = collectId, ["time"] = 0 }, REFUSED),
                    R(12902, new JObject { ["collect_id"] = collectId, ["reason"] = 1 }),
                };
            int seconds = (int?)cfg["time"] ?? 0;
            c.collecting = k.id;
            c.collectUntil = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + seconds * 1000L - 500;
            return new[] { R(12901, new JObject { ["collect_id"] = collectId, ["time"] = CrossNow() + seconds }) };
        }

        // The mining's end (12901 with no crystal, as the client's progress bar sends it once full): after the collect's time
        // the ore is carried (11007) and the crystal is gone for everyone in the battle until it grows back.
        IEnumerable<Reply> CrossMined(Session s)
        {
            var c = CrossOf(s.role);
            var k = CrystalsOf(c.type).FirstOrDefault(x => x.id == c.collecting && !x.gone);
            if (k == null || DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() < c.collectUntil)
            {
                c.collecting = 0;
                return new[] { R(12901, new JObject { ["collect_id"] = 0, ["time"] = 0 }, REFUSED) };
            }
            c.collecting = 0;
            c.stone++;
            k.gone = true;
            int type = c.type;
            var gone = FlagSyn(new Crystal[0], new[] { k.id });
            foreach (var o in CrossIn(type).Where(o => o != s))
                Push(o, 12503, gone);
            After(k.respawn * 1000L, () =>
            {
                k.gone = false;
                foreach (var o in CrossIn(type))
                    Push(o, 12503, FlagSyn(new[] { k }, new long[0]));
            });
            return new[] { R(12503, gone), R(11007, CrossMyInfo(c)) };
        }

        IEnumerable<Reply> CrossCollectCancel(Session s)
        {
            var c = CrossOf(s.role);
            long id = c.collecting;
            c.collecting = 0;
            return new[] { R(12902, new JObject { ["collect_id"] = id, ["reason"] = 0 }, id == 0 ? REFUSED : 0) };
        }

        // Handing in ore: at least mineHandNum carried, at most mineHandMaxTimes a battle; each hand-in gives the side
        // mineHandPkHonor honour and the player mineHandPoint points a stone. The side reaching topHonourValue wins (11009).
        IEnumerable<Reply> CrossHandIn(Session s)
        {
            var c = CrossOf(s.role);
            var row = CrossRow(c.type);
            if (c.state != CROSS_ENTERED || c.stone < (int)row["mineHandNum"] || c.handed >= (int)row["mineHandMaxTimes"])
                return new[] { R(11008, new JObject(), REFUSED) };
            CrossHonourBody(c.type);
            var h = crossHonour[c.type];
            int honour = (int)row["mineHandPkHonor"], points = (int)row["mineHandPoint"] * c.stone;
            h[c.kingdom - 1] += honour;
            c.honour += honour;
            c.points += points;
            c.handed++;
            c.stone = 0;
            var inside = CrossIn(c.type);
            foreach (var o in inside.Where(o => o != s))
                Push(o, 11006, CrossHonourBody(c.type));
            var replies = new List<Reply> { R(11007, CrossMyInfo(c)), R(11006, CrossHonourBody(c.type)) };
            if (h[c.kingdom - 1] >= (int)row["topHonourValue"])
            {
                var result = new JObject
                {
                    ["winner"] = c.kingdom,
                    ["players"] = new JArray(inside.Select(o => cross[o.role.id]).Zip(inside, (oc, o) => new { oc, o })
                        .OrderByDescending(p => p.oc.honour).Select((p, i) => new JObject
                        {
                            ["rank"] = i + 1, ["id"] = p.o.role.id, ["honor"] = p.oc.honour, ["point"] = p.oc.points, ["h_stone"] = p.oc.honour,
                            ["h_kill"] = 0, ["h_assist"] = 0, ["h_rank"] = 0, ["kingdom"] = p.oc.kingdom, ["server_no"] = 1, ["vip"] = 0, ["card"] = 0, ["name"] = p.o.role.name,
                        })),
                };
                foreach (var o in inside.Where(o => o != s))
                    Push(o, 11009, result);
                replies.Add(R(11009, result));
            }
            return replies;
        }
    }
}
