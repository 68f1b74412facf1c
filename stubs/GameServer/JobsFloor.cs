// Stand-in for the game's servers: the dungeon hall's (FloorPanel) story dungeons (DungeonTbl type 1002, a row per
// difficulty layer) and treasure realms (type 6). Their runs are JobsQuests.cs's dungeon runs (enter, monsters,
// settlement, leave); this part keeps what is their own: each story layer's tries today and best clear time (the layer's
// info, 32025, and the main-line state, 32007), the quick clear (32015) of story layers and main-line stages, and the realms' tries (32014).
// Each reply is computed from the request and the character's state kept for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        const int DramaType = 1002, RealmType = 6;

        // A story dungeon layer of one character: today's tries and clear time, its best clear time (seconds; 0 = never cleared).
        class DramaLayer
        {
            public int times;
            public int today;
            public int best;
        }

        readonly Dictionary<long, Dictionary<(int id, int layer), DramaLayer>> dramaLayers = new Dictionary<long, Dictionary<(int id, int layer), DramaLayer>>();
        // The fastest clear of each story layer among all characters.
        readonly Dictionary<(int id, int layer), (int secs, string name)> dramaFastest = new Dictionary<(int id, int layer), (int secs, string name)>();
        // Each character's treasure realms: tries bought back and resets done.
        readonly Dictionary<(long role, int id), (int bought, int resets)> realmDeals = new Dictionary<(long role, int id), (int bought, int resets)>();
        const int VIP_REALM_BUYS = 17;
        // Each character's main-line stage resets done; VipDataTbl's privilege 21 gives each stage's resets ("[{dungeonId,resets},...]").
        readonly Dictionary<(long role, int id), int> mainLineResets = new Dictionary<(long role, int id), int>();
        const int VIP_MAIN_LINE_RESETS = 21;

        IEnumerable<Reply> FloorJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                // The difficulty screen asks for the selected layer's tries and clear times.
                case 32025: return new[] { R(code, DramaLayerInfo(s.role, (int?)req["dungeon"] ?? 0, (int?)req["layer"] ?? 1)) };
                // Its quick clear (wipe) of a layer once cleared within the layer's oneKeyTime; DungeonStartPanel's of a cleared main-line stage.
                case 32015: return DramaSweep(s.role, (int?)req["dungeon"] ?? 0, (int?)req["layer"] ?? 1, (int?)req["times"] ?? 1);
                // A treasure realm's try bought back (ForbiddenItem's buy) or its tries reset (its reset).
                case 32071: return RealmBuy(s.role, (int?)req["dungeon_id"] ?? 0);
                case 32075: return RealmReset(s.role, (int?)req["dungeon"] ?? 0);
                // A main-line stage's tries reset (DungeonStartPanel's reset at no try left; DungeonsProxy.ResetMainCiShu).
                case 32076: return MainLineReset(s.role, (int?)req["dungeon"] ?? 0);
                default: return null;
            }
        }

        Dictionary<(int id, int layer), DramaLayer> DramaOf(Role r)
        {
            if (!dramaLayers.TryGetValue(r.id, out var d))
                dramaLayers[r.id] = d = new Dictionary<(int id, int layer), DramaLayer>();
            return d;
        }

        DramaLayer DramaOf(Role r, int id, int layer)
        {
            var d = DramaOf(r);
            if (!d.TryGetValue((id, layer), out var l))
                d[(id, layer)] = l = new DramaLayer();
            return l;
        }

        /// <summary>Tries used today of a dungeon (its DungeonTbl row): a story dungeon counts each layer apart, any other the dungeon.</summary>
        int TriesUsed(Role r, JObject cfg) => (int)cfg["type"] == DramaType
            ? DramaOf(r, (int)cfg["dungeonId"], (int)cfg["dungeonLayer"]).times
            : DungeonTimesOf(r).TryGetValue((int)cfg["dungeonId"], out int n) ? n : 0;

        /// <summary>A settled run uses one of the day's tries.</summary>
        void UseTry(Role r, JObject cfg)
        {
            int id = (int)cfg["dungeonId"];
            if ((int)cfg["type"] == DramaType)
                DramaOf(r, id, (int)cfg["dungeonLayer"]).times++;
            else
                DungeonTimesOf(r)[id] = TriesUsed(r, cfg) + 1;
        }

        /// <summary>Pushes for a settled run of the hall's dungeons: a story layer's clear times (32025, 32007), the realms' tries (32014) and the run's rewards (32075).</summary>
        IEnumerable<Reply> FloorCleared(Session s, JObject cfg, int secs)
        {
            int id = (int)cfg["dungeonId"], layer = (int)cfg["dungeonLayer"];
            if ((int)cfg["type"] == RealmType)
            {
                // The realm's overlay (DungeonBossView) lists the run's rewards: the settlement's output.
                var output = (cfg["mainOutput"] as JArray ?? new JArray()).FirstOrDefault(o => (int)o["id"] == s.role.career)?["nums"] as JArray ?? new JArray();
                return new[] { R(32014, RealmTimes(s.role)), R(32075, new JObject { ["op"] = 1, ["goods"] = new JArray(output.Select(g => new JObject { ["id"] = (int)g, ["num"] = 1, ["is_bind"] = 1 })) }) };
            }
            if ((int)cfg["type"] != DramaType)
                return new Reply[0];
            var l = DramaOf(s.role, id, layer);
            l.today = l.today == 0 ? secs : Math.Min(l.today, secs);
            l.best = l.best == 0 ? secs : Math.Min(l.best, secs);
            if (!dramaFastest.TryGetValue((id, layer), out var f) || secs < f.secs)
                dramaFastest[(id, layer)] = (secs, s.role.name);
            return new[] { R(32007, MainLine(s.role)), R(32025, DramaLayerInfo(s.role, id, layer)) };  // 32007 first: the client rebuilds its layers from it
        }

        // Each quick clear uses one of the day's tries and pays its output, as a fought run does; the main-line state and a story
        // layer's info go first, so the reward panel's repeat button sees the tries left. A main-line stage is swept once
        // cleared, from VIP 1 (DungeonStartPanel: "VIP1开启扫荡").
        IEnumerable<Reply> DramaSweep(Role me, int id, int layer, int times)
        {
            var cfg = Table("DungeonTbl").FirstOrDefault(d => ((int)d["type"] == DramaType || (int)d["type"] == MainLineType) && (int)d["dungeonId"] == id && (int)d["dungeonLayer"] == layer);
            bool story = cfg != null && (int)cfg["type"] == DramaType;
            var l = story ? DramaOf(me, id, layer) : null;
            bool cleared = story ? l.best > 0 && l.best <= (int)cfg["oneKeyTime"]
                : cfg != null && Of(me).vip >= 1 && mainLineBest.TryGetValue(me.id, out var best) && best.ContainsKey(id);
            if (cfg == null || times < 1 || !cleared || TriesUsed(me, cfg) + times > (int)cfg["enterCount"])
                return new[] { R(32015, new JObject { ["dungeon"] = id, ["layer"] = layer, ["awards"] = new JArray() }, REFUSED) };
            for (int i = 0; i < times; i++)
                UseTry(me, cfg);
            var output = (cfg["mainOutput"] as JArray ?? new JArray()).FirstOrDefault(o => (int)o["id"] == me.career)?["nums"] as JArray ?? new JArray();
            var h = Of(me);
            var got = Enumerable.Range(0, times).SelectMany(_ => output.Select(g => Add(h, BAG, (int)g, 1, 1, 0))).Where(g => g != null).Distinct().ToArray();
            var replies = new List<Reply> { R(32007, MainLine(me)) };
            if (story)
                replies.Add(R(32025, DramaLayerInfo(me, id, layer)));
            replies.Add(R(32015, new JObject
            {
                ["dungeon"] = id, ["layer"] = layer,
                ["awards"] = new JArray(Enumerable.Range(0, times).Select(_ => new JObject { ["awards"] = new JArray(output.Select(g => new JObject { ["type"] = (int)g, ["num"] = 1 })) })),
            }));
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            return replies;
        }

        JObject DramaLayerInfo(Role r, int id, int layer)
        {
            var l = DramaOf(r, id, layer);
            var f = dramaFastest.TryGetValue((id, layer), out var x) ? x : (secs: 0, name: "");
            return new JObject
            {
                ["dungeon"] = id, ["layer"] = layer, ["times"] = l.times, ["extra_times"] = 0,
                ["my_time"] = l.best, ["today_time"] = l.today, ["best_time"] = f.secs, ["best_name"] = f.name,
            };
        }

        /// <summary>The main-line state's story entries: each cleared layer with its best time.</summary>
        IEnumerable<JObject> DramaCleared(Role r) => DramaOf(r).Where(l => l.Value.best > 0)
            .Select(l => new JObject { ["dungeon_id"] = l.Key.id, ["layer"] = l.Key.layer, ["time"] = l.Value.best });

        /// <summary>The main-line state's story entries: each layer entered today with its tries and today's time.</summary>
        IEnumerable<JObject> DramaTimes(Role r) => DramaOf(r).Where(l => l.Value.times > 0)
            .Select(l => new JObject { ["dungeon_id"] = l.Key.id, ["layer"] = l.Key.layer, ["time"] = l.Value.today, ["times"] = l.Value.times, ["extra_times"] = 0 });

        /// <summary>Each treasure realm's tries today; every entry within its free count is free (the realms have no entry cost).</summary>
        JObject RealmTimes(Role r) => new JObject
        {
            ["times"] = new JArray(Table("DungeonTbl").Where(d => (int)d["type"] == RealmType).Select(d => (int)d["dungeonId"]).Distinct().Select(id =>
            {
                int used = DungeonTimesOf(r).TryGetValue(id, out int n) ? n : 0;
                return new JObject { ["dungeon_id"] = id, ["times"] = used, ["reset_times"] = realmDeals.TryGetValue((r.id, id), out var d) ? d.resets : 0, ["free_times"] = used };
            })),
        };

        // A spent try bought back (the tries are counted in bytes, so never beyond the day's count): as many a day as the VIP level's privilege 17 allows, each at DungeonBossBuyDataTbl's price for
        // that purchase (the last row beyond them).
        IEnumerable<Reply> RealmBuy(Role me, int id)
        {
            var cfg = Table("DungeonTbl").FirstOrDefault(d => (int)d["type"] == RealmType && (int)d["dungeonId"] == id);
            realmDeals.TryGetValue((me.id, id), out var deal);
            var h = Of(me);
            int allowed = int.TryParse((string)(Table("VipDataTbl").FirstOrDefault(v => (int)v["level"] == h.vip)?["privilege"] as JArray)?.FirstOrDefault(p => (int)p["function"] == VIP_REALM_BUYS)?["parms"], out int n) ? n : 0;
            var price = Table("DungeonBossBuyDataTbl").Where(b => (int)b["count"] <= deal.bought + 1).OrderBy(b => (int)b["count"]).LastOrDefault()?["price"];
            if (cfg == null || price == null || deal.bought >= allowed || TriesUsed(me, cfg) == 0)
                return new[] { Tip(TIP_TEXT, deal.bought >= allowed ? "No more tries to buy today" : "No spent try to buy back") };
            if (!Pay(h, (string)price["type"], (int)price["num"]))
                return new[] { Tip(TIP_TEXT, "Not enough diamonds") };
            DungeonTimesOf(me)[id] = TriesUsed(me, cfg) - 1;
            realmDeals[(me.id, id)] = (deal.bought + 1, deal.resets);
            return new[] { Money(me, h), R(32014, RealmTimes(me)) };
        }

        // All of today's tries back, for the realm's resetCost of that reset (its last beyond them; free with none).
        IEnumerable<Reply> RealmReset(Role me, int id)
        {
            var cfg = Table("DungeonTbl").FirstOrDefault(d => (int)d["type"] == RealmType && (int)d["dungeonId"] == id);
            realmDeals.TryGetValue((me.id, id), out var deal);
            var costs = cfg?["resetCost"] as JArray ?? new JArray();
            var cost = costs.Count == 0 ? null : costs[Math.Min(deal.resets, costs.Count - 1)];
            var h = Of(me);
            if (cfg == null || TriesUsed(me, cfg) == 0)
                return new[] { Tip(TIP_TEXT, "No try to reset") };
            if (cost != null && !Pay(h, (string)cost["type"], (int)cost["num"]))
                return new[] { Tip(TIP_TEXT, "Not enough " + (string)cost["type"]) };
            DungeonTimesOf(me)[id] = 0;
            realmDeals[(me.id, id)] = (deal.bought, deal.resets + 1);
            return new[] { Money(me, h), R(32014, RealmTimes(me)) };
        }

        // A main-line stage's tries all back (the main-line state, 32007, carries them and the resets done): as many resets as the VIP level's
        // privilege 21 gives the stage, each for the stage's resetCost of that reset (its last beyond them).
        IEnumerable<Reply> MainLineReset(Role me, int id)
        {
            var cfg = Table("DungeonTbl").FirstOrDefault(d => (int)d["type"] == MainLineType && (int)d["dungeonId"] == id && (int)d["dungeonLayer"] == 0);
            var h = Of(me);
            string parms = (string)(Table("VipDataTbl").FirstOrDefault(v => (int)v["level"] == h.vip)?["privilege"] as JArray)?.FirstOrDefault(p => (int)p["function"] == VIP_MAIN_LINE_RESETS)?["parms"] ?? "";
            var allowed = Regex.Match(parms, @"\{\s*" + id + @"\s*,\s*(\d+)\s*\}");
            mainLineResets.TryGetValue((me.id, id), out int done);
            var costs = cfg?["resetCost"] as JArray ?? new JArray();
            var cost = costs.Count == 0 ? null : costs[Math.Min(done, costs.Count - 1)];
            if (done >= (allowed.Success ? int.Parse(allowed.Groups[1].Value) : 0))
                return new[] { Tip(TIP_TEXT, "No resets left today. Raise your VIP level for more?") };
            if (cfg == null || TriesUsed(me, cfg) == 0)
                return new[] { Tip(TIP_TEXT, "No try to reset") };
            if (cost != null && !Pay(h, (string)cost["type"], (int)cost["num"]))
                return new[] { Tip((string)cost["type"] == "coin" ? 260 : 232) };   // TipsDataTbl: not enough coins, diamonds
            DungeonTimesOf(me)[id] = 0;
            mainLineResets[(me.id, id)] = done + 1;
            return new[] { Money(me, h), R(32007, MainLine(me)) };
        }
    }
}
