// Stand-in for the game's servers: guild activities (job 9) — the guild boss stages of GuildDungeonDataTbl kept per
// guild (40058 the stages with the character's entries, 40051 an entry into the open stage), the guild dungeon's
// entries and resets (32022 with 40058, 32072 a reset) and the manor war's stage
// (40045, pushed with the manor list 40040) from the stand-in's week.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        class GuildBoss
        {
            public long killerId;
            public string killer = "";
            public readonly Dictionary<long, int> entries = new Dictionary<long, int>();   // role id -> entries today
        }

        // Guild id -> its boss stages by GuildDungeonDataTbl id.
        readonly Dictionary<long, Dictionary<int, GuildBoss>> guildBosses = new Dictionary<long, Dictionary<int, GuildBoss>>();

        IEnumerable<Reply> GuildActJob(Session s, int code, JObject req)
        {
            var me = s.role;
            switch (code)
            {
                // The guild boss stages: each row of GuildDungeonDataTbl, the first one not yet killed open.
                case 40058:
                {
                    var guild = GuildOf(me.id);
                    return guild == null ? new Reply[0] : new[] { R(40058, BossList(guild, me.id)), R(32022, GuildDungeonState(me)) };
                }
                // Resetting the guild dungeon's entries: as many resets a day as the VIP level's privilege 39 allows, once its entries are used up, each at the
                // dungeon row's resetCost for that reset (the last one repeats); refused (error 1) otherwise.
                case 32072:
                {
                    var row = GuildDungeonRow(me);
                    guildDungeonResets.TryGetValue(me.id, out int resets);
                    var costs = row?["resetCost"] as JArray ?? new JArray();
                    var cost = costs.Count == 0 ? null : costs[Math.Min(resets, costs.Count - 1)];
                    var h = Of(me);
                    if (row == null || (int)GuildDungeonState(me)["used_times"] < (int)row["enterCount"] || resets >= VipResets(h.vip) || cost != null && !Pay(h, (string)cost["type"], (int)cost["num"]))
                        return new[] { R(code, new JObject(), 1) };
                    guildDungeonResets[me.id] = resets + 1;
                    DungeonTimesOf(me).Remove((int)row["dungeonId"]);
                    return new[] { Money(me, h), R(32022, GuildDungeonState(me)) };
                }
                // Entering the open stage: one of the row's 'times' entries a day; none left, no guild or no open stage is refused (error 1).
                // The fight in the boss's scene is not run here, so no stage is killed yet (killerId stays 0).
                case 40051:
                {
                    var guild = GuildOf(me.id);
                    var open = guild == null ? null : Table("GuildDungeonDataTbl").OrderBy(r => (int)r["id"]).FirstOrDefault(r => BossOf(guild, (int)r["id"]).killerId == 0);
                    if (open == null)
                        return new[] { R(code, new JObject(), 1) };
                    var boss = BossOf(guild, (int)open["id"]);
                    boss.entries.TryGetValue(me.id, out int used);
                    if (used >= (int)open["times"])
                        return new[] { R(code, new JObject(), 1) };
                    boss.entries[me.id] = used + 1;
                    return new[] { R(40058, BossList(guild, me.id)) };
                }
                // The manor list also brings the war's stage, which the apply view reads.
                case 40040:
                    return SocialJob(s, code, req).Concat(new[] { R(40045, ManorStage()) });
            }
            return null;
        }

        // Role id -> the guild dungeon's resets today.
        readonly Dictionary<long, int> guildDungeonResets = new Dictionary<long, int>();

        // The guild dungeon (DungeonTbl type 1004) for the character's level: the row with the highest reqLevel it reaches.
        static JObject GuildDungeonRow(Role r) => Table("DungeonTbl").Where(d => (int)d["type"] == 1004 && (int)d["reqLevel"] <= r.level)
            .OrderByDescending(d => (int)d["reqLevel"]).FirstOrDefault();

        static int VipResets(int vip) => (Table("VipDataTbl").FirstOrDefault(v => (int)v["level"] == vip)?["privilege"] as JArray ?? new JArray())
            .Where(p => (int)p["function"] == 39).Select(p => int.Parse((string)p["parms"])).FirstOrDefault();

        // The guild dungeon's entries used (the dungeon's clears, counted by the dungeon runs) and resets today.
        JObject GuildDungeonState(Role r)
        {
            var row = GuildDungeonRow(r);
            int used = row != null && DungeonTimesOf(r).TryGetValue((int)row["dungeonId"], out int n) ? n : 0;
            return new JObject { ["used_times"] = used, ["reset_times"] = guildDungeonResets.TryGetValue(r.id, out int k) ? k : 0 };
        }

        GuildBoss BossOf(Guild g, int cfgId)
        {
            if (!guildBosses.TryGetValue(g.id, out var stages))
                guildBosses[g.id] = stages = new Dictionary<int, GuildBoss>();
            if (!stages.TryGetValue(cfgId, out var boss))
                stages[cfgId] = boss = new GuildBoss();
            return boss;
        }

        JObject BossList(Guild g, long roleId)
        {
            var rows = Table("GuildDungeonDataTbl").OrderBy(r => (int)r["id"]).ToList();
            int open = rows.Select(r => (int)r["id"]).FirstOrDefault(id => BossOf(g, id).killerId == 0);
            var now = DateTime.Now;
            return new JObject
            {
                ["reset_time"] = (int)(now.Date.AddDays(1) - now).TotalSeconds,
                ["boss_list"] = new JArray(rows.Select(r =>
                {
                    int id = (int)r["id"];
                    var boss = BossOf(g, id);
                    return new JObject
                    {
                        ["cfg_id"] = id, ["is_finish"] = boss.killerId != 0 ? 1 : 0, ["is_open"] = id == open ? 1 : 0,
                        ["enter_times"] = boss.entries.TryGetValue(roleId, out int n) ? n : 0, ["total_times"] = (int)r["times"],
                        ["killer_id"] = boss.killerId, ["rank"] = 0, ["is_rewarded"] = new JArray(), ["killer"] = boss.killer,
                    };
                })),
            };
        }

        // The manor war's week: sign-up Monday to Friday, the fight on Saturday, rest on Sunday; time = seconds to the next stage.
        static JObject ManorStage()
        {
            var now = DateTime.Now;
            int day = ((int)now.DayOfWeek + 6) % 7;                    // Monday 0 .. Sunday 6
            byte stage = day < 5 ? (byte)1 : day == 5 ? (byte)4 : (byte)6;
            int next = day < 5 ? 5 : day + 1;
            return new JObject { ["stage"] = stage, ["time"] = (int)(now.Date.AddDays(next - day) - now).TotalSeconds, ["can_reward"] = 0 };
        }
    }
}
