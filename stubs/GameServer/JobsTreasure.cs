// Stand-in for the game's servers: the treasure hunt (the daily events' Treasure Hunt tab and the HUD's treasure and dig
// buttons: 13381 state, 13382 start, 13383 dig, 13384 reward), the festival panel's spending rebate (tab 14: 20016 of
// type 3 from the diamonds each character spent, 20017 claims a tier) and the merged-server gift's state (tab 10:
// 20046; this stand-in's server was never merged, its login answers merge_time 0). Each reply is computed from the
// request, the character's kept state, DataFindTreasureTbl/DataTreasureTbl/RechargeConsumeActivity*Tbl and the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Function 104 (FM_MODULE_TREASURE_MAP) gates the hunt; VIP privilege 45 adds hunts a day; the direct-travel button
        // opens 2 minutes after a hunt starts (the client's own tip says so); the dig needs the hero within 1 cell.
        const int TreasureFunction = 104, TreasureVipPrivilege = 45, TreasureGotoSeconds = 120, TreasureReach = 1;
        const int RebateConsume = 3;   // RechargeConsumeActivityConfigTbl type of the spending rebate

        /// <summary>A character's treasure hunt: hunts started today, and the treasure being looked for (0: none).</summary>
        class Hunt
        {
            public DateTime day;
            public int times, current, x, y, mult = 1;
            public long tipsTime;
        }

        readonly Dictionary<long, Hunt> hunts = new Dictionary<long, Hunt>();
        readonly Dictionary<object, int> treasureTold = new Dictionary<object, int>();   // sessions told this part's state, with that entering
        readonly Dictionary<long, long> rebateTold = new Dictionary<long, long>();        // the spending last pushed (20016), by character
        readonly Dictionary<long, (int start, HashSet<int> ids)> rebateClaimed = new Dictionary<long, (int, HashSet<int>)>();
        readonly Random treasureLuck = new Random();

        Hunt HuntOf(Role r)
        {
            if (!hunts.TryGetValue(r.id, out var t))
                hunts[r.id] = t = new Hunt();
            if (t.day != DateTime.UtcNow.Date)
            {
                t.day = DateTime.UtcNow.Date;
                t.times = 0;
            }
            return t;
        }

        IEnumerable<Reply> TreasureJob(Session s, int code, JObject req)
        {
            var me = s.role;
            // After the client asked its info (13001) its listeners are up: the hunt, the spending rebate and the merge state.
            if ((!treasureTold.TryGetValue(s, out var told) || told != me.lastLogin) && infoAsked.TryGetValue(s, out var asked) && asked == me.lastLogin)
            {
                treasureTold[s] = me.lastLogin;
                Push(s, 13381, HuntState(HuntOf(me)));
                Push(s, 20016, ConsumeRebate(me));
                rebateTold[me.id] = Spent(Of(me), Today0);
                Push(s, 20046, new JObject { ["state"] = 0, ["lv"] = me.level, ["start"] = 0, ["close"] = 0 });
            }
            switch (code)
            {
                case 13382: return StartHunt(s, (int?)req["is_double"] ?? 0);
                case 13383: return Dig(s);
                // The hunt's "go to the treasure" (PlayerManager.ChangeScene) into the treasure's scene.
                case 12802 when HuntOf(me).current > 0 && (int?)req["scene_id"] == TreasureScene(HuntOf(me).current) && PlaceOf(me).scene != (int)req["scene_id"]:
                    return HuntTravel(s, (int)req["scene_id"]);
                case 20017 when (int?)req["type"] == RebateConsume: return RebateClaim(s, (int?)req["reward_id"] ?? 0);
                default: return null;
            }
        }

        static JObject TreasureRow(int id) => Table("DataTreasureTbl").FirstOrDefault(r => (int?)r["id"] == id);
        static int? TreasureScene(int id) => (int?)TreasureRow(id)?["scenePos"]?["scene"];

        static JObject HuntState(Hunt t) => new JObject
        {
            ["current"] = t.current, ["x"] = t.x, ["y"] = t.y, ["times"] = t.times, ["mult"] = t.mult, ["tips_time"] = t.tipsTime,
        };

        /// <summary>13382: a hunt starts once the function is open, no treasure is being looked for and hunts are left today
        /// (the level's row plus the VIP privilege); the row's map (cost) is taken, and for a double hunt the first of its
        /// double costs the purse holds; a treasure is drawn from the row's treasures by weight, at one of its places.</summary>
        IEnumerable<Reply> StartHunt(Session s, int isDouble)
        {
            var me = s.role;
            var h = Of(me);
            var t = HuntOf(me);
            var row = Table("DataFindTreasureTbl").FirstOrDefault(r => (int)r["minLv"] <= me.level && (int)r["maxLv"] >= me.level);
            var vipExtra = (Table("VipDataTbl").FirstOrDefault(v => (int?)v["level"] == h.vip)?["privilege"] as JArray ?? new JArray())
                .Where(p => (int?)p["function"] == TreasureVipPrivilege).Select(p => int.TryParse((string)p["parms"], out int n) ? n : 0).FirstOrDefault();
            var mapId = (long?)row?["cost"]?["type"] ?? 0;
            int mapNum = (int?)row?["cost"]?["num"] ?? 1;
            var doubleCost = isDouble == 1 ? (row?["doubleCost"] as JArray ?? new JArray()).FirstOrDefault(c => Have(h, (string)c["currency"]) >= (int)c["value"]) : null;
            var treasures = row?["treasures"] as JArray ?? new JArray();
            bool open = (OpenFunctions(me)["panel_id_list"] as JArray).Any(f => (int)f["id"] == TreasureFunction);
            if (row == null || !open || t.current != 0 || t.times >= (int)row["times"] + vipExtra || treasures.Count == 0
                || GoodsCount(h, mapId) < mapNum || isDouble == 1 && doubleCost == null)
                return new[] { R(13381, HuntState(t), REFUSED) };
            var replies = new List<Reply> { Changed(BAG, Take(h, mapId, mapNum)) };
            if (doubleCost != null)
            {
                Pay(h, (string)doubleCost["currency"], (int)doubleCost["value"]);
                replies.Add(Money(me, h));
            }
            var treasure = TreasureRow((int)treasures[Weighted(treasureLuck, treasures.Select(x => (int)x["num"]).ToList())]["type"]);
            var places = treasure?["scenePos"]?["pos"] as JArray ?? new JArray();
            var spot = places.Count > 0 ? places[treasureLuck.Next(places.Count)] : null;
            t.current = (int?)treasure?["id"] ?? 0;
            t.x = (int?)spot?["x"] ?? 0;
            t.y = (int?)spot?["y"] ?? 0;
            t.mult = doubleCost != null ? 2 : 1;
            t.tipsTime = Now + TreasureGotoSeconds;
            t.times++;
            replies.Add(R(13381, HuntState(t)));
            return replies;
        }

        /// <summary>13383: the dig, done where the treasure lies (its scene, within reach); each of the row's reward draws picks
        /// its randomCount goods from its list by their percentage weights, times the hunt's multiple, into the bag.</summary>
        IEnumerable<Reply> Dig(Session s)
        {
            var me = s.role;
            var h = Of(me);
            var t = HuntOf(me);
            var p = PlaceOf(me);
            var row = TreasureRow(t.current);
            if (row == null || (int?)row["scenePos"]?["scene"] != p.scene || Math.Max(Math.Abs(p.x - t.x), Math.Abs(p.y - t.y)) > TreasureReach)
                return new[] { R(13384, new JObject { ["goods"] = new JArray() }, REFUSED) };
            var won = new List<(JToken good, int num)>();
            foreach (var dest in row["reward"] as JArray ?? new JArray())
            {
                var list = dest["lists"] as JArray ?? new JArray();
                for (int i = 0; i < Math.Max(1, (int?)dest["randomCount"] ?? 1) && list.Count > 0; i++)
                {
                    var good = list[Weighted(treasureLuck, list.Select(g => (int?)g["percentage"] ?? 0).ToList())];
                    won.Add((good, Math.Max(1, (int?)good["num"] ?? 1) * t.mult));
                }
            }
            var added = won.Select(w => Add(h, BAG, (long)w.good["itemId"], w.num, (int?)w.good["goodBindType"] ?? 0, SellPrice((long)w.good["itemId"]))).ToArray();
            t.current = t.x = t.y = 0;
            t.mult = 1;
            return new[]
            {
                R(13384, new JObject { ["goods"] = new JArray(won.Select(w => new JObject { ["type"] = w.good["itemId"], ["num"] = w.num, ["is_bind"] = (int?)w.good["goodBindType"] ?? 0 })) }),
                Changed(BAG, added), R(13381, HuntState(t)),
            };
        }

        /// <summary>12802 into the hunted treasure's scene: the hero arrives where a portal into it leads, else at the start place.</summary>
        IEnumerable<Reply> HuntTravel(Session s, int scene)
        {
            var dest = Table("TransferTbl").Select(r => r["destination"]).FirstOrDefault(d => (int?)d?["sceneId"] == scene)
                ?? new JObject { ["sceneId"] = scene, ["lt"] = new JObject { ["x"] = settings.startX, ["y"] = settings.startY }, ["rd"] = new JObject { ["x"] = settings.startX, ["y"] = settings.startY } };
            return MoveTo(s, dest, PlaceOf(s.role).dir);
        }

        // ---- spending rebate (festival tab 14) ----

        /// <summary>Diamonds (gold) a character spent since a time (Pay records each spending by day).</summary>
        static long Spent(Holdings h, int since) => h.goldSpent.Where(d => new DateTimeOffset(d.Key).ToUnixTimeSeconds() >= since).Sum(d => d.Value);

        /// <summary>The spending rebate running this week (from today, as the recharge rebate): its tiers (the row's rewards) are
        /// reached by the diamonds spent in it; status 0 not reached, 1 claimable, 2 claimed.</summary>
        JObject ConsumeRebate(Role me)
        {
            var act = Table("RechargeConsumeActivityConfigTbl").FirstOrDefault(r => (int?)r["type"] == RebateConsume);
            long amount = Spent(Of(me), Today0);
            var claimed = Claimed(me);
            return new JObject
            {
                ["amount"] = amount, ["status"] = act == null ? 0 : 1, ["activity_id"] = (int?)act?["id"] ?? 0, ["type"] = RebateConsume,
                ["start_time"] = Today0, ["end_time"] = Today0 + 7 * 86400,
                ["rewards"] = new JArray(RebateTiers(act).Select(r => new JObject
                {
                    ["id"] = r["id"], ["status"] = claimed.Contains((int)r["id"]) ? 2 : amount >= ((int?)r["conditions"]?[0]?["value"] ?? 0) ? 1 : 0,
                })),
            };
        }

        static IEnumerable<JObject> RebateTiers(JObject act) => (act?["rewards"] as JArray ?? new JArray()).Select(x => (int)x)
            .Select(id => Table("RechargeConsumeActivityRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == id)).Where(r => r != null);

        HashSet<int> Claimed(Role me)
        {
            if (!rebateClaimed.TryGetValue(me.id, out var c) || c.start != Today0)
                rebateClaimed[me.id] = c = (Today0, new HashSet<int>());
            return c.ids;
        }

        /// <summary>20017 of type 3: a tier reached and not yet claimed gives the goods of the character's career.</summary>
        IEnumerable<Reply> RebateClaim(Session s, int id)
        {
            var me = s.role;
            var h = Of(me);
            var act = Table("RechargeConsumeActivityConfigTbl").FirstOrDefault(r => (int?)r["type"] == RebateConsume);
            var tier = RebateTiers(act).FirstOrDefault(r => (int)r["id"] == id);
            if (tier == null || Claimed(me).Contains(id) || Spent(h, Today0) < ((int?)tier["conditions"]?[0]?["value"] ?? 0))
                return new[] { R(20016, ConsumeRebate(me), REFUSED) };
            Claimed(me).Add(id);
            var goods = (tier["rewardGoods"] as JArray ?? new JArray()).FirstOrDefault(g => (int?)g["career"] == me.career)?["goods"] as JArray ?? new JArray();
            var added = goods.Select(g => Add(h, BAG, (long)g["goodsId"], (int?)g["number"] ?? 1, (int?)g["bind"] ?? 1, SellPrice((long)g["goodsId"]))).ToArray();
            return new[] { Changed(BAG, added), R(20016, ConsumeRebate(me)) };
        }

        /// <summary>After any request: when the character's spending changed, the rebate's new state (20016) follows the replies.</summary>
        IEnumerable<Reply> Spending(Session s, IEnumerable<Reply> replies)
        {
            var list = replies.ToList();
            if (s.role != null && rebateTold.TryGetValue(s.role.id, out var told) && told != Spent(Of(s.role), Today0))
            {
                rebateTold[s.role.id] = Spent(Of(s.role), Today0);
                list.Add(R(20016, ConsumeRebate(s.role)));
            }
            return list;
        }
    }
}
