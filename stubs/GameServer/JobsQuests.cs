// Stand-in for the game's servers: quests (main, side, daily bounty), personal dungeons, field bosses, daily escort, arena, the events hub's world boss, underground palace and monster siege.
// Each reply is computed from the request and the character's state kept for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // A character's quests (TaskInfo by id; the id is the quest's TaskcfgTbl id).
        class QuestBook
        {
            public readonly Dictionary<long, JObject> tasks = new Dictionary<long, JObject>();
        }

        readonly Dictionary<long, QuestBook> questBooks = new Dictionary<long, QuestBook>();
        readonly Dictionary<Session, long> worldEntered = new Dictionary<Session, long>();   // the login whose world-entry pushes a session got

        const byte TASK_UNDO = 0, TASK_DOING = 1, TASK_REWARD = 2, TASK_LOCKED = 3;
        const byte LIST_ALL = 1, LIST_ADD = 2, LIST_MODIFY = 3, LIST_DELETE = 4;
        const int TARGET_MONSTER = 1, TARGET_NPC = 2, TARGET_ITEM = 3;

        IEnumerable<Reply> QuestJob(Session s, int code, JObject req)
        {
            var me = s.role;
            switch (code)
            {
                // Quests: the list, accept (0 -> 1), talk to an NPC target, reward (2 -> removed, the next main quest follows).
                case 42000: GiveDaily(me, QuestsOf(me)); GiveOffer(me, QuestsOf(me)); return new[] { R(code, QuestList(LIST_ALL, QuestsOf(me).tasks.Values)), R(42014, DailyInfo(me)), R(42016, OfferInfo(me)) };
                case 42001: return Accept(me, (long?)req["task_id"] ?? 0);
                case 42010: return Talk(me, (int?)req["id"] ?? 0);
                case 42002: return Reward(s, (long?)req["task_id"] ?? 0, (int?)req["draw_type"] ?? 0);

                // The daily (bounty) quest run of NewTaskPanel's bounty tab: raise the stars (42009), finish the day's runs at once (42012).
                case 42009: return DailyStars(me);
                case 42012: return DailyOneKey(s);

                // Bounty offers (the Elder's OfferTaskView): raise the posted offer's colour (42017: 1 a step, 2 up to the best), claim a
                // finished offer (42018, doubled for DataDailyOfferTaskTbl's doubleCost).
                case 42017: return OfferRefresh(me, (int?)req["type"] ?? 1);
                case 42018: return OfferReward(s, (long?)req["task_id"] ?? 0, (int?)req["is_double"] ?? 0);

                // Asked on each scene load and by the world boss's reward panel: the world boss's damage reward tiers (from today's damage).
                // The first after a login also carries the world-entry pushes: the world boss's open state; the escort lists, the personal dungeons' tries, the rune mine's state, the experience (guild) dungeon's entries (32022), the treasure realms' tries (32014, JobsFloor.cs) and the meal state (13201, JobsActivities.cs) go with them.
                case 12903:
                    if (worldEntered.TryGetValue(s, out var entered) && entered == me.lastLogin) return new[] { R(code, BossRewards(me)) };
                    worldEntered[s] = me.lastLogin;
                    return new[] { R(code, BossRewards(me)), R(12801, BossState()), R(12605, SiegeState()), R(21003, DailyEscorts(me)), R(21002, Cargos(me)), R(32080, SingleDungeons(me)), R(32007, MainLine(me)), R(32020, ChapterLines()), R(13327, MineTimes(me)), R(13326, MineState()), R(12008, PkStage()), R(32022, GuildDungeonState(me)), R(32014, RealmTimes(me)), MealState(s) };

                // The underground palace (events hub): enter its scene (left by 32021 as the mine).
                case 32078: return EnterPalace(s);

                // The monster siege (events hub): enter the Molten Fort while it is on.
                case 12510: return EnterSiege(s);

                // Leaving the world boss's (and the monster siege's) Molten Fort back to the main city (DungeonScenePlane's quit).
                case 12802 when PlaceOf(me).scene == BossScene && (int?)req["scene_id"] == (int)settings.startSceneId:
                    return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
                // Any other scene change the client asks (PlayerManager.ChangeScene: the tracker's entry of a quest in another map).
                case 12802: return ChangeScene(s, (int?)req["scene_id"] ?? 0, (int?)req["x"] ?? 0, (int?)req["y"] ?? 0);

                // The world boss's damage reward tier claim (cfg = the tier's damVal).
                case 12904: return ClaimBossReward(me, (int?)req["cfg"] ?? 0);

                // Field bosses (the events hub's boss tab, BossSearchView): each boss scene's bosses alive on the character's line and the dead ones' kill and respawn times.
                case 12607: return new[] { R(code, FieldBosses(me)) };
                // The chapter panel's field-map entry (DungeonTransPanel): the bosses alive in that map, on the line it leads to.
                case 12602: return new[] { R(code, BossHomeBosses((int?)req["scene_id"] ?? 0, PlaceOf(me).scene == ((int?)req["scene_id"] ?? 0) ? PlaceOf(me).line : 0)) };

                // Dungeons: enter (the scene changes to the dungeon's), clear its monsters for the settlement, leave back to town.
                case 32001: return EnterDungeon(s, (int?)req["dungeon_id"] ?? 0, (int?)req["dungeon_layer"] ?? 1);
                case 32002: return LeaveDungeon(s);
                case 32067: return new[] { R(code, DungeonPicked(me)) };

                // The rune mine (events hub): enter its scene when open and the level allows, leave back to town.
                case 12006: return EnterMine(s);
                case 32021: return LeaveMine(s);

                // PK King (events hub): enter its scene while the day's round is open and the level allows (12008 is its schedule).
                case 12007: return EnterPk(s);

                // Daily escort: open it at its NPC (21004), refresh the cart offered (21006), take a cart (21005), hand it in at its path's NPCs (21001).
                case 21004: return OpenEscort(me, (int?)req["id"] ?? 0);
                case 21006: return RefreshEscort(me, (int?)req["id"] ?? 0, (int?)req["is_onekey"] ?? 0);
                case 21005: return StartEscort(me, (int?)req["id"] ?? 0, (int?)req["escort_id"] ?? 0);
                case 21001: return CommitEscort(s, (int?)req["id"] ?? 0, (int?)req["progress"] ?? 0);

                // Arena: the ranking (characters and the stand-in's mirrored guards), challenge, bought tries, the mirrors' info.
                case 19100:
                case 19106: return new[] { R(19100, ArenaInfo(me)) };
                case 19200: return ArenaFight(s, (long?)req["defense_id"] ?? 0);
                case 19201: return ArenaReady(s);
                case 19102: return ArenaTakeReward(me);
                case 12803 when PlaceOf(me).scene == ArenaScene: return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
                case 19103: return ArenaBuy(me, (int?)req["buy_count"] ?? 0);
                case 13004:
                {
                    var mirror = arenaMirrors?.FirstOrDefault(m => m.id == ((long?)req["id"] ?? 0));
                    return mirror == null ? null : new[] { R(code, new JObject { ["other_id"] = mirror.id, ["player_info"] = PlayerInfo(mirror) }) };
                }
                default: return null;
            }
        }

        QuestBook QuestsOf(Role r)
        {
            if (!questBooks.TryGetValue(r.id, out var book))
            {
                questBooks[r.id] = book = new QuestBook();
                var first = Table("TaskcfgTbl").Where(q => (int)q["type"] == 1).OrderBy(q => (int)q["id"]).FirstOrDefault();
                if (first != null)
                    Give(r, book, first);
                foreach (var side in Table("TaskcfgTbl").Where(q => (int)q["type"] == 4))
                    Give(r, book, side);
            }
            return book;
        }

        // A quest handed to the character: to accept at its NPC, in progress at once when taken automatically, locked below its level.
        JObject Give(Role r, QuestBook book, JObject cfg)
        {
            int lv = (cfg["accessCond"] as JArray ?? new JArray()).Where(c => (string)c["condKey"] == "lv").Select(c => int.Parse((string)c["condVal1"])).DefaultIfEmpty(0).Max();
            var task = new JObject
            {
                ["id"] = (long)cfg["id"], ["tid"] = (int)cfg["id"], ["type"] = (int)cfg["type"],
                ["status"] = lv > r.level ? TASK_LOCKED : (string)cfg["accessWay"] == "auto" ? TASK_DOING : TASK_UNDO,
                ["target"] = new JArray((cfg["target"] as JArray ?? new JArray()).Select(t => new JObject
                {
                    ["type"] = (int)t["type"], ["id"] = (int)t["id"], ["srcnum"] = 0, ["destnum"] = (int)t["type"] == TARGET_NPC ? 1 : (int)t["dest"],  // an NPC target's dest is its talk id
                })),
            };
            book.tasks[(long)task["id"]] = task;
            return task;
        }

        static JObject QuestList(byte type, IEnumerable<JObject> list) => new JObject
        {
            ["type"] = type, ["day_count"] = 0, ["max_count"] = 0, ["buy_count"] = 0, ["max_buy_count"] = 0,
            ["list"] = new JArray(list.Select(t => t.DeepClone())),
        };

        IEnumerable<Reply> Accept(Role me, long id)
        {
            if (!QuestsOf(me).tasks.TryGetValue(id, out var task) || (int)task["status"] != TASK_UNDO)
                return new[] { R(42001, new JObject { ["result"] = REFUSED }) };
            task["status"] = TASK_DOING;
            Progress(me, task);
            return new[] { R(42001, new JObject { ["result"] = 0 }), R(42000, QuestList(LIST_MODIFY, new[] { task })) };
        }

        IEnumerable<Reply> Talk(Role me, int npc)
        {
            var done = QuestsOf(me).tasks.Values.Where(t => (int)t["status"] == TASK_DOING).ToList();
            done = done.Where(t => Count(t, TARGET_NPC, npc, 1)).ToList();
            return done.Count == 0 ? new Reply[0] : new[] { R(42000, QuestList(LIST_MODIFY, done)) };
        }

        /// <summary>Pushes for the quests and the dungeon run a monster's death moves on (the world's combat calls it with the monster's MonDataTbl monid).</summary>
        IEnumerable<Reply> QuestKilled(Session s, int monDocId)
        {
            var done = BossKilled(s, monDocId).Concat(DungeonKill(s, monDocId));
            var moved = QuestsOf(s.role).tasks.Values.Where(t => (int)t["status"] == TASK_DOING).ToList();
            moved = moved.Where(t => Count(t, TARGET_MONSTER, monDocId, 1)).ToList();
            return moved.Count == 0 ? done : done.Concat(new[] { R(42000, QuestList(LIST_MODIFY, moved)) });
        }

        /// <summary>Pushes for the quests whose item targets the bag now meets differently (the world's pick-up calls it).</summary>
        IEnumerable<Reply> QuestGoodsChanged(Session s)
        {
            var moved = new List<JObject>();
            foreach (var t in QuestsOf(s.role).tasks.Values.Where(t => (int)t["status"] == TASK_DOING && t["target"].Any(x => (int)x["type"] == TARGET_ITEM)))
            {
                var before = t.ToString();
                Progress(s.role, t);
                if (t.ToString() != before)
                    moved.Add(t);
            }
            return moved.Count == 0 ? new Reply[0] : new[] { R(42000, QuestList(LIST_MODIFY, moved)) };
        }

        // Adds to the targets of a kind and id; a quest whose targets are all reached waits for its reward.
        static bool Count(JObject task, int type, int id, int n)
        {
            bool hit = false;
            foreach (JObject t in task["target"])
                if ((int)t["type"] == type && (int)t["id"] == id && (int)t["srcnum"] < (int)t["destnum"])
                {
                    t["srcnum"] = Math.Min((int)t["destnum"], (int)t["srcnum"] + n);
                    hit = true;
                }
            if (hit && task["target"].All(t => (int)t["srcnum"] >= (int)t["destnum"]))
                task["status"] = TASK_REWARD;
            return hit;
        }

        // Item targets count the goods the character carries.
        void Progress(Role me, JObject task)
        {
            foreach (JObject t in task["target"].Where(t => (int)t["type"] == TARGET_ITEM))
                t["srcnum"] = Math.Min((int)t["destnum"], Of(me).goods.Where(g => g.location == BAG && g.goodsId == (int)t["id"]).Sum(g => g.total));
            if (task["target"].All(t => (int)t["srcnum"] >= (int)t["destnum"]))
                task["status"] = TASK_REWARD;
        }

        IEnumerable<Reply> Reward(Session s, long id, int drawType = 0, double offerFactor = 1)
        {
            var me = s.role;
            var book = QuestsOf(me);
            if (book.tasks.TryGetValue(id, out var held) && (int)held["status"] == TASK_DOING)
                Progress(me, held);
            var cfg = Table("TaskcfgTbl").FirstOrDefault(q => (long)q["id"] == id);
            if (held == null || cfg == null || (int)held["status"] != TASK_REWARD)
                return new[] { R(42002, new JObject { ["result"] = REFUSED }) };
            var h = Of(me);
            var replies = new List<Reply>();
            // A daily quest's currencies grow with the run's stars; the double claim pays the first affordable cost of the table's multiRewardCost.
            double factor = (int)cfg["type"] == TYPE_DAILY ? DailyFactor(me) : offerFactor;
            if ((int)cfg["type"] == TYPE_DAILY && drawType == 1)
            {
                var multi = DailyCfg()?["multiRewardCost"]?[0];
                var costs = MoneyCost(multi?["cost"]).ToList();
                var pay = costs.Where(c => Purse(h, c.Item1) >= c.Item2).Take(1).DefaultIfEmpty(costs.FirstOrDefault());
                if (multi == null || !Charge(me, new (long, int)[0], pay, replies))
                    return Refuse(replies, R(42002, new JObject { ["result"] = REFUSED }));
                factor *= (int)multi["rate"];
            }
            book.tasks.Remove(id);
            replies.Add(R(42002, new JObject { ["result"] = 0 }));
            replies.Add(R(42000, QuestList(LIST_DELETE, new[] { held })));
            var changed = new List<Goods>();
            foreach (JObject t in held["target"].Where(t => (int)t["type"] == TARGET_ITEM))
                changed.AddRange(TakeGoods(h, (int)t["id"], (int)t["destnum"]));
            var data = cfg["reward"]?[0]?["data"];
            foreach (var c in data?["currency"] ?? new JArray())
                if ((string)c["currency"] == "exp")
                    replies.AddRange(GainExp(me, (long)((int)c["count"] * factor)));
                else
                    GiveMoney(h, (string)c["currency"], (long)((int)c["count"] * factor));
            foreach (var g in data?["goods"] ?? new JArray())
                changed.Add(Add(h, BAG, (int)g["gid"], (int)g["number"], (int)g["bind"], 0));
            replies.Add(Money(me, h));
            if (changed.Count > 0)
                replies.Add(Changed(BAG, changed.ToArray()));
            var next = (int)cfg["type"] == 1 ? Table("TaskcfgTbl").Where(q => (int)q["type"] == 1 && (int)q["id"] > id).OrderBy(q => (int)q["id"]).FirstOrDefault() : null;
            if (next != null)
            {
                var task = Give(me, book, next);
                if ((int)task["status"] == TASK_DOING)
                    Progress(me, task);
                replies.Add(R(42000, QuestList(LIST_ADD, new[] { task })));
            }
            if ((int)cfg["type"] == TYPE_DAILY)
                replies.AddRange(DailyDone(me, book, 1));
            return replies;
        }

        // Bounty offers: one posted quest (TaskcfgTbl type 3, in turn) at a time from function 101's level, a day's count by
        // DataDailyOfferTaskTbl's row of the character's level; its colour (DataDailyOfferRewardTbl) scales the reward.
        const int TYPE_OFFER = 3, OfferFunction = 101, OFFER_BEST = 4;
        readonly Dictionary<long, (int color, int times)> offers = new Dictionary<long, (int color, int times)>();

        static JObject OfferCfg(Role r) => Table("DataDailyOfferTaskTbl").FirstOrDefault(c => (int)c["minLv"] <= r.level && r.level <= (int)c["maxLv"]);

        (int color, int times) OfferOf(Role r) => offers.TryGetValue(r.id, out var o) ? o : (1, 0);

        JObject OfferInfo(Role r) => new JObject { ["color"] = OfferOf(r).color, ["times"] = OfferOf(r).times, ["cd"] = 0 };

        JObject GiveOffer(Role r, QuestBook book)
        {
            var rows = Table("TaskcfgTbl").Where(q => (int)q["type"] == TYPE_OFFER).OrderBy(q => (int)q["id"]).ToList();
            var cfg = OfferCfg(r);
            if (r.level < FunctionLevel(OfferFunction) || cfg == null || rows.Count == 0 || OfferOf(r).times >= (int)cfg["times"]
                || book.tasks.Values.Any(t => (int)t["type"] == TYPE_OFFER))
                return null;
            return Give(r, book, rows[OfferOf(r).times % rows.Count]);
        }

        // Each step up pays the row's refreshCost goods; short of them, nothing changes.
        IEnumerable<Reply> OfferRefresh(Role me, int type)
        {
            var cfg = OfferCfg(me);
            var o = OfferOf(me);
            var h = Of(me);
            var changed = new List<Goods>();
            var cost = (cfg?["refreshCost"] as JArray ?? new JArray()).Select(c => ((long)c["type"], (int)c["num"])).ToList();
            while (cfg != null && o.color < OFFER_BEST && cost.All(c => h.goods.Where(g => g.location == BAG && g.goodsId == c.Item1).Sum(g => g.total) >= c.Item2))
            {
                foreach (var c in cost)
                    changed.AddRange(TakeGoods(h, c.Item1, c.Item2));
                o.color++;
                if (type != 2)
                    break;
            }
            offers[me.id] = o;
            var replies = new List<Reply> { R(42016, OfferInfo(me)) };
            if (changed.Count > 0)
                replies.Add(Changed(BAG, changed.ToArray()));
            return replies;
        }

        IEnumerable<Reply> OfferReward(Session s, long id, int isDouble)
        {
            var me = s.role;
            var cfg = OfferCfg(me);
            var h = Of(me);
            if (!QuestsOf(me).tasks.TryGetValue(id, out var held) || (int)held["type"] != TYPE_OFFER || cfg == null)
                return new Reply[0];
            double factor = ((int?)Table("DataDailyOfferRewardTbl").FirstOrDefault(c => (int)c["color"] == OfferOf(me).color)?["rate"] ?? 100) / 100.0;
            var pay = isDouble == 1 ? (cfg["doubleCost"] as JArray ?? new JArray()).FirstOrDefault(c => Purse(h, (string)c["currency"]) >= (int)c["value"]) : null;
            if (isDouble == 1 && pay == null)
                return new Reply[0];
            var replies = Reward(s, id, 0, factor * (pay != null ? 2 : 1)).Where(r => r.code != 42002).ToList();
            if (QuestsOf(me).tasks.ContainsKey(id))  // not finished: refused
                return replies;
            if (pay != null)
                Pay(h, (string)pay["currency"], (int)pay["value"]);
            offers[me.id] = (1, OfferOf(me).times + 1);
            var next = GiveOffer(me, QuestsOf(me));
            replies.Add(Money(me, h));
            if (next != null)
                replies.Add(R(42000, QuestList(LIST_ADD, new[] { next })));
            replies.Add(R(42016, OfferInfo(me)));
            return replies;
        }

        static void GiveMoney(Holdings h, string currency, long count)
        {
            if (currency == "coin") h.coin += count;
            else if (currency == "gold") h.gold += count;
            else if (currency == "bind_gold") h.bindGold += count;
        }

        // Takes count of a goods id out of the bag (stacks emptied are removed); returns the stacks changed.
        static List<Goods> TakeGoods(Holdings h, long goodsId, int count)
        {
            var changed = new List<Goods>();
            foreach (var g in h.goods.Where(g => g.location == BAG && g.goodsId == goodsId).ToList())
            {
                if (count <= 0) break;
                int n = Math.Min(count, g.total);
                g.total -= n;
                count -= n;
                if (g.total == 0) h.goods.Remove(g);
                changed.Add(g);
            }
            return changed;
        }
    
        // Field bosses: the BossSearchDataTbl bosses (bossType = MonDataTbl monid) in their scenes' worlds, and the underground
        // palace's and the boss home floors' (their scenes' MonDataTbl type 3 monsters, as their lists show them); a kill is recorded (when) and the
        // boss is due back its MonDataTbl reliveTime (seconds) later. Everyone in the scene is told at once (12607).
        class BossKill
        {
            public long die, relive;
        }

        readonly Dictionary<string, BossKill> bossKills = new Dictionary<string, BossKill>();

        static IEnumerable<int> BossScenes() =>
            Table("BossSearchDataTbl").Select(b => (int)b["sceneId"]).Concat(new[] { (int?)PalaceCfg()?["scene"] ?? 0 })
                .Concat(Table("BossHomeDataTbl").Select(b => (int)b["scene"])).Where(sc => sc != 0).Distinct();

        static List<int> BossesOf(int scene) => Table("BossSearchDataTbl").Any(b => (int)b["sceneId"] == scene)
            ? Table("BossSearchDataTbl").Where(b => (int)b["sceneId"] == scene).Select(b => (int)b["bossType"]).Distinct().ToList()
            : Table("MonDataTbl").Where(m => (int?)m["sceneId"] == scene && (int?)m["type"] == 3).Select(m => (int)m["monid"]).Distinct().ToList();

        IEnumerable<Reply> BossKilled(Session s, int monId)
        {
            var p = PlaceOf(s.role);
            var row = Table("MonDataTbl").FirstOrDefault(m => (int?)m["sceneId"] == p.scene && (int?)m["monid"] == monId);
            if (row == null || !BossScenes().Contains(p.scene) || !BossesOf(p.scene).Contains(monId))
                return new Reply[0];
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            int relive = int.TryParse((string)row["reliveTime"], out int secs) && secs > 0 ? secs : RESPAWN_MS / 1000;  // as the world's Respawn
            bossKills[p.scene + "/" + p.line + "/" + monId] = new BossKill { die = now, relive = now + relive };
            foreach (var o in sessions.Where(o => o != s && o.role != null && PlaceOf(o.role).scene == p.scene && PlaceOf(o.role).line == p.line).ToList())
                Push(o, 12607, FieldBosses(o.role));
            return new[] { R(12607, FieldBosses(s.role)) };
        }

        JObject FieldBosses(Role me)
        {
            var list = new JArray();
            foreach (var scene in BossScenes())
            {
                int line = PlaceOf(me).scene == scene ? PlaceOf(me).line : Lined(scene) ? 0 : 1;
                var mobs = WorldOf(scene, line).mobs;
                var bosses = BossesOf(scene);
                list.Add(new JObject
                {
                    ["scene_id"] = scene, ["line"] = line,
                    ["boss"] = new JArray(bosses.Select(b => new JObject { ["type"] = b, ["num"] = mobs.Count(m => (int?)m.row["monid"] == b && !m.dead) })),
                    ["boss_relive"] = new JArray(bosses.Where(b => mobs.Any(m => (int?)m.row["monid"] == b && m.dead) && bossKills.ContainsKey(scene + "/" + line + "/" + b))
                        .Select(b => new JObject { ["boss"] = b, ["die"] = bossKills[scene + "/" + line + "/" + b].die, ["relive"] = bossKills[scene + "/" + line + "/" + b].relive })),
                });
            }
            return new JObject { ["boss"] = list };
        }

        // The daily (bounty) quests: one at a time from TaskcfgTbl type 2 (in id order, round after round) once function
        // TaskTaofa's level is reached; each run has stars (the reward grows by DailyTaskStarDataTbl's percent for it),
        // DailyTaskConfigDataTbl's maxTimes runs a day, its star chances (comma-separated weights for star 1, 2, ...).
        class DailyRun
        {
            public int star, finished, next;
        }

        const int TYPE_DAILY = 2, DailyFunction = 103;
        readonly Dictionary<long, DailyRun> dailyRuns = new Dictionary<long, DailyRun>();
        readonly Random dailyRoll = new Random();

        static JObject DailyCfg() => Table("DailyTaskConfigDataTbl").FirstOrDefault();

        // A star from the weights of a chance string, among the stars above 'above' (the highest of them when none has weight).
        int RollStar(string chances, int above)
        {
            var w = (chances ?? "").Split(',').Select(x => int.TryParse(x, out int n) ? n : 0).ToList();
            int max = (int?)DailyCfg()?["maxStar"] ?? 1;
            var stars = Enumerable.Range(above + 1, Math.Max(0, max - above)).Select(st => (st, weight: st <= w.Count ? w[st - 1] : 0)).ToList();
            int total = stars.Sum(x => x.weight);
            if (total == 0)
                return Math.Min(max, above + 1);
            int roll = dailyRoll.Next(total);
            foreach (var x in stars)
                if ((roll -= x.weight) < 0)
                    return x.st;
            return max;
        }

        DailyRun DailyOf(Role r)
        {
            if (!dailyRuns.TryGetValue(r.id, out var run))
                dailyRuns[r.id] = run = new DailyRun { star = RollStar((string)DailyCfg()?["starInitChance"], 0) };
            return run;
        }

        JObject DailyInfo(Role r) => new JObject { ["star"] = DailyOf(r).star, ["finish_times"] = DailyOf(r).finished, ["max_times"] = (int?)DailyCfg()?["maxTimes"] ?? 0 };

        double DailyFactor(Role r)
        {
            var bonus = DailyStarBonus.Value;
            int star = DailyOf(r).star;
            return 1 + (star >= 1 && star <= bonus.Count ? bonus[star - 1] : 0) / 100.0;
        }

        // DailyTaskStarDataTbl is a list of bare percents (Table() keeps only row objects).
        static readonly Lazy<List<int>> DailyStarBonus = new Lazy<List<int>>(() =>
        {
            var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "DailyTaskStarDataTbl.json");
            return System.IO.File.Exists(path) ? JObject.Parse(System.IO.File.ReadAllText(path))["data"].Select(v => (int)v).ToList() : new List<int>();
        });

        // Hands out the next daily quest when the function is open, none is held and runs are left; returns it (or null).
        JObject GiveDaily(Role r, QuestBook book)
        {
            var run = DailyOf(r);
            var rows = Table("TaskcfgTbl").Where(q => (int)q["type"] == TYPE_DAILY).OrderBy(q => (int)q["id"]).ToList();
            if (r.level < FunctionLevel(DailyFunction) || rows.Count == 0 || run.finished >= ((int?)DailyCfg()?["maxTimes"] ?? 0)
                || book.tasks.Values.Any(t => (int)t["type"] == TYPE_DAILY))
                return null;
            var task = Give(r, book, rows[run.next++ % rows.Count]);
            if ((int)task["status"] == TASK_DOING)
                Progress(r, task);
            return task;
        }

        // Runs finished: counted, a new star is rolled for the next run, and the next daily quest follows.
        IEnumerable<Reply> DailyDone(Role r, QuestBook book, int runs)
        {
            var run = DailyOf(r);
            run.finished = Math.Min((int?)DailyCfg()?["maxTimes"] ?? 0, run.finished + runs);
            run.star = RollStar((string)DailyCfg()?["starInitChance"], 0);
            var task = GiveDaily(r, book);
            var replies = new List<Reply> { R(42014, DailyInfo(r)) };
            if (task != null)
                replies.Add(R(42000, QuestList(LIST_ADD, new[] { task })));
            return replies;
        }

        /// <summary>Pushes for a level reached (JobsGrowth's LevelReached calls it): the daily quest and the bounty offer when their functions open.</summary>
        IEnumerable<Reply> QuestLevelReached(Session s)
        {
            var task = GiveDaily(s.role, QuestsOf(s.role));
            var offer = GiveOffer(s.role, QuestsOf(s.role));
            var replies = task == null ? new List<Reply>() : new List<Reply> { R(42000, QuestList(LIST_ADD, new[] { task })), R(42014, DailyInfo(s.role)) };
            if (offer != null)
                replies.AddRange(new[] { R(42000, QuestList(LIST_ADD, new[] { offer })), R(42016, OfferInfo(s.role)) });
            return replies;
        }

        // Raising the run's stars (BangHuiTask's reroll): refreshCost[0] is paid, a higher star is rolled from starRefreshChance.
        IEnumerable<Reply> DailyStars(Role me)
        {
            var cfg = DailyCfg();
            var run = DailyOf(me);
            var replies = new List<Reply>();
            if (cfg == null || run.star >= (int)cfg["maxStar"] || !QuestsOf(me).tasks.Values.Any(t => (int)t["type"] == TYPE_DAILY)
                || !Charge(me, new (long, int)[0], MoneyCost(cfg["refreshCost"]).Take(1), replies))
                return Refuse(replies, R(42014, DailyInfo(me), REFUSED));
            run.star = RollStar((string)cfg["starRefreshChance"], run.star);
            replies.Add(R(42014, DailyInfo(me)));
            return replies;
        }

        // Finishing the day's remaining runs at once: oneKeyCost's first affordable currency times the runs left; each run
        // pays the held daily quest's currencies at its stars (the totals go out as 42008).
        IEnumerable<Reply> DailyOneKey(Session s)
        {
            var me = s.role;
            var cfg = DailyCfg();
            var book = QuestsOf(me);
            var run = DailyOf(me);
            var held = book.tasks.Values.FirstOrDefault(t => (int)t["type"] == TYPE_DAILY);
            int left = ((int?)cfg?["maxTimes"] ?? 0) - run.finished;
            var h = Of(me);
            var costs = MoneyCost(cfg?["oneKeyCost"]).Select(c => (c.Item1, c.Item2 * left)).ToList();
            var pay = costs.Where(c => Purse(h, c.Item1) >= c.Item2).Take(1).DefaultIfEmpty(costs.FirstOrDefault());
            var replies = new List<Reply>();
            if (held == null || left <= 0 || costs.Count == 0 || !Charge(me, new (long, int)[0], pay, replies))
                return Refuse(replies, R(42014, DailyInfo(me), REFUSED));
            var data = Table("TaskcfgTbl").FirstOrDefault(q => (long)q["id"] == (long)held["id"])?["reward"]?[0]?["data"];
            double factor = DailyFactor(me);
            long exp = 0, coin = 0;
            foreach (var c in data?["currency"] ?? new JArray())
            {
                long n = (long)((int)c["count"] * factor) * left;
                if ((string)c["currency"] == "exp")
                    exp += n;
                else
                {
                    GiveMoney(h, (string)c["currency"], n);
                    if ((string)c["currency"] == "coin")
                        coin += n;
                }
            }
            book.tasks.Remove((long)held["id"]);
            replies.Add(R(42000, QuestList(LIST_DELETE, new[] { held })));
            replies.AddRange(GainExp(me, exp));
            replies.Add(Money(me, h));
            replies.Add(R(42008, new JObject { ["all_exp"] = exp, ["all_bind_coin"] = coin }));
            replies.AddRange(DailyDone(me, book, left));
            return replies;
        }

        // Arena: one ranking for the run (index 0 = rank 1), started with three mirrored guards;
        // each character's tries and wins.
        class ArenaEntry
        {
            public int remain = ArenaTries, buy, win, best, stage;   // best: the best rank held; stage: the fight room's status (ArenaFightView)
            public long rewardTaken;                                 // when the rank reward was last claimed (server seconds)
            public Role fight;                                       // the opponent of the fight under way
            public readonly List<JObject> log = new List<JObject>();
        }

        const int ArenaTries = 5, ArenaTryCost = 10, ArenaOpponents = 3, ArenaScene = 2013, ArenaBestGold = 10, ArenaFightSeconds = 60;
        const byte ARENA_READY = 1, ARENA_PREPARE = 2, ARENA_FIGHTING = 3, ARENA_OVER = 4, ARENA_WIN = 1, ARENA_LOSE = 2, ARENA_ATTACKED = 1, ARENA_DEFENDED = 2;
        readonly List<long> arenaRanks = new List<long>();
        readonly Dictionary<long, ArenaEntry> arena = new Dictionary<long, ArenaEntry>();
        List<Role> arenaMirrors;

        ArenaEntry ArenaOf(Role r)
        {
            if (arenaMirrors == null)
            {
                arenaMirrors = new[] { 30, 10, 1 }.Select((lv, i) => new Role { id = 90001 + i, name = "Arena Guard " + (i + 1), career = (short)(100 * (i + 1)), level = (byte)lv }).ToList();
                arenaRanks.AddRange(arenaMirrors.Select(m => m.id));
            }
            if (!arenaRanks.Contains(r.id))
                arenaRanks.Add(r.id);
            if (!arena.TryGetValue(r.id, out var e))
                arena[r.id] = e = new ArenaEntry();
            return e;
        }

        Role ArenaRole(long id) => arenaMirrors?.FirstOrDefault(m => m.id == id) ?? RoleById(id);

        // The opponents: the characters just above (or, at the top, just below).
        JArray ArenaTargets(Role r)
        {
            int at = arenaRanks.IndexOf(r.id);
            var ids = at > 0 ? arenaRanks.Skip(Math.Max(0, at - ArenaOpponents)).Take(at - Math.Max(0, at - ArenaOpponents)) : arenaRanks.Skip(1).Take(ArenaOpponents);
            return new JArray(ids.Select(id => new JObject { ["rank"] = arenaRanks.IndexOf(id) + 1, ["player_id"] = id, ["status"] = 0 }));
        }

        JObject ArenaInfo(Role r)
        {
            var e = ArenaOf(r);
            return new JObject
            {
                ["rank"] = arenaRanks.IndexOf(r.id) + 1, ["remain_count"] = e.remain, ["max_count"] = ArenaTries, ["buy_count"] = e.buy, ["win_count"] = e.win,
                ["rank_reward"] = new JObject { ["get_time"] = e.rewardTaken, ["rank"] = arenaRanks.IndexOf(r.id) + 1, ["reward_list"] = new JArray(ArenaRankReward(r).SelectMany(c => c["rewardGoods"] as JArray ?? new JArray()).Select(g => new JObject { ["goodsid"] = g["cfgId"], ["num"] = g["num"], ["bind"] = g["bind"] })) },
                ["fight_list"] = ArenaTargets(r), ["fight_log"] = new JArray(e.log.Select(l => l.DeepClone())),
            };
        }

        // A challenge takes the challenger into the arena's scene (type 15), where the fight room goes ready -> prepare (each step
        // asked by the client's 19201 as its countdowns end) -> fighting, and is settled as it starts: the higher level wins (the
        // challenger on a tie); a win over a better-ranked character swaps the two ranks. A try is spent either way; the prize is
        // ClashChallengeRewardDataTbl's for the defender's rank, and a new best rank adds bound gold for each place gained.
        IEnumerable<Reply> ArenaFight(Session s, long defenseId)
        {
            var me = s.role;
            var e = ArenaOf(me);
            var def = ArenaRole(defenseId);
            if (e.remain <= 0 || e.fight != null || def == null || def.id == me.id || !arenaRanks.Contains(def.id) || SceneRow(ArenaScene) == null)
                return new[] { R(19200, new JObject(), REFUSED) };
            e.fight = def;
            e.stage = ARENA_READY;
            var at = (SceneRow(ArenaScene)["initPositions"] as JArray)?.FirstOrDefault();
            return new[]
            {
                R(19200, new JObject { ["defensePlayerInfo"] = PlayerInfo(def) }),
                MoveTo(s, ArenaScene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY),
                R(19202, new JObject { ["nowStatus"] = e.stage, ["finish_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3 }),
            };
        }

        IEnumerable<Reply> ArenaReady(Session s)
        {
            var me = s.role;
            var e = ArenaOf(me);
            var def = e.fight;
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (def == null || PlaceOf(me).scene != ArenaScene)
                return new Reply[0];
            if (e.stage == ARENA_READY)
            {
                e.stage = ARENA_PREPARE;
                return new[] { R(19202, new JObject { ["nowStatus"] = e.stage, ["finish_time"] = now + 3 }) };
            }
            e.fight = null;
            int myRank = arenaRanks.IndexOf(me.id) + 1, defRank = arenaRanks.IndexOf(def.id) + 1;
            bool won = me.level >= def.level;
            if (won && defRank < myRank)
            {
                arenaRanks[defRank - 1] = me.id;
                arenaRanks[myRank - 1] = def.id;
            }
            e.remain--;
            e.win = won ? e.win + 1 : 0;
            int newRank = arenaRanks.IndexOf(me.id) + 1, lastBest = e.best > 0 ? e.best : myRank;
            e.best = Math.Min(lastBest, newRank);
            int gold = (lastBest - e.best) * ArenaBestGold;
            e.log.Insert(0, ArenaLog(ARENA_ATTACKED, def, won, newRank, newRank != myRank));
            if (arena.TryGetValue(def.id, out var d))
            {
                d.win = won ? 0 : d.win;
                d.log.Insert(0, ArenaLog(ARENA_DEFENDED, me, !won, arenaRanks.IndexOf(def.id) + 1, newRank != myRank));
            }
            var h = Of(me);
            h.bindGold += gold;
            var prize = Table("ClashChallengeRewardDataTbl").FirstOrDefault(c => (int)c["min"] <= defRank && defRank <= (int)c["max"]);
            var got = (prize?[won ? "win" : "lose"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (int)g["type"], (int)g["num"], (int)g["isBind"], 0)).Where(g => g != null).ToArray();
            var info = ArenaInfo(me);
            info["fight_log"] = e.log[0];
            var replies = new List<Reply>
            {
                R(19202, new JObject { ["nowStatus"] = ARENA_FIGHTING, ["finish_time"] = now + ArenaFightSeconds }),
                R(19204, new JObject { ["obj_id"] = def.id, ["change_list"] = new JArray(new JObject { ["index"] = P_HP, ["data"] = won ? 0 : PlaceOf(def).hp }) }),
                R(19202, new JObject { ["nowStatus"] = ARENA_OVER, ["finish_time"] = now }),
                R(19005, new JObject { ["result"] = won ? ARENA_WIN : ARENA_LOSE, ["atk_pre_rank"] = myRank, ["atk_over_rank"] = newRank, ["def_rank"] = defRank, ["lastMaxRank"] = lastBest, ["thisMaxRank"] = e.best, ["reward"] = gold }),
                R(19101, info), Money(me, h),
            };
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            return replies;
        }

        JObject ArenaLog(byte way, Role opp, bool won, int rank, bool changed) => new JObject
        {
            ["way"] = way, ["opp_id"] = opp.id, ["result"] = won ? ARENA_WIN : ARENA_LOSE, ["new_rank"] = rank,
            ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["is_rank_change"] = changed ? 1 : 2, ["opp_name"] = opp.name,
        };

        // The rank reward rows (ClashrewardcfgTbl) the character's rank falls in.
        IEnumerable<JObject> ArenaRankReward(Role r) => Table("ClashrewardcfgTbl").Where(c => (int)c["rankHead"] <= arenaRanks.IndexOf(r.id) + 1 && arenaRanks.IndexOf(r.id) + 1 <= (int)c["rankEnd"]);

        // The day's rank reward: its goods and money, once until the next day (rank_reward_time, when it can be claimed again).
        IEnumerable<Reply> ArenaTakeReward(Role me)
        {
            var e = ArenaOf(me);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), next = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
            var rows = ArenaRankReward(me).ToList();
            if (rows.Count == 0 || e.rewardTaken >= now)
                return new[] { R(19102, new JObject { ["result"] = REFUSED, ["rank_reward_time"] = e.rewardTaken }) };
            e.rewardTaken = next;
            var h = Of(me);
            foreach (var m in rows.SelectMany(c => c["rewardCurrencyMoney"] as JArray ?? new JArray()))
                Earn(h, (string)m["currencyId"], (int)m["num"]);
            var got = rows.SelectMany(c => c["rewardGoods"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (int)g["cfgId"], (int)g["num"], (int)g["bind"], 0)).Where(g => g != null).ToArray();
            var replies = new List<Reply> { R(19102, new JObject { ["result"] = 0, ["rank_reward_time"] = e.rewardTaken }), Money(me, h) };
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            return replies;
        }

        IEnumerable<Reply> ArenaBuy(Role me, int count)
        {
            var e = ArenaOf(me);
            var h = Of(me);
            if (count <= 0 || h.gold < (long)count * ArenaTryCost)
                return new[] { R(19103, new JObject { ["result"] = REFUSED, ["buy"] = e.buy, ["remain_count"] = e.remain, ["max_count"] = ArenaTries, ["buy_count"] = e.buy }) };
            Pay(h, "gold", (long)count * ArenaTryCost);
            e.buy += count;
            e.remain += count;
            return new[] { R(19103, new JObject { ["result"] = 0, ["buy"] = count, ["remain_count"] = e.remain, ["max_count"] = ArenaTries, ["buy_count"] = e.buy }), Money(me, h) };
        }
    
        // Daily escort: the character's slot of each kind (DailyEscortInfo, type 1 common, 2 information) and its carts (EscortInfo).
        class Escort
        {
            public int id, times, escortId, cargo;
            public readonly List<JObject> cargos = new List<JObject>();
        }

        readonly Dictionary<(long, int), Escort> escorts = new Dictionary<(long, int), Escort>();
        int nextCargo = 1;

        Escort EscortOf(Role r, int type = 1)
        {
            if (!escorts.TryGetValue((r.id, type), out var e))
                escorts[(r.id, type)] = e = new Escort();
            return e;
        }

        JObject DailyEscorts(Role r)
        {
            return new JObject { ["daily_escorts"] = new JArray(new[] { 1, 2 }.Select(t => (t, e: EscortOf(r, t))).Select(x => new JObject { ["type"] = x.t, ["times"] = x.e.times, ["id"] = x.e.id, ["cargo_id"] = x.e.cargo, ["escort_id"] = x.e.escortId })) };
        }

        JObject Cargos(Role r) => new JObject { ["cargos"] = new JArray(EscortOf(r).cargos.Concat(EscortOf(r, 2).cargos).Select(c => c.DeepClone())) };

        static JObject DailyEscortCfg(int id) => Table("DataDailyEscortTbl").FirstOrDefault(c => (int)c["id"] == id);

        // Opening a daily escort the character's level and today's tries allow: its first cart is offered.
        IEnumerable<Reply> OpenEscort(Role me, int id)
        {
            var cfg = DailyEscortCfg(id);
            var e = EscortOf(me, (int?)cfg?["type"] ?? 1);
            if (cfg == null || e.cargo != 0 || me.level < (int)cfg["minLv"] || me.level > (int)cfg["maxLv"] || e.times >= (int)cfg["times"])
                return new[] { R(21003, DailyEscorts(me), REFUSED) };
            e.id = id;
            e.escortId = (int)cfg["escorts"][0]["id"];
            return new[] { R(21003, DailyEscorts(me)) };
        }

        // Refreshing the offered cart: each roll pays the escort's refreshCost[0] in goods and offers another of its carts (weighted
        // by their num); one-key rolls until the best colour of its carts is offered or the goods run short. Only before the cart is taken.
        readonly Random escortRoll = new Random();

        IEnumerable<Reply> RefreshEscort(Role me, int id, int oneKey)
        {
            var cfg = DailyEscortCfg(id);
            var e = EscortOf(me, (int?)cfg?["type"] ?? 1);
            var cost = cfg?["refreshCost"]?.FirstOrDefault();
            var carts = (cfg?["escorts"] as JArray ?? new JArray()).Select(x => (row: Table("DataSingleEscortTbl").FirstOrDefault(c => (int)c["id"] == (int)x["id"]), weight: (int)x["num"]))
                .Where(x => x.row != null).ToList();
            var h = Of(me);
            Func<bool> affordable = () => GoodsCount(h, (int)cost["id"]) >= (int)cost["num"];
            Func<int> colour = () => (int?)carts.FirstOrDefault(x => (int)x.row["id"] == e.escortId).row?["color"] ?? 0;
            int best = carts.Select(x => (int)x.row["color"]).DefaultIfEmpty(0).Max();
            if (cost == null || e.id != id || e.cargo != 0 || carts.Count < 2 || colour() >= best || !affordable())
                return new[] { R(21006, new JObject { ["type"] = (int?)cfg?["type"] ?? 1, ["to"] = e.escortId }, REFUSED) };
            var spent = new List<Goods>();
            do
            {
                spent.AddRange(TakeGoods(h, (int)cost["id"], (int)cost["num"]));
                var others = carts.Where(x => (int)x.row["id"] != e.escortId).ToList();
                int roll = escortRoll.Next(Math.Max(1, others.Sum(x => x.weight)));
                e.escortId = (int)(others.FirstOrDefault(x => (roll -= x.weight) < 0).row ?? others[0].row)["id"];
            }
            while (oneKey == 1 && colour() < best && affordable());
            return new[] { R(21006, new JObject { ["type"] = (int?)cfg?["type"] ?? 1, ["to"] = e.escortId }), Changed(BAG, spent.Distinct().ToArray()), R(21003, DailyEscorts(me)) };  // the bag first: the panel counts the writs left on 21003
        }

        // Taking the offered cart (or another of the escort's carts): it starts at progress 0 with its time limit; a letter (the
        // information escort, type 2) is taken at its path's first NPC, so that step is done (progress 1).
        IEnumerable<Reply> StartEscort(Role me, int id, int escortId)
        {
            var cfg = DailyEscortCfg(id);
            var e = EscortOf(me, (int?)cfg?["type"] ?? 1);
            // DailyEscortPanel sends the slot's id as the cart; a cart not of this escort means the one offered.
            if (cfg != null && !cfg["escorts"].Any(x => (int)x["id"] == escortId))
                escortId = e.escortId;
            var cart = Table("DataSingleEscortTbl").FirstOrDefault(c => (int)c["id"] == escortId);
            if (cfg == null || cart == null || e.id != id || e.cargo != 0)
                return new[] { R(21003, DailyEscorts(me), REFUSED) };
            e.escortId = escortId;
            e.cargo = nextCargo++;
            e.cargos.Add(new JObject { ["id"] = e.cargo, ["escort_id"] = escortId, ["progress"] = (int)cfg["type"] == 2 ? 1 : 0, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (int)cart["time"] });
            return new[] { R(21002, Cargos(me)), R(21003, DailyEscorts(me)) };
        }

        // Handing the cart in at the next NPC of its path (the request names that NPC, as the client's
        // CommitEscortReq does); at the path's end its reward is paid and a try is used.
        IEnumerable<Reply> CommitEscort(Session s, int cargoId, int npc)
        {
            var me = s.role;
            var e = EscortOf(me, EscortOf(me, 2).cargo == cargoId && cargoId != 0 ? 2 : 1);
            var cargo = e.cargos.FirstOrDefault(c => (int)c["id"] == cargoId);
            var cart = cargo == null ? null : Table("DataSingleEscortTbl").FirstOrDefault(c => (int)c["id"] == (int)cargo["escort_id"]);
            var path = cart?["path"] as JArray;
            if (path == null || (int)cargo["progress"] >= path.Count || (int)path[(int)cargo["progress"]]["npc"] != npc)
                return new[] { R(21002, Cargos(me), REFUSED) };
            cargo["progress"] = (int)cargo["progress"] + 1;
            if ((int)cargo["progress"] < path.Count)
                return new[] { R(21002, Cargos(me)) };
            e.cargos.Remove(cargo);
            e.cargo = 0;
            e.id = 0;
            e.times++;
            var h = Of(me);
            var got = ((JArray)cart["reward"]).Select(r => Add(h, BAG, (int)r["type"], (int)r["num"], (int)r["isBind"], 0)).Where(g => g != null).ToArray();
            var replies = new List<Reply> { R(21002, Cargos(me)), R(21003, DailyEscorts(me)) };
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            return replies;
        }
    
        // Dungeons: each character's entries per dungeon today, and the run it is in (its kills so far).
        class DungeonRun
        {
            public JObject cfg;
            public readonly Dictionary<int, int> kills = new Dictionary<int, int>();
            public long start;
            public bool done;
            public Dictionary<long, int> bagAtStart;
        }

        readonly Dictionary<long, Dictionary<int, int>> dungeonTimes = new Dictionary<long, Dictionary<int, int>>();
        readonly Dictionary<long, DungeonRun> dungeonRuns = new Dictionary<long, DungeonRun>();

        Dictionary<int, int> DungeonTimesOf(Role r)
        {
            if (!dungeonTimes.TryGetValue(r.id, out var t))
                dungeonTimes[r.id] = t = new Dictionary<int, int>();
            return t;
        }

        JObject SingleDungeons(Role r) => new JObject
        {
            ["info"] = new JArray(DungeonTimesOf(r).Select(t => new JObject { ["dungeon_id"] = t.Key, ["times"] = t.Value })),
        };

        // The VIP dungeons' (DungeonTbl type 1005) entries today (DungeonVipInfoResp).
        JObject VipDungeons(Role r) => new JObject
        {
            ["info"] = new JArray(Table("DungeonTbl").Where(d => (int)d["type"] == 1005 && DungeonTimesOf(r).ContainsKey((int)d["dungeonId"]))
                .Select(d => new JObject { ["dungeon_id"] = (int)d["dungeonId"], ["times"] = DungeonTimesOf(r)[(int)d["dungeonId"]], ["is_kill"] = 1 })),
        };

        // The main-line chapters' stages (DungeonTbl type 1, layer 0; DungeonStartPanel shows layers 1 and 2 for two and three stars): each cleared stage with its best stars
        // (layer) and time, and today's entries of each stage; the story dungeons' layers (JobsFloor.cs) go with them.
        const int MainLineType = 1;
        const int TIP_NO_TRIES = 226;   // TipsDataTbl: no tries left today
        readonly Dictionary<long, Dictionary<int, (int star, int time)>> mainLineBest = new Dictionary<long, Dictionary<int, (int star, int time)>>();

        JObject MainLine(Role r)
        {
            var best = mainLineBest.TryGetValue(r.id, out var b) ? b : new Dictionary<int, (int star, int time)>();
            var stages = Table("DungeonTbl").Where(d => (int)d["type"] == MainLineType && (int)d["dungeonLayer"] == 0).ToList();
            return new JObject
            {
                ["dungeon_info"] = new JArray(best.Select(c => new JObject { ["dungeon_id"] = c.Key, ["layer"] = c.Value.star, ["time"] = c.Value.time }).Concat(DramaCleared(r))),
                ["daily_times"] = new JArray(stages.Where(d => DungeonTimesOf(r).ContainsKey((int)d["dungeonId"])).Select(d => new JObject
                {
                    ["dungeon_id"] = (int)d["dungeonId"], ["layer"] = (int)d["dungeonLayer"], ["time"] = best.TryGetValue((int)d["dungeonId"], out var c) ? c.time : 0,
                    ["times"] = DungeonTimesOf(r)[(int)d["dungeonId"]], ["extra_times"] = 0,
                }).Concat(DramaTimes(r))),
                ["reset_times"] = new JArray(mainLineResets.Where(k => k.Key.role == r.id).Select(k => new JObject { ["dungeon_id"] = k.Key.id, ["reset_times"] = k.Value })),
            };
        }

        // Each chapter's field map (MainLineDungeonAwardTbl sceneId) on its one line, with the players standing in it.
        JObject ChapterLines() => new JObject
        {
            ["line_infos"] = new JArray(Table("MainLineDungeonAwardTbl").Select(c => new JObject
            {
                ["chapter"] = (int)c["chapter"],
                // The lines of the chapter's outdoor map (JobsWorld's Lined); else the one line of its sceneId.
                ["lines"] = Lined(CHAPTER_SCENES + (int)c["chapter"])
                    ? new JArray(Enumerable.Range(0, OUTDOOR_LINES).Select(line => LineEntry(CHAPTER_SCENES + (int)c["chapter"], line)))
                    : new JArray(LineEntry((int)c["sceneId"], 1)),
            })),
        };

        // A cleared main-line stage keeps its best stars and time.
        void MainLineCleared(Role r, int id, int star, int secs)
        {
            if (!mainLineBest.TryGetValue(r.id, out var best))
                mainLineBest[r.id] = best = new Dictionary<int, (int star, int time)>();
            best[id] = best.TryGetValue(id, out var was) ? (Math.Max(was.star, star), Math.Min(was.time, secs)) : (star, secs);
        }

        // The character leaves its scene for another (the world's scene change, 12003).
        Reply MoveTo(Session s, int scene, int x, int y)
        {
            Leave(s);
            var p = PlaceOf(s.role);
            p.scene = scene;
            p.x = x;
            p.y = y;
            TeamPos(s.role);
            return R(12003, new JObject { ["scene_id"] = scene, ["x"] = x, ["y"] = y, ["dir"] = p.dir });
        }

        /// <summary>12802: into another scene at the cell asked, or with none where a portal into it leads (else the start place); within
        /// the scene, to the cell asked (the client moves the hero itself and waits for the reply).</summary>
        IEnumerable<Reply> ChangeScene(Session s, int scene, int x, int y)
        {
            var p = PlaceOf(s.role);
            if (SceneRow(scene) == null || (x != 0 || y != 0) && !Walkable(scene, x, y))
                return new[] { R(12802, new JObject { ["x"] = p.x, ["y"] = p.y }, REFUSED) };
            if (scene == p.scene)
            {
                p.x = x; p.y = y;
                ToNear(s, 12301, new JObject { ["player_id"] = s.role.id, ["mode"] = 1, ["dir"] = p.dir, ["pos_x"] = x, ["pos_y"] = y });
                return new[] { R(12802, new JObject { ["x"] = x, ["y"] = y }) };
            }
            if (x != 0 || y != 0)
                return new[] { MoveTo(s, scene, x, y) };
            var dest = Table("TransferTbl").Select(r => r["destination"]).FirstOrDefault(d => (int?)d?["sceneId"] == scene);
            return dest != null ? MoveTo(s, dest, p.dir) : new[] { MoveTo(s, scene, settings.startX, settings.startY) };
        }

        IEnumerable<Reply> EnterDungeon(Session s, int id, int layer)
        {
            var me = s.role;
            var cfg = Table("DungeonTbl").FirstOrDefault(d => (int)d["dungeonId"] == id && (int)d["dungeonLayer"] == layer);
            bool levelOk = cfg != null && (cfg["conds"] as JArray ?? new JArray()).All(c => (int)c["type"] == 1 ? me.level >= (int)c["value"] : (int)c["type"] != 3 || Of(me).vip >= (int)c["value"]);  // 3: the VIP level
            if (cfg == null || !levelOk || dungeonRuns.ContainsKey(me.id) || TriesUsed(me, cfg) >= (int)cfg["enterCount"])
                return new[] { R(32001, new JObject { ["dungeon_id"] = id, ["dungeon_layer"] = layer }, REFUSED) }
                    .Concat(cfg != null && TriesUsed(me, cfg) >= (int)cfg["enterCount"] ? new[] { Tip(TIP_NO_TRIES) } : new Reply[0]);
            dungeonRuns[me.id] = new DungeonRun
            {
                cfg = cfg, start = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                bagAtStart = Of(me).goods.Where(g => g.location == BAG).GroupBy(g => g.goodsId).ToDictionary(g => g.Key, g => g.Sum(x => x.total)),
            };
            var at = (SceneRow((int)cfg["sceneId"])?["initPositions"] as JArray)?.FirstOrDefault();
            return new[]
            {
                R(32001, new JObject { ["dungeon_id"] = id, ["dungeon_layer"] = layer }),
                MoveTo(s, (int)cfg["sceneId"], (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY),
                R(32018, new JObject { ["dungeon_id"] = id, ["layer"] = layer, ["state"] = 1, ["finish_time"] = dungeonRuns[me.id].start + (int)cfg["lifeTime"] }),
                R(32009, DungeonProgress(dungeonRuns[me.id])),
            };
        }

        // A kill in a dungeon run; when the dungeon's success conditions are met the run is settled:
        // a try is used, its output goes to the bag, and the settlement (32008, 32068) is pushed, with stars by the dungeon's star times.
        IEnumerable<Reply> DungeonKill(Session s, int monId)
        {
            if (!dungeonRuns.TryGetValue(s.role.id, out var run) || run.done || PlaceOf(s.role).scene != (int)run.cfg["sceneId"])
                return new Reply[0];
            run.kills[monId] = (run.kills.TryGetValue(monId, out int n) ? n : 0) + 1;
            var need = run.cfg["condsSuccess"] as JArray ?? new JArray();
            if (!need.All(c => run.kills.TryGetValue((int)c["monTypeId"], out int k) && k >= (int)c["monNum"]))
                return new[] { R(32009, DungeonProgress(run)) };
            run.done = true;
            int id = (int)run.cfg["dungeonId"];
            UseTry(s.role, run.cfg);
            var output = (run.cfg["mainOutput"] as JArray ?? new JArray()).FirstOrDefault(o => (int)o["id"] == s.role.career)?["nums"] as JArray ?? new JArray();
            var h = Of(s.role);
            var got = output.Select(g => Add(h, BAG, (int)g, 1, 1, 0)).Where(g => g != null).ToArray();
            short secs = (short)Math.Min(short.MaxValue, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - run.start);
            int star = secs <= (int)run.cfg["threeStarsTime"] ? 3 : secs <= (int)run.cfg["twoStarsTime"] ? 2 : 1;
            var replies = new List<Reply>
            {
                R(32009, DungeonProgress(run)),
                R(32018, new JObject { ["dungeon_id"] = id, ["layer"] = (int)run.cfg["dungeonLayer"], ["state"] = 2, ["finish_time"] = 0 }),
                R(32008, new JObject { ["dungeon_id"] = id, ["time"] = secs, ["star"] = star }),
                R(32068, new JObject
                {
                    ["time"] = secs, ["star"] = star, ["curs"] = new JArray(),
                    ["goods"] = new JArray(new JObject { ["index"] = 1, ["goods"] = new JArray(output.Select(g => new JObject { ["id"] = (int)g, ["num"] = 1, ["is_bind"] = 1 })) }),
                }),
                R(32080, SingleDungeons(s.role)),
                R(32079, VipDungeons(s.role)),
            };
            if ((int)run.cfg["type"] == MainLineType)
            {
                MainLineCleared(s.role, id, star, secs);
                replies.Add(R(32007, MainLine(s.role)));
            }
            if ((int)run.cfg["type"] == 1004)   // the guild (experience) dungeon's entries used
                replies.Add(R(32022, GuildDungeonState(s.role)));
            replies.AddRange(FloorCleared(s, run.cfg, secs));   // the dungeon hall's story layers and treasure realms (JobsFloor.cs)
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            return replies;
        }

        // The monsters the run has to kill, and how many are down.
        static JObject DungeonProgress(DungeonRun run) => new JObject
        {
            ["mon_progress_list"] = new JArray((run.cfg["condsSuccess"] as JArray ?? new JArray()).Select(c => new JObject
            {
                ["mon_doc_id"] = (int)c["monTypeId"], ["sum"] = (int)c["monNum"],
                ["progress"] = Math.Min((int)c["monNum"], run.kills.TryGetValue((int)c["monTypeId"], out int k) ? k : 0),
            })),
        };

        // What was picked up from the ground during the run: the bag's gain since entering, less the settlement's output.
        JObject DungeonPicked(Role me)
        {
            var picked = new Dictionary<long, int>();
            if (dungeonRuns.TryGetValue(me.id, out var run))
            {
                foreach (var g in Of(me).goods.Where(g => g.location == BAG))
                    picked[g.goodsId] = (picked.TryGetValue(g.goodsId, out int n) ? n : 0) + g.total;
                foreach (var b in run.bagAtStart)
                    picked[b.Key] = (picked.TryGetValue(b.Key, out int n) ? n : 0) - b.Value;
                if (run.done)
                    foreach (var g in (run.cfg["mainOutput"] as JArray ?? new JArray()).FirstOrDefault(o => (int)o["id"] == me.career)?["nums"] as JArray ?? new JArray())
                        picked[(int)g] = (picked.TryGetValue((int)g, out int n) ? n : 0) - 1;
            }
            return new JObject { ["goods"] = new JArray(picked.Where(p => p.Value > 0).Select(p => new JObject { ["id"] = p.Key, ["num"] = p.Value, ["is_bind"] = 1 })) };
        }

        IEnumerable<Reply> LeaveDungeon(Session s)
        {
            if (!dungeonRuns.TryGetValue(s.role.id, out var run))
                return new[] { R(32002, new JObject { ["dungeon_id"] = 0, ["dungeon_layer"] = 0 }, REFUSED) };
            dungeonRuns.Remove(s.role.id);
            return new[]
            {
                R(32002, new JObject { ["dungeon_id"] = (int)run.cfg["dungeonId"], ["dungeon_layer"] = (int)run.cfg["dungeonLayer"] }),
                MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY),
            };
        }
    
        // The rune mine: daily activity 11 of DataDailyActivityTbl (open all day when it lists no times),
        // entered from function 85's level, in scene MineScene; each entry uses one of the day's tries (GoldenMineTimesResp).
        const int MineActivity = 11, MineFunction = 85, MineScene = 2003, MineTries = 10;
        readonly Dictionary<long, int> mineEntries = new Dictionary<long, int>();

        static bool ActivityOpen(int activity)
        {
            var cfg = Table("DataDailyActivityTbl").FirstOrDefault(a => (int)a["activity"] == activity);
            if (cfg == null)
                return false;
            var times = cfg["time"] as JArray ?? new JArray();
            int now = DateTime.Now.Hour * 100 + DateTime.Now.Minute;
            return times.Count == 0 || times.Any(t => (int)t["openTime"] <= now && now < (int)t["closeTime"]);
        }

        static int FunctionLevel(int id) =>
            int.TryParse((string)Table("FunctionOpenCfgTbl").FirstOrDefault(f => (int)f["id"] == id)?["fmOpenCond"]?["fmOpenAtom"], out int lv) ? lv : int.MaxValue;

        static JObject MineState() => new JObject { ["state"] = ActivityOpen(MineActivity) ? 1 : 0 };

        JObject MineTimes(Role r) => new JObject { ["times"] = mineEntries.TryGetValue(r.id, out int n) ? n : 0, ["max_times"] = MineTries };

        IEnumerable<Reply> EnterMine(Session s)
        {
            int used = mineEntries.TryGetValue(s.role.id, out int n) ? n : 0;
            if (!ActivityOpen(MineActivity) || s.role.level < FunctionLevel(MineFunction) || used >= MineTries || SceneRow(MineScene) == null)
                return new[] { R(13326, MineState(), REFUSED) };
            mineEntries[s.role.id] = used + 1;
            var at = (SceneRow(MineScene)["initPositions"] as JArray)?.FirstOrDefault();
            return new[] { MoveTo(s, MineScene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY), R(13327, MineTimes(s.role)) };
        }

        // PK King: daily activity 5 of DataDailyActivityTbl, function 84's level, scene PkScene (KING_PVP).
        // Its schedule (PkSceneStageResp) from the stand-in's clock: stage 2 (fighting, time = the round's end)
        // inside one of today's times, else stage 0 (time = the next round's start).
        const int PkActivity = 5, PkFunction = 84, PkScene = 2005;

        static JObject PkStage()
        {
            var times = (Table("DataDailyActivityTbl").FirstOrDefault(a => (int)a["activity"] == PkActivity)?["time"] as JArray ?? new JArray()).Select(t => ((int)t["openTime"], (int)t["closeTime"])).ToList();
            var now = DateTime.Now;
            int hhmm = now.Hour * 100 + now.Minute;
            Func<int, long> at = t => new DateTimeOffset(now.Date.AddHours(t / 100).AddMinutes(t % 100)).ToUnixTimeSeconds();
            var open = times.Where(t => t.Item1 <= hhmm && hhmm < t.Item2).ToList();
            if (open.Count > 0 || times.Count == 0)  // no times: open all day
                return new JObject { ["stage"] = 2, ["time"] = at(open.Count > 0 ? open[0].Item2 : 2400) };
            var next = times.Where(t => hhmm < t.Item1).Select(t => at(t.Item1)).DefaultIfEmpty(at(times.Min(t => t.Item1)) + 86400).First();
            return new JObject { ["stage"] = 0, ["time"] = next };
        }

        IEnumerable<Reply> EnterPk(Session s)
        {
            if ((int)PkStage()["stage"] != 2 || s.role.level < FunctionLevel(PkFunction) || SceneRow(PkScene) == null)
                return new[] { R(12008, PkStage(), REFUSED) };
            var at = (SceneRow(PkScene)["initPositions"] as JArray)?.FirstOrDefault();
            return new[] { MoveTo(s, PkScene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY), R(12008, PkStage()) };
        }

        IEnumerable<Reply> LeaveMine(Session s)
        {
            if (PlaceOf(s.role).scene != MineScene && PlaceOf(s.role).scene != PkScene && PlaceOf(s.role).scene != (int?)PalaceCfg()?["scene"])
                return null;
            return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
        }

        // The monster siege: daily activity 2 of DataDailyActivityTbl (state 1 inside its times), function 52's level, in the Molten Fort.
        const int SiegeActivity = 2, SiegeFunction = 52;

        static JObject SiegeState() => new JObject { ["state"] = ActivityOpen(SiegeActivity) ? 1 : 0 };

        IEnumerable<Reply> EnterSiege(Session s)
        {
            if (!ActivityOpen(SiegeActivity) || s.role.level < FunctionLevel(SiegeFunction) || SceneRow(BossScene) == null)
                return new[] { R(12605, SiegeState(), REFUSED) };
            var at = (SceneRow(BossScene)["initPositions"] as JArray)?.FirstOrDefault();
            return new[] { MoveTo(s, BossScene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY), R(12605, SiegeState()) };
        }

        // The underground palace: daily activity 10 of DataDailyActivityTbl, DataUndergroundPalaceTbl row 4001 (its scene, level and
        // rebirth level, entry cost: bound gold first, then gold; free for the character's first timeDay days), function 114's level.
        const int PalaceActivity = 10, PalaceFunction = 114, PalaceId = 4001;

        static JObject PalaceCfg() => Table("DataUndergroundPalaceTbl").FirstOrDefault(p => (int)p["id"] == PalaceId);

        IEnumerable<Reply> EnterPalace(Session s)
        {
            var cfg = PalaceCfg();
            var me = s.role;
            if (cfg == null || !ActivityOpen(PalaceActivity) || me.level < Math.Max(FunctionLevel(PalaceFunction), (int)cfg["level"]) || SceneRow((int)cfg["scene"]) == null)
                return new[] { R(32078, new JObject(), REFUSED) };
            bool free = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - me.createTime < 86400L * ((int?)cfg["timeDay"] ?? 0);
            long cost = free ? 0 : (cfg["cost"] as JArray ?? new JArray()).Where(c => (string)c["valueType"] == "gold").Sum(c => (long)c["num"]);
            var h = Of(me);
            if (h.bindGold + h.gold < cost)
                return new[] { R(32078, new JObject(), REFUSED) };
            long fromBound = Math.Min(h.bindGold, cost);
            h.bindGold -= fromBound;
            Pay(h, "gold", cost - fromBound);
            var at = (SceneRow((int)cfg["scene"])["initPositions"] as JArray)?.FirstOrDefault();
            var replies = new List<Reply> { R(32078, new JObject()), MoveTo(s, (int)cfg["scene"], (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY) };
            if (cost > 0)
                replies.Add(Money(me, h));
            return replies;
        }

        // The world boss: daily activity 3 of DataDailyActivityTbl, function 63's level; while it is open, the camp war's
        // join (18002) of a character not signed up for the camp war goes to scene BossScene (a Molten Fort, sceneType 4),
        // where the boss (monid Boss) stands. Each character's damage to it today counts toward DataWorldBossDamageAwardTbl's tiers.
        const int BossActivity = 3, BossFunction = 63, BossScene = 2011, Boss = 261;

        class BossDamage
        {
            public string name;
            public DateTime day;
            public long dam;
            public readonly HashSet<int> claimed = new HashSet<int>();
        }

        readonly Dictionary<long, BossDamage> bossDamage = new Dictionary<long, BossDamage>();

        BossDamage BossDamageOf(Role r)
        {
            if (!bossDamage.TryGetValue(r.id, out var d) || d.day != DateTime.Today)
                bossDamage[r.id] = d = new BossDamage { name = r.name, day = DateTime.Today };
            return d;
        }

        // Open inside activity 3's times, or until the GM's opening (!worldboss) runs out.
        DateTime bossOpenedUntil;
        bool BossOpen() => ActivityOpen(BossActivity) || DateTime.Now < bossOpenedUntil;

        JObject BossState() => new JObject { ["state"] = BossOpen() ? 1 : 0 };

        // The GM's opening: open for BossOpenMinutes from now; everyone in the world is told it has just opened (state 2).
        const int BossOpenMinutes = 30;

        IEnumerable<Reply> OpenWorldBoss(Session s)
        {
            bossOpenedUntil = DateTime.Now.AddMinutes(BossOpenMinutes);
            foreach (var o in sessions.Where(o => o != s && o.role != null).ToList())
                Push(o, 12801, new JObject { ["state"] = 2 });
            return new[] { R(12801, new JObject { ["state"] = 2 }) };
        }

        // Each tier: today's damage up to the tier's, 1 = to claim once reached, 2 = claimed.
        JObject BossRewards(Role me)
        {
            var d = BossDamageOf(me);
            return new JObject
            {
                ["rewards"] = new JArray(Table("DataWorldBossDamageAwardTbl").Select(t => (int)t["damVal"]).Select(v => new JObject
                {
                    ["cfg_dam"] = v, ["dam"] = (int)Math.Min(d.dam, v), ["status"] = d.claimed.Contains(v) ? 2 : d.dam >= v ? 1 : 0,
                })),
            };
        }

        IEnumerable<Reply> ClaimBossReward(Role me, int cfg)
        {
            var tier = Table("DataWorldBossDamageAwardTbl").FirstOrDefault(t => (int)t["damVal"] == cfg);
            var d = BossDamageOf(me);
            if (tier == null || d.claimed.Contains(cfg) || d.dam < cfg)
                return new[] { R(12904, new JObject(), REFUSED) };
            d.claimed.Add(cfg);
            var h = Of(me);
            var got = (tier["damAward"] as JArray ?? new JArray()).Select(a => Add(h, BAG, (int)a["type"], (int)a["num"], (int?)a["isBind"] ?? 1, 0)).Where(g => g != null).ToArray();
            var replies = new List<Reply> { R(12904, new JObject()), R(12903, BossRewards(me)) };
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            return replies;
        }

        // The camp war's join while the world boss is open, for those not signed up for the camp war: the jump to the boss's scene
        // (refused below function 63's level); null otherwise, for the camp war's own join.
        IEnumerable<Reply> EnterWorldBoss(Session s)
        {
            if (!BossOpen() || campJoined.ContainsKey(s.role.id) || SceneRow(BossScene) == null)
                return null;
            if (s.role.level < FunctionLevel(BossFunction))
                return new[] { R(18002, new JObject(), REFUSED) };
            var at = (SceneRow(BossScene)["initPositions"] as JArray)?.FirstOrDefault();
            return new[] { MoveTo(s, BossScene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY), R(12801, BossState()), R(32056, BossRank(s.role)) };
        }

        // A hit on the world boss while it is open: the damage counts for today, the ranking goes to everyone in its scene.
        IEnumerable<Reply> WorldBossHit(Session s, Mob mob, int hurt)
        {
            if (PlaceOf(s.role).scene != BossScene || (int?)mob.row["monid"] != Boss || !BossOpen())
                return new Reply[0];
            BossDamageOf(s.role).dam += hurt;
            foreach (var o in sessions.Where(o => o != s && o.role != null && PlaceOf(o.role).scene == BossScene).ToList())
                Push(o, 32056, BossRank(o.role));
            return new[] { R(32056, BossRank(s.role)) };
        }

        JObject BossRank(Role me)
        {
            var today = bossDamage.Where(b => b.Value.day == DateTime.Today && b.Value.dam > 0).OrderByDescending(b => b.Value.dam).ToList();
            Func<int, JObject> entry = i => new JObject { ["order"] = i + 1, ["hurt"] = today[i].Value.dam, ["nick_name"] = today[i].Value.name };
            int mine = today.FindIndex(b => b.Key == me.id);
            return new JObject
            {
                ["rank_list"] = new JArray(Enumerable.Range(0, today.Count).Select(entry)),
                ["rank_me"] = mine >= 0 ? entry(mine) : new JObject { ["order"] = 0, ["hurt"] = 0, ["nick_name"] = me.name },
            };
        }
    }
}
