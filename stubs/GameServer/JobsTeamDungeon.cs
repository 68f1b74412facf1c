// Stand-in for the game's servers: team dungeons (the dungeon hall's team tab and the party panel). The leader of a party
// made for a TeamBossDataTbl dungeon calls for members (13401) and starts it (13403; a member asks the leader to, 13404), and every member moves to the
// dungeon's scene (32060 its clock); the boss's death ends the run (32062, 32076 the damage) and counts a reward try of each
// member (13323), whose rewards (the dungeon's goodsShow, 32063) come only while tries are left; the boss's special drops are
// rolled for among the members (12015 once the settlement shows, each member's roll 12016, the highest roll takes it). Leaving (32021) goes back to town.
// Each reply is computed from the request and the state kept for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        class TeamRun
        {
            public JObject cfg;
            public List<long> members;
            public long start;
            public bool over;
            public readonly Dictionary<long, int> damage = new Dictionary<long, int>();
        }

        class TeamDrop
        {
            public int id, num, bind;
            public long goodsId, until;
            public List<long> members;
            public readonly Dictionary<long, int> rolls = new Dictionary<long, int>();
        }

        readonly Dictionary<long, TeamRun> teamRuns = new Dictionary<long, TeamRun>();                   // by party id
        readonly Dictionary<long, Dictionary<int, int>> teamTimes = new Dictionary<long, Dictionary<int, int>>();  // runs finished today, by dungeon
        readonly Dictionary<long, JObject> teamRewards = new Dictionary<long, JObject>();              // each member's last settlement (32063)
        readonly Dictionary<int, TeamDrop> teamDrops = new Dictionary<int, TeamDrop>();
        readonly Random teamDice = new Random();
        int nextTeamDropId = 1;

        const int DROPS_AFTER_MS = 1000, TEAM_BOSS = 3, TEAM_WIN = 1, TEAM_LOST = 0, ROLL_SECONDS = 30, OP_ADD = 1, OP_DEL = 2, TIP_TEXT = 1, TIP_LOW_LEVEL = 5704, TIP_NO_DUNGEON = 5707;

        IEnumerable<Reply> TeamDungeonJob(Session s, int code, JObject req)
        {
            var me = s.role;
            switch (code)
            {
                case 13403: return StartTeamDungeon(s);
                case 13401:
                {
                    // The leader's call for members (type 2 the world, 1 the guild; the client posts the chat line itself): the world
                    // call costs DataConstantTbl teamWorldInviteCost, bound gold first, then gold.
                    long team = SocialOf(me.id).team;
                    if (team == 0 || !teams.TryGetValue(team, out var party) || party.members[0] != me.id || party.dungeon == 0)
                        return new[] { Tip(TIP_NO_DUNGEON) };
                    long cost = (int?)req["type"] == 2 ? (long?)Table("DataConstantTbl").FirstOrDefault()?["teamWorldInviteCost"] ?? 0 : 0;
                    var h = Of(me);
                    if (cost > 0 && !Pay(h, h.bindGold >= cost ? "bind_gold" : "gold", cost))
                        return new[] { Tip(TIP_TEXT, "Not enough diamonds") };
                    return new[] { Money(me, h) };
                }
                case 13404:
                {
                    // A member asks the leader to start: the leader is told who asks.
                    long team = SocialOf(me.id).team;
                    if (team == 0 || !teams.TryGetValue(team, out var party) || party.members[0] == me.id)
                        return new[] { Tip(TIP_TEXT, "Only a member can ask the leader to start") };
                    PushTo(party.members[0], 61002, Tip(TIP_TEXT, me.name + " asks you to start the team dungeon").body);
                    return new Reply[0];
                }
                case 32063:
                {
                    // The settlement's rewards; the drops up for a roll follow once the settlement shows (its panel closes the others).
                    var open = teamDrops.Values.Where(d => d.members.Contains(me.id)).ToList();
                    if (open.Count > 0)
                        After(DROPS_AFTER_MS, () => PushTo(me.id, 12015, new JObject { ["op"] = OP_ADD, ["drops"] = new JArray(open.Where(d => teamDrops.ContainsKey(d.id)).Select(TeamDropInfo)) }));
                    return new[] { R(code, teamRewards.TryGetValue(me.id, out var got) ? got : new JObject { ["rest_times"] = 0, ["selected"] = (byte?)req["selected"] ?? 0, ["rewards"] = new JArray() }) };
                }
                case 12016: return RollTeamDrop(me, (int?)req["id"] ?? 0);
                case 32021:
                {
                    var run = TeamRunOf(me.id);
                    if (run == null || PlaceOf(me).scene != (int)run.cfg["sceneId"])
                        return null;
                    run.members.Remove(me.id);
                    run.over |= run.members.Count == 0;   // the last one out ends the run
                    return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
                }
                default: return null;
            }
        }

        TeamRun TeamRunOf(long roleId) => teamRuns.Values.FirstOrDefault(r => r.members.Contains(roleId));

        Dictionary<int, int> TeamTimesOf(long roleId)
        {
            if (!teamTimes.TryGetValue(roleId, out var t))
                teamTimes[roleId] = t = new Dictionary<int, int>();
            return t;
        }

        JObject TeamTimes(long roleId) => new JObject { ["times"] = new JArray(TeamTimesOf(roleId).Select(t => new JObject { ["id"] = t.Key, ["times"] = t.Value })) };

        /// <summary>The leader starts the party's team dungeon: the party needs the dungeon's member count, every member online and
        /// of its level; each member moves to the dungeon's scene and gets its clock.</summary>
        IEnumerable<Reply> StartTeamDungeon(Session s)
        {
            var me = s.role;
            long team = SocialOf(me.id).team;
            if (team == 0 || !teams.TryGetValue(team, out var party) || party.members[0] != me.id)
                return new[] { Tip(TIP_TEXT, "Only the leader can start the team dungeon") };
            var cfg = Table("TeamBossDataTbl").FirstOrDefault(b => (int)b["id"] == party.dungeon);
            if (cfg == null)
                return new[] { Tip(TIP_NO_DUNGEON) };
            if (teamRuns.TryGetValue(team, out var running) && !running.over)
                return new[] { Tip(TIP_TEXT, "The team is already in the dungeon") };
            if (party.members.Count < (int)cfg["minPlayer"])
                return new[] { Tip(TIP_TEXT, "The team needs " + (int)cfg["minPlayer"] + " members for " + (string)cfg["name"]) };
            var sessionsIn = party.members.Select(Online).ToList();
            if (sessionsIn.Any(o => o == null))
                return new[] { Tip(TIP_TEXT, "Every member must be online") };
            if (sessionsIn.Any(o => o.role.level < (int)cfg["minLevel"]))
                return new[] { Tip(TIP_LOW_LEVEL) };

            var run = new TeamRun { cfg = cfg, members = party.members.ToList(), start = NowSec };
            teamRuns[team] = run;
            int scene = (int)cfg["sceneId"];
            var at = (SceneRow(scene)?["initPositions"] as JArray)?.FirstOrDefault();
            var state = new JObject
            {
                ["dungeon"] = (int)cfg["id"], ["wave"] = 1, ["wave_count"] = 1, ["end_time"] = run.start + (int)cfg["time"],
                ["wave_time"] = run.start + (int)cfg["time"], ["next_wave_time"] = 0,
            };
            List<Reply> mine = null;
            foreach (var o in sessionsIn)
            {
                var replies = new List<Reply> { MoveTo(o, scene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY), R(32060, state) };
                if (o == s)
                    mine = replies;
                else
                    foreach (var r in replies)
                        Push(o, r.code, r.body);
            }
            // The dungeon's time (TeamBossDataTbl time, seconds) runs out: the run is lost.
            After((int)cfg["time"] * 1000L, () =>
            {
                if (!run.over)
                    foreach (var r in TeamRunOver(run, TEAM_LOST))
                        if (Online(r.Item1) is Session o)
                            Push(o, r.Item2.code, r.Item2.body);
            });
            return mine;
        }

        /// <summary>A hit in a team dungeon counts to the hitter's damage (32076 to the members); the boss's death ends the run.</summary>
        IEnumerable<Reply> TeamDungeonHit(Session s, Mob mob, int hurt)
        {
            var run = TeamRunOf(s.role.id);
            if (run == null || run.over || PlaceOf(s.role).scene != (int)run.cfg["sceneId"])
                return new Reply[0];
            run.damage[s.role.id] = (run.damage.TryGetValue(s.role.id, out int d) ? d : 0) + hurt;
            var pushes = new List<(long, Reply)>();
            foreach (long m in run.members)
                pushes.Add((m, R(32076, new JObject { ["damage"] = new JArray(run.damage.Select(x => new JObject { ["id"] = x.Key, ["damage"] = x.Value })) })));
            if (mob.hp <= 0 && (int?)mob.row["type"] == TEAM_BOSS)
                pushes.AddRange(TeamRunOver(run, TEAM_WIN, mob.row));
            foreach (var p in pushes.Where(p => p.Item1 != s.role.id))
                if (Online(p.Item1) is Session o)
                    Push(o, p.Item2.code, p.Item2.body);
            return pushes.Where(p => p.Item1 == s.role.id).Select(p => p.Item2).ToList();
        }

        /// <summary>The end of a run, won or lost: each member's try is counted (13323) and the result sent (32062); a win gives the
        /// members with tries left the dungeon's goods, kept for their 32063, and puts the boss's special drops up for a roll.</summary>
        List<(long, Reply)> TeamRunOver(TeamRun run, int result, JObject boss = null)
        {
            run.over = true;
            int id = (int)run.cfg["id"], secs = (int)Math.Min(short.MaxValue, NowSec - run.start);
            var best = run.damage.OrderByDescending(x => x.Value).FirstOrDefault();
            var pushes = new List<(long, Reply)>();
            foreach (long m in run.members)
            {
                var r = RoleById(m);
                var times = TeamTimesOf(m);
                int done = times.TryGetValue(id, out int t) ? t : 0;
                var rewards = new JArray();
                if (result == TEAM_WIN)
                {
                    times[id] = done + 1;
                    if (done < (int)run.cfg["times"])
                    {
                        var h = Of(r);
                        var goods = (run.cfg["goodsShow"] as JArray ?? new JArray()).Select(g => (long)g).Where(g => ((int?)GoodsRow(g)?["career"] ?? 0) is int c && (c == 0 || c == r.career)).ToList();
                        var got = goods.Select(g => Add(h, BAG, g, 1, 1, 0)).Where(g => g != null).ToArray();
                        foreach (long g in goods)
                            rewards.Add(new JObject { ["id"] = g, ["num"] = 1, ["is_bind"] = 1 });
                        if (got.Length > 0)
                            pushes.Add((m, Changed(BAG, got)));
                    }
                }
                teamRewards[m] = new JObject { ["rest_times"] = Math.Max(0, (int)run.cfg["times"] - (times.TryGetValue(id, out t) ? t : 0)), ["selected"] = 0, ["rewards"] = rewards };
                pushes.Add((m, R(13323, TeamTimes(m))));
                pushes.Add((m, R(32062, new JObject
                {
                    ["result"] = result, ["time"] = secs, ["times"] = times.TryGetValue(id, out t) ? t : 0,
                    ["fastest"] = new JObject { ["score"] = secs, ["name"] = RoleById(run.members.FirstOrDefault())?.name ?? "" },
                    ["most"] = new JObject { ["score"] = best.Value, ["name"] = RoleById(best.Key)?.name ?? "" },
                    ["rank"] = new JArray(run.damage.OrderByDescending(x => x.Value).Select((x, i) => new JObject { ["rank"] = i + 1, ["num"] = x.Value, ["dead"] = 0, ["name"] = RoleById(x.Key)?.name ?? "" })),
                })));
            }
            if (boss == null)
                return pushes;
            var drops = (boss["specDropGoods"] as JArray ?? new JArray()).SelectMany(g => g["rewardInfoDest"] as JArray ?? new JArray()).SelectMany(d => d["lists"] as JArray ?? new JArray())
                .Select(g => new TeamDrop { id = nextTeamDropId++, goodsId = (long)g["itemId"], num = Math.Max(1, (int?)g["num"] ?? 1), bind = (int?)g["goodBindType"] ?? 1, until = NowSec + ROLL_SECONDS, members = run.members.ToList() }).ToList();
            foreach (var d in drops)
            {
                teamDrops[d.id] = d;
                After(ROLL_SECONDS * 1000L, () =>
                {
                    if (teamDrops.ContainsKey(d.id))
                        foreach (var p in SettleTeamDrop(d))
                            if (Online(p.Item1) is Session o)
                                Push(o, p.Item2.code, p.Item2.body);
                });
            }
            return pushes;
        }

        static JObject TeamDropInfo(TeamDrop d) => new JObject { ["id"] = d.id, ["goods_id"] = d.goodsId, ["time"] = d.until };

        /// <summary>A member rolls for a drop (once); when every member has rolled the drop is settled.</summary>
        IEnumerable<Reply> RollTeamDrop(Role me, int id)
        {
            if (!teamDrops.TryGetValue(id, out var d) || !d.members.Contains(me.id) || d.rolls.ContainsKey(me.id))
                return new Reply[0];
            d.rolls[me.id] = teamDice.Next(1, 101);
            var pushes = new List<(long, Reply)>();
            foreach (long m in d.members)
                pushes.Add((m, Tip(TIP_TEXT, me.name + " rolled " + d.rolls[me.id] + " for " + ((string)GoodsRow(d.goodsId)?["goodsName"] ?? d.goodsId.ToString()))));
            if (d.members.All(d.rolls.ContainsKey))
                pushes.AddRange(SettleTeamDrop(d));
            foreach (var p in pushes.Where(p => p.Item1 != me.id))
                if (Online(p.Item1) is Session o)
                    Push(o, p.Item2.code, p.Item2.body);
            return pushes.Where(p => p.Item1 == me.id).Select(p => p.Item2).ToList();
        }

        /// <summary>The highest roll takes the drop into its bag; the drop leaves every member's list (12015 delete). Nobody
        /// rolling leaves it to nobody.</summary>
        List<(long, Reply)> SettleTeamDrop(TeamDrop d)
        {
            teamDrops.Remove(d.id);
            var pushes = new List<(long, Reply)>();
            var winner = d.rolls.OrderByDescending(x => x.Value).Select(x => RoleById(x.Key)).FirstOrDefault();
            var got = winner == null ? null : Add(Of(winner), BAG, d.goodsId, d.num, d.bind, 0);
            if (got != null)
                pushes.Add((winner.id, Changed(BAG, got)));
            foreach (long m in d.members)
            {
                pushes.Add((m, R(12015, new JObject { ["op"] = OP_DEL, ["drops"] = new JArray(TeamDropInfo(d)) })));
                if (got != null)
                    pushes.Add((m, Tip(TIP_TEXT, winner.name + " won " + ((string)GoodsRow(d.goodsId)?["goodsName"] ?? d.goodsId.ToString()))));
            }
            return pushes;
        }
    }
}
