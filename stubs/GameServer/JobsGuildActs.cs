// Stand-in for the game's servers: guild activities — the guild boss stages of GuildDungeonDataTbl kept per
// guild (40058 the stages with the character's entries, 40051 an entry into the open stage's lair, where the boss is
// a monster of the world hit by 14001: 40052 the damage ranking, the kill finishing the stage; 40059 the clear and
// rank rewards, 32021 leaving the lair; each kill counts in the guild boss raid, time activity 4), the guild dungeon's
// entries and resets (32022 with 40058, 32072 a reset) and the manor war: its stage (40045, pushed with the manor
// list 40040) from the stand-in's week or a GM command; in the fight stage the top bidder of a manor (40041) fights its
// master (none at first) in the manor's scene (40046 entering; once the scene has loaded, its entry 12001 brings 40049 the sides, 40048 the statues' HP); the side whose
// statue (a monster of the world) falls loses, the winner holds the manor (40066 the result) and its sky chests come out in waves
// (40065 calls its members there, 12505 the chests, opened as the field's); the holder's members
// take the manor's daily gift (40042) and its master or vice masters summon the manor's guardian once a day (40043). Red envelopes: a member
// sends one for its cost (40078, to every member), the others take its shares (40079); the list comes with the guild's details (40077). Guild skills: a member learns the next level of a GuildSkillDataTbl skill (40076)
// for its cost in contribution or money; the learnt levels go out (40075) with the guild's details (40012). Welcome gifts: a new
// member's arrival is told to the others (40072), who may give it a gift (40070) for coin or diamonds, a few a week (40071).
// The guild contests (time activities 6-8): the guilds ranked by level (20043), by their members' power (20045) and by their members' PK kills (20040).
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
            public readonly Dictionary<long, long> damage = new Dictionary<long, long>();  // role id -> damage done to the boss
            public readonly Dictionary<long, List<byte>> rewarded = new Dictionary<long, List<byte>>();  // role id -> rewards taken (REWARDS_TYPE)
        }

        // Guild id -> its boss stages by GuildDungeonDataTbl id.
        readonly Dictionary<long, Dictionary<int, GuildBoss>> guildBosses = new Dictionary<long, Dictionary<int, GuildBoss>>();

        IEnumerable<Reply> GuildActJob(Session s, int code, JObject req)
        {
            var me = s.role;
            switch (code)
            {
                // The guild contests (the guild activities' tabs): the guild ranking contest (time activity 6, asked after each 20033),
                // the guild power contest (20045); the guild PK contest (20040) goes with its time activity's state (JobsActivities' 20033).
                case 20043: return new[] { R(code, GuildContest(me, GuildRanking(), g => g.level)) };
                case 20045: return new[] { R(code, GuildPowerContest(me)) };
                // Where the monster is (the auto-fight's seeker in a lair or dungeon): the living monster of the character's scene nearest to it.
                case 32074:
                {
                    var p = PlaceOf(me);
                    var mob = WorldOf(p.scene, p.line).mobs.Where(m => m.hp > 0).OrderBy(m => Math.Abs(m.x - p.x) + Math.Abs(m.y - p.y)).FirstOrDefault();
                    return new[] { R(code, new JObject { ["x"] = mob?.x ?? p.x, ["y"] = mob?.y ?? p.y }) };
                }
                // The guilds' ranking (the guild page asks for it once).
                case 40030:
                    return new[] { R(code, new JObject { ["guild_rank_info"] = new JArray(GuildRanking().Select((g, i) => new JObject
                    {
                        ["id"] = g.id, ["rank"] = i + 1, ["level"] = g.level, ["total_build_value"] = g.fund, ["num_cur"] = g.members.Count, ["guild_name"] = g.name,
                    })) }) };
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
                // Entering the open stage's lair (the row's scene, where its boss stands): one of the row's 'times' entries a day;
                // none left, no guild or no open stage is refused (error 1).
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
                    int scene = (int)open["scene"];
                    var at = (SceneRow(scene)?["initPositions"] as JArray)?.FirstOrDefault();
                    long dayEnd = new DateTimeOffset(DateTime.Now.Date.AddDays(1)).ToUnixTimeSeconds();
                    return new[]
                    {
                        MoveTo(s, scene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY),
                        R(40058, BossList(guild, me.id)), R(40052, BossRank(boss)),
                        R(40060, new JObject { ["time"] = (int)(dayEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) }),
                        R(12011, new JObject { ["time"] = dayEnd, ["times"] = new JArray() }),
                        R(12602, new JObject { ["boss"] = new JArray(new JObject { ["type"] = (int)open["boss"], ["num"] = 1 }) }),
                    };
                }
                // Leaving a guild boss lair (sceneType 9) for the town.
                case 32021:
                    if ((int?)SceneRow(PlaceOf(me).scene)?["sceneType"] != LairType)
                        return null;
                    return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
                // A stage's rewards, once its boss is killed: type 1 the clear reward (personalRewards, for the killer or from the row's
                // level), type 2 the reward of the damage rank's band (rankRewards); each once. Anything else is refused (error 1).
                case 40059:
                {
                    var guild = GuildOf(me.id);
                    int cfgId = (int?)req["cfg_id"] ?? 0;
                    byte type = (byte?)req["type"] ?? 0;
                    var row = Table("GuildDungeonDataTbl").FirstOrDefault(r => (int)r["id"] == cfgId);
                    var boss = guild == null || row == null ? null : BossOf(guild, cfgId);
                    if (boss == null || boss.killerId == 0 || boss.rewarded.TryGetValue(me.id, out var taken) && taken.Contains(type))
                        return new[] { R(code, new JObject(), 1) };
                    int rank = RankOf(boss, me.id);
                    JToken items = type == 1 && (boss.killerId == me.id || me.level >= (int)row["finishRewardsNeedLv"]) ? row["personalRewards"]
                        : type == 2 && rank > 0 ? (row["rankRewards"] as JArray)?.FirstOrDefault(b => (int)b["rank"] >= rank)?["guildDungeonRewardItem"] : null;
                    if (items == null || !items.Any())
                        return new[] { R(code, new JObject(), 1) };
                    var h = Of(me);
                    var got = items.Select(i => Add(h, BAG, (int)i["itemId"], (int)i["num"], (int?)i["isBind"] ?? 1, 0)).Where(g => g != null).ToArray();
                    if (!boss.rewarded.ContainsKey(me.id))
                        boss.rewarded[me.id] = new List<byte>();
                    boss.rewarded[me.id].Add(type);
                    return new[] { Changed(BAG, got), R(40058, BossList(guild, me.id)) };
                }
                // Learning a guild skill's next level (GuildSkillDataTbl, the character's career): a guild member whose guild and own level
                // reach the row's guildLv/playerLv pays its first cost (curs[0]: contribution 'donate' or money), and its power grows by the level's attrs (13018);
                // anything else is refused (error 1).
                case 40076:
                {
                    var guild = GuildOf(me.id);
                    short id = (short?)req["id"] ?? 0;
                    var learnt = GuildSkillsOf(me.id);
                    learnt.TryGetValue(id, out short lv);
                    var row = Table("GuildSkillDataTbl").FirstOrDefault(r => (int)r["id"] == id && (int)r["career"] == me.career && (int)r["lv"] == lv + 1);
                    var cost = (row?["curs"] as JArray)?.FirstOrDefault();
                    var h = Of(me);
                    var st = SocialOf(me.id);
                    string cur = (string)cost?["type"];
                    int num = (int?)cost?["num"] ?? 0;
                    if (guild == null || cost == null || guild.level < (int)row["guildLv"] || me.level < (int)row["playerLv"]
                        || (cur == "donate" ? st.donate < num : !Pay(h, cur, num)))
                        return new[] { R(code, new JObject { ["id"] = id, ["lv"] = lv }, 1) };
                    learnt[id] = (short)(lv + 1);
                    if (cur == "donate")
                        st.donate -= num;
                    return new[]
                    {
                        cur == "donate" ? Contribution(me) : Money(me, h),
                        R(code, new JObject { ["id"] = id, ["lv"] = lv + 1 }), PowerPush(me, h),
                    };
                }
                // A welcome gift to a new member (GuildPresentGiftsPanel, DataGuildPresentTbl's first row): way 1 for coinCost coin, way 2 for
                // goldCost diamonds, at most outWeekNum a week, to a member who joined while the giver was in the guild; the giver gets
                // outCoinRew / outGoldRew (+ outGoldRewEx), the newcomer comCoinRew / comGoldRew (+ comGoldRewEx) up to comWeekNum a week.
                // Anything else is refused (40071 error 1).
                case 40070:
                {
                    var row = Table("DataGuildPresentTbl").FirstOrDefault();
                    long to = (long?)req["playerId"] ?? 0;
                    byte way = (byte?)req["way"] ?? 0;
                    var guild = GuildOf(me.id);
                    var mine = PresentOf(me.id);
                    var h = Of(me);
                    if (row == null || guild == null || GuildOf(to) != guild || !mine.due.Contains(to) || mine.given >= (int)row["outWeekNum"] || me.level < (int)row["outGiftLv"]
                        || (way != 1 && way != 2) || !Pay(h, way == 1 ? "coin" : "gold", (int)row[way == 1 ? "coinCost" : "goldCost"]))
                        return new[] { R(40071, PresentStatus(me.id), 1) };
                    mine.due.Remove(to);
                    mine.given++;
                    var got = PresentRewards(h, row, "out", way);
                    var them = PresentOf(to);
                    var other = RoleById(to);
                    if (other != null && them.received < (int)row["comWeekNum"] && other.level >= (int)row["comGiftLv"])
                    {
                        them.received++;
                        var theirs = PresentRewards(Of(other), row, "com", way);
                        var bag = Changed(BAG, theirs);
                        PushTo(to, bag.code, bag.body);
                    }
                    return new[] { Money(me, h), Changed(BAG, got), R(40071, PresentStatus(me.id)) };
                }
                // The guild's details also bring its red envelopes (40077), as GuildActivityPanel opens.
                case 40012:
                    return SocialJob(s, code, req).Concat(new[] { R(40077, EnvelopeList(me)) });
                // Sending a red envelope (GuildRedPaperSendPanel): a guild member pays the GuildRedEnvolopeDataTbl row's cost and gets its
                // reward goods; the envelope (num shares, a day to take them) goes to every member (40078). Anything else is refused (error 1).
                case 40078:
                {
                    var guild = GuildOf(me.id);
                    var cfg = EnvelopeCfg((int?)req["cfg_id"] ?? 0);
                    var h = Of(me);
                    if (guild == null || cfg == null || !Pay(h, (string)cfg["cost"]["type"], (int)cfg["cost"]["num"]))
                        return new[] { R(code, new JObject(), 1) };
                    var e = new Envelope { id = nextEnvelopeId++, cfgId = (int)cfg["id"], senderId = me.id, senderName = me.name, greeting = (string)req["greeting"] ?? "", time = (int)NowSec };
                    e.timeout = e.time + EnvelopeSeconds;
                    EnvelopesOf(guild).Add(e);
                    var got = (cfg["reward"] as JArray ?? new JArray()).Select(i => Add(h, BAG, (int)i["type"], (int)i["num"], (int?)i["isBind"] ?? 1, 0)).Where(g => g != null).ToArray();
                    foreach (long m in guild.members.Where(m => m != me.id))
                        PushTo(m, code, new JObject { ["red_envolope"] = EnvelopeInfo(e, m) });
                    return new[] { Money(me, h), Changed(BAG, got), R(code, new JObject { ["red_envolope"] = EnvelopeInfo(e, me.id) }) };
                }
                // Opening a red envelope of the guild (op 1, as its claim buttons send) takes one share, the row's content, while shares are left,
                // once a member; any other op only looks. Both answer the envelope's state for the character and its takers; an unknown one is refused.
                case 40079:
                {
                    var guild = GuildOf(me.id);
                    int id = (int?)req["id"] ?? 0;
                    var e = guild == null ? null : EnvelopesOf(guild).FirstOrDefault(x => x.id == id);
                    if (e == null)
                        return new[] { R(code, new JObject { ["id"] = id }, 1) };
                    var replies = new List<Reply>();
                    if ((int?)req["op"] == 1 && EnvelopeState(e, me.id) == 0)
                    {
                        var content = EnvelopeCfg(e.cfgId)["content"];
                        var h = Of(me);
                        e.takers.Add((me.id, me.name, (int)NowSec));
                        Earn(h, (string)content["type"], (int)content["num"]);
                        replies.Add(Money(me, h));
                    }
                    replies.Add(R(code, new JObject
                    {
                        ["id"] = e.id, ["state"] = EnvelopeState(e, me.id),
                        ["detail"] = new JArray(e.takers.Select(t => new JObject { ["time"] = t.time, ["badge"] = 0, ["nickname"] = t.name })),
                    }));
                    return replies;
                }
                // Summoning the manor's guardian (GuildAreaNPCPanel): the master or a vice master of its holder, out of the war (sign-up or rest),
                // once a day; the GuildAreaInfoTbl row's boss (a MonDataTbl row of the manor's scene, number 0: only a summons places it) comes
                // into the manor, seen by everyone there (12102), and does not come back once killed. Anything else is refused (result 1).
                case 40043:
                {
                    var guild = GuildOf(me.id);
                    short manor = guild == null ? (short)0 : manorMasters.Where(m => m.Value == guild.id).Select(m => m.Key).FirstOrDefault();
                    var row = Table("GuildAreaInfoTbl").FirstOrDefault(a => (int)a["id"] == manor);
                    var boss = row == null ? null : Table("MonDataTbl").FirstOrDefault(m => (int)m["index"] == (int)row["boss"]);
                    string today = DateTime.Now.ToString("yyyy-MM-dd");
                    int stage = (int)ManorStage(me)["stage"];
                    if (boss == null || Position(guild, me.id) > 2 || stage != ManorSignUp && stage != ManorRest || manorBosses.TryGetValue(guild.id, out var day) && day == today)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    manorBosses[guild.id] = today;
                    int scene = (int)row["sceneId"];
                    var at = (boss["range"]?["poslist"] as JArray)?.FirstOrDefault() ?? boss["range"]?["lt"];
                    int hp = Math.Max(1, (int?)boss["hpPerBar"] ?? 100);
                    var mob = new Mob { id = nextMobId++, row = boss, x = (int?)at?["x"] ?? 0, y = (int?)at?["y"] ?? 0, hp = hp, maxHp = hp };
                    WorldOf(scene, 1).mobs.Add(mob);
                    summoned.Add(mob);
                    var syn = new JObject { ["mon_enter_info"] = new JArray(MobEntry(mob)), ["del_mon_ids"] = new JArray() };
                    foreach (var o in sessions.Where(o => o != s && o.role != null && places.TryGetValue(o.role.id, out var q) && q.inScene && q.scene == scene && q.line == 1).ToList())
                        Push(o, 12102, syn);
                    var mine = PlaceOf(me);
                    return mine.inScene && mine.scene == scene && mine.line == 1 ? new[] { R(code, new JObject { ["result"] = 0 }), R(12102, syn) } : new[] { R(code, new JObject { ["result"] = 0 }) };
                }
                // Going to collect the manor's sky chests (CampWarPanel's "manor" prompt): a member of the manor's holder, while its chests last
                // (boxClean seconds from the capture), goes to the manor (12003; no 40065 back, which would bring the prompt again). Otherwise a tip.
                case 40065:
                {
                    var guild = GuildOf(me.id);
                    short manor = guild == null ? (short)0 : manorMasters.Where(m => m.Value == guild.id).Select(m => m.Key).FirstOrDefault();
                    var row = Table("GuildAreaInfoTbl").FirstOrDefault(a => (int)a["id"] == manor);
                    if (row == null || !manorCaptures.TryGetValue(manor, out long at) || NowSec - at >= (int)row["boxClean"])
                        return new[] { R(61002, new JObject { ["tips_id"] = 1, ["text_list"] = new JArray("No chests are left in your manor") }) };
                    var pos = (SceneRow((int)row["sceneId"])["initPositions"] as JArray)?.FirstOrDefault();
                    return new[] { MoveTo(s, (int)row["sceneId"], (int?)pos?["x"] ?? settings.startX, (int?)pos?["y"] ?? settings.startY) };
                }
                // The manor list also brings the war's stage, which the apply view reads.
                case 40040:
                    return SocialJob(s, code, req).Concat(new[] { R(40045, ManorStage(me)) });
                // Entering the manor war: in the fight stage, a member of a guild fighting for a manor goes to its scene (the sides and
                // the statues' HP follow its scene entry, ManorEnter); a member of a manor's holder otherwise goes to its manor. Both are told the war's stage (the steward's panel reads it). Anything else is refused (result 1).
                case 40046:
                {
                    var guild = GuildOf(me.id);
                    var war = guild == null || (int)ManorStage(me)["stage"] != ManorFight ? null : ManorWars().FirstOrDefault(w => w.attacker == guild.id || w.defender == guild.id);
                    short manor = war?.manor ?? (guild == null ? (short)0 : manorMasters.Where(m => m.Value == guild.id).Select(m => m.Key).FirstOrDefault());
                    var row = Table("GuildAreaInfoTbl").FirstOrDefault(a => (int)a["id"] == manor);
                    if (row == null || SceneRow((int)row["sceneId"]) == null)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    int scene = (int)row["sceneId"];
                    var at = (SceneRow(scene)["initPositions"] as JArray)?.FirstOrDefault();
                    // The sides and HP come once the scene has loaded, with the scene entry the client then sends (ManorEnter).
                    return new[] { R(code, new JObject { ["result"] = 0 }), MoveTo(s, scene, (int?)at?["x"] ?? settings.startX, (int?)at?["y"] ?? settings.startY), R(40045, ManorStage(me)) };
                }
                // The manor's daily gift, out of the war (sign-up or rest stage): for a member of its holder, once a day (the master also gets awardMaster).
                case 40042:
                {
                    var guild = GuildOf(me.id);
                    short manor = guild == null ? (short)0 : manorMasters.Where(m => m.Value == guild.id).Select(m => m.Key).FirstOrDefault();
                    var row = Table("GuildAreaInfoTbl").FirstOrDefault(a => (int)a["id"] == manor);
                    string today = DateTime.Now.ToString("yyyy-MM-dd");
                    int stage = (int)ManorStage(me)["stage"];
                    if (row == null || stage != ManorSignUp && stage != ManorRest || manorGifts.TryGetValue(me.id, out var day) && day == today)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    manorGifts[me.id] = today;
                    var items = (row["awardCommon"] as JArray ?? new JArray()).Concat(Position(guild, me.id) == 1 ? row["awardMaster"] as JArray ?? new JArray() : new JArray());
                    var h = Of(me);
                    var got = items.Select(i => Add(h, BAG, (int)i["itemId"], (int)i["num"], (int?)i["isBind"] ?? 1, 0)).Where(g => g != null).ToArray();
                    return new[] { R(code, new JObject { ["result"] = 0 }), Changed(BAG, got), R(40045, ManorStage(me)) };
                }
            }
            return null;
        }

        // Red envelopes (GuildRedEnvolopeDataTbl): guild id -> its envelopes, oldest first.
        class Envelope
        {
            public int id, cfgId, time, timeout;
            public long senderId;
            public string senderName = "", greeting = "";
            public readonly List<(long id, string name, int time)> takers = new List<(long id, string name, int time)>();
        }
        readonly Dictionary<long, List<Envelope>> envelopes = new Dictionary<long, List<Envelope>>();
        int nextEnvelopeId = 1;
        const int EnvelopeSeconds = 24 * 3600, MaxEnvelopes = 10;   // an envelope's time to take it; the newest the list brings (GuildManager.MAX_GUILD_RED_ENVOLOPE_NUM)

        List<Envelope> EnvelopesOf(Guild g)
        {
            if (!envelopes.TryGetValue(g.id, out var list))
                envelopes[g.id] = list = new List<Envelope>();
            return list;
        }

        static JObject EnvelopeCfg(int id) => Table("GuildRedEnvolopeDataTbl").FirstOrDefault(r => (int)r["id"] == id);

        // An envelope's state for a character (GuildRedEnvolopeInfo.state): 0 to take, 1 taken by it, 2 all shares taken, 3 out of time.
        static byte EnvelopeState(Envelope e, long roleId) =>
            e.takers.Any(t => t.id == roleId) ? (byte)1 : e.takers.Count >= (int)EnvelopeCfg(e.cfgId)["num"] ? (byte)2 : e.timeout <= NowSec ? (byte)3 : (byte)0;

        static JObject EnvelopeInfo(Envelope e, long roleId) => new JObject
        {
            ["id"] = e.id, ["cfg_id"] = e.cfgId, ["sender_id"] = e.senderId, ["time"] = e.time, ["timeout"] = e.timeout, ["state"] = EnvelopeState(e, roleId),
            ["sender_name"] = e.senderName, ["icon"] = "", ["greeting"] = e.greeting,
        };

        // The guild's red envelopes still in time, for a character (the newest MaxEnvelopes).
        JObject EnvelopeList(Role r)
        {
            var live = GuildOf(r.id) == null ? new List<Envelope>() : EnvelopesOf(GuildOf(r.id)).Where(e => e.timeout > NowSec).ToList();
            return new JObject { ["red_envolopes"] = new JArray(live.Skip(Math.Max(0, live.Count - MaxEnvelopes)).Select(e => EnvelopeInfo(e, r.id))) };
        }

        readonly Dictionary<long, string> manorBosses = new Dictionary<long, string>();   // guild id -> the day it last summoned its manor's guardian
        readonly HashSet<Mob> summoned = new HashSet<Mob>();                              // summoned guardians still standing

        // Role id -> the guild dungeon's resets today.
        readonly Dictionary<long, int> guildDungeonResets = new Dictionary<long, int>();

        // The guild dungeon (DungeonTbl type 1004) for the character's level: the row with the highest reqLevel it reaches.
        // Role id -> its learnt guild skills (GuildSkillDataTbl id -> level); 40075 lists them with the guild's details.
        readonly Dictionary<long, Dictionary<short, short>> guildSkills = new Dictionary<long, Dictionary<short, short>>();

        Dictionary<short, short> GuildSkillsOf(long roleId)
        {
            if (!guildSkills.TryGetValue(roleId, out var learnt))
                guildSkills[roleId] = learnt = new Dictionary<short, short>();
            return learnt;
        }

        /// <summary>The attributes of the character's learnt guild skills (the attrs of each skill's learnt level, GuildSkillDataTbl), which its power counts (JobsItems.Power).</summary>
        IEnumerable<JToken> GuildSkillAttrs(Role r) => GuildSkillsOf(r.id).SelectMany(k => Table("GuildSkillDataTbl")
            .Where(row => (int)row["id"] == k.Key && (int)row["career"] == r.career && (int)row["lv"] == k.Value).SelectMany(row => row["attrs"]?["attr"] as JArray ?? new JArray()));

        JObject GuildSkillList(Role r) => new JObject { ["skills"] = new JArray(GuildSkillsOf(r.id).Select(k => new JObject { ["id"] = k.Key, ["lv"] = k.Value })) };

        // Welcome gifts (DataGuildPresentTbl): each member's new members still due a gift and this week's gifts given and received.
        class Present
        {
            public string week = "";
            public int given, received;
            public readonly List<long> due = new List<long>();
        }
        readonly Dictionary<long, Present> presents = new Dictionary<long, Present>();

        Present PresentOf(long roleId)
        {
            string week = System.Globalization.ISOWeek.GetWeekOfYear(DateTime.Now) + "/" + DateTime.Now.Year;
            if (!presents.TryGetValue(roleId, out var p))
                presents[roleId] = p = new Present();
            if (p.week != week)
            {
                p.week = week;
                p.given = p.received = 0;
            }
            return p;
        }

        // GuildPresentStatusResp: out_num the gifts given this week (the client shows outWeekNum - out_num left), com_num those received.
        JObject PresentStatus(long roleId) => new JObject { ["out_num"] = PresentOf(roleId).given, ["com_num"] = PresentOf(roleId).received };

        // A new member joined: every other member is due a welcome gift to it and is told (40071 status, 40072 the newcomer).
        void PresentNewMember(Guild g, long id, string name)
        {
            foreach (long m in g.members.Where(m => m != id))
            {
                PresentOf(m).due.Add(id);
                PushTo(m, 40071, PresentStatus(m));
                PushTo(m, 40072, new JObject { ["playerid"] = id, ["playername"] = name });
            }
        }

        // A gift's rewards for one side ("out" the giver, "com" the newcomer) into the bag: way 1 the coin reward, way 2 the gold one and its extras.
        Goods[] PresentRewards(Holdings h, JObject row, string side, byte way)
        {
            var rewards = new List<JToken> { row[side + (way == 1 ? "CoinRew" : "GoldRew")] };
            if (way == 2)
                rewards.AddRange(row[side + "GoldRewEx"] as JArray ?? new JArray());
            return rewards.Where(r => r != null && r.Type == JTokenType.Object).Select(r => Add(h, BAG, (int)r["gid"], (int)r["number"], (int?)r["bind"] ?? 1, 0)).Where(g => g != null).ToArray();
        }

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
                        ["killer_id"] = boss.killerId, ["rank"] = RankOf(boss, roleId), ["killer"] = boss.killer,
                        ["is_rewarded"] = new JArray(boss.rewarded.TryGetValue(roleId, out var taken) ? taken : new List<byte>()),
                    };
                })),
            };
        }

        const int GuildContestAct = 6, GuildPkAct = 7, GuildPowerAct = 8;   // TimeActivityConfigTbl rows of the guild contests

        // A contest's guilds in order, each with its master, level and the figure the contest counts (power), and the character's guild's place.
        JObject GuildContest(Role me, IEnumerable<Guild> order, Func<Guild, long> figure)
        {
            var gs = order.ToList();
            return new JObject
            {
                ["my_guild_rank"] = gs.FindIndex(g => g.id == SocialOf(me.id).guild) + 1,
                ["rank_guilds"] = new JArray(gs.Select((g, i) => new JObject
                {
                    ["id"] = g.id, ["rank"] = i + 1, ["name"] = RoleById(g.members[0])?.name ?? "", ["guild_name"] = g.name,
                    ["level"] = g.level, ["power"] = (int)Math.Min(int.MaxValue, figure(g)),
                })),
            };
        }

        // The guild power contest counts the members' power.
        long GuildPowerOf(Guild g) => g.members.Select(RoleById).Where(r => r != null).Sum(r => Power(r, Of(r)));
        JObject GuildPowerContest(Role me)
        {
            var o = GuildContest(me, guilds.OrderByDescending(GuildPowerOf).ThenBy(g => g.id), GuildPowerOf);
            o["time_act_info"] = TimeAct(ActsOf(me), GuildPowerAct)["time_act_info"];
            return o;
        }

        // The guild PK contest counts its members' PK kills as honour.
        int GuildPkHonour(Guild g) => g.members.Sum(id => SocialOf(id).pkKills);
        JObject GuildPkInfo(Role me)
        {
            var t = TimeAct(ActsOf(me), GuildPkAct)["time_act_info"];
            var gs = guilds.OrderByDescending(GuildPkHonour).ThenBy(g => g.id).ToList();
            var mine = GuildOf(me.id);
            return new JObject { ["guild_pk_activity_info"] = new JObject
            {
                ["id"] = GuildPkAct, ["status"] = t["status"], ["start_time"] = t["start_time"], ["end_time"] = t["end_time"],
                ["my_rank"] = gs.IndexOf(mine) + 1, ["my_value"] = mine == null ? 0 : GuildPkHonour(mine),
                ["rank"] = new JArray(gs.Select((g, i) => new JObject { ["rank"] = i + 1, ["value"] = GuildPkHonour(g), ["guild_name"] = g.name })),
            } };
        }

        const int LairType = 9;          // SceneTbl sceneType of a guild boss lair
        const int GuildBossRaid = 4;     // the time activity of guild boss kills (GuildBossActView's)

        // The damage ranking of a stage's boss (most damage first), and a character's place in it (0 = no damage done).
        JObject BossRank(GuildBoss boss)
        {
            int n = 0;
            return new JObject { ["rank_players"] = new JArray(boss.damage.OrderByDescending(d => d.Value).Select(d => new JObject
            {
                ["rank"] = ++n, ["player_id"] = d.Key, ["vip"] = 0, ["score"] = d.Value, ["name"] = RoleById(d.Key)?.name ?? "",
            })) };
        }

        static int RankOf(GuildBoss boss, long roleId) =>
            boss.damage.ContainsKey(roleId) ? boss.damage.Count(d => d.Value > boss.damage[roleId]) + 1 : 0;

        /// <summary>The world's combat calls this on each hit of a monster (JobsWorld.HitMob, after its HP is taken): the guild boss
        /// lairs' bosses and the manor wars' statues.</summary>
        IEnumerable<Reply> GuildActHit(Session s, Mob mob, int hurt) =>
            GuildBossHit(s, (int?)mob.row["monid"] ?? 0, hurt, mob.hp <= 0).Concat(ManorHit(s, hurt, mob.hp <= 0, mob)).Concat(GuardianFell(s, mob));

        /// <summary>A summoned manor guardian leaves its world at its death (the world brings back only the monsters still in it).</summary>
        IEnumerable<Reply> GuardianFell(Session s, Mob mob)
        {
            if (mob.hp <= 0 && summoned.Remove(mob))
                WorldOf(PlaceOf(s.role).scene, PlaceOf(s.role).line).mobs.Remove(mob);
            return new Reply[0];
        }

        /// <summary>
        /// A hit on a monster (its MonDataTbl monid, the damage, whether it died). In a guild boss lair, a hit on the open stage's
        /// boss of the character's guild counts in that stage's damage ranking (pushed to the guild's members there, 40052); its
        /// death finishes the stage (the killer is kept) and the stages go to the guild's members online.
        /// </summary>
        IEnumerable<Reply> GuildBossHit(Session s, int monId, int hurt, bool killed)
        {
            var me = s.role;
            int scene = PlaceOf(me).scene;
            var guild = GuildOf(me.id);
            var row = guild == null ? null : Table("GuildDungeonDataTbl").FirstOrDefault(r => (int)r["scene"] == scene && (int)r["boss"] == monId);
            if (row == null || (int?)SceneRow(scene)?["sceneType"] != LairType)
                return new Reply[0];
            var boss = BossOf(guild, (int)row["id"]);
            int open = Table("GuildDungeonDataTbl").OrderBy(r => (int)r["id"]).Select(r => (int)r["id"]).FirstOrDefault(id => BossOf(guild, id).killerId == 0);
            if (open != (int)row["id"])
                return new Reply[0];
            boss.damage[me.id] = (boss.damage.TryGetValue(me.id, out long d) ? d : 0) + hurt;
            var rank = BossRank(boss);
            foreach (var o in guild.members.Where(m => m != me.id).Select(Online).Where(o => o != null && PlaceOf(o.role).scene == scene))
                Push(o, 40052, rank);
            var replies = new List<Reply> { R(40052, rank) };
            if (!killed)
                return replies;
            boss.killerId = me.id;
            boss.killer = me.name;
            foreach (long m in guild.members.Where(m => m != me.id))
                PushTo(m, 40058, BossList(guild, m));
            // The guild boss raid (time activity GuildBossRaid) counts the kill for every member.
            foreach (var r in guild.members.Select(RoleById).Where(r => r != null))
            {
                Deed(r, ActsOf(r), "time" + GuildBossRaid);
                PushTo(r.id, 20033, TimeAct(ActsOf(r), GuildBossRaid));
            }
            replies.Add(R(40058, BossList(guild, me.id)));
            replies.Add(R(12602, new JObject { ["boss"] = new JArray(new JObject { ["type"] = monId, ["num"] = 0 }) }));
            return replies;
        }

        const byte ManorSignUp = 1, ManorFight = 4, ManorRest = 6;
        const int AttackerMark = 53;   // BuffcfgTbl id of the manor war attacker's mark

        class ManorWar
        {
            public short manor;
            public long attacker, defender;                          // guild ids (defender 0: the manor has no holder)
            public bool over;
        }

        byte manorStageSet;                                           // the stage a GM command set (0: the week's clock)
        long manorStageUntil;
        readonly Dictionary<short, long> manorMasters = new Dictionary<short, long>();   // manor -> the guild holding it
        readonly Dictionary<short, ManorWar> manorWars = new Dictionary<short, ManorWar>();
        readonly Dictionary<long, string> manorGifts = new Dictionary<long, string>();   // role id -> the day its manor gift was taken

        // The manor war's week: sign-up Monday to Friday, the fight on Saturday, rest on Sunday (or the stage a GM command set);
        // time = when the next stage begins (unix seconds); can_reward: the character's guild holds a manor whose gift it has not taken today.
        JObject ManorStage(Role r)
        {
            var now = DateTime.Now;
            int day = ((int)now.DayOfWeek + 6) % 7;                    // Monday 0 .. Sunday 6
            byte stage = day < 5 ? ManorSignUp : day == 5 ? ManorFight : ManorRest;
            int next = day < 5 ? 5 : day + 1;
            long until = new DateTimeOffset(now.Date.AddDays(next - day)).ToUnixTimeSeconds();
            var guild = GuildOf(r.id);
            bool gift = guild != null && manorMasters.ContainsValue(guild.id) && !(manorGifts.TryGetValue(r.id, out var d) && d == now.ToString("yyyy-MM-dd"));
            return new JObject
            {
                ["stage"] = manorStageSet != 0 ? manorStageSet : stage, ["time"] = manorStageSet != 0 ? manorStageUntil : until, ["can_reward"] = gift ? 1 : 0,
            };
        }

        /// <summary>!manor &lt;stage&gt; (JobsGm.cs): the manor war goes to that stage for an hour; everyone online is told (40045).
        /// A new sign-up clears the last war's bids; the fight begins the wars of the manors bid for.</summary>
        IEnumerable<Reply> SetManorStage(Session s, byte stage)
        {
            manorStageSet = stage;
            manorStageUntil = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
            if (stage == ManorSignUp)
            {
                manorBids.Clear();
                manorWars.Clear();
            }
            foreach (var o in sessions.Where(o => o != s && o.role != null).ToList())
                Push(o, 40045, ManorStage(o.role));
            return new[] { R(40045, ManorStage(s.role)) };
        }

        // The wars of the fight stage: each manor bid for, its top bidder against its holder.
        IEnumerable<ManorWar> ManorWars()
        {
            foreach (var bid in manorBids.Where(b => b.Value.Count > 0 && !manorWars.ContainsKey(b.Key)).ToList())
                manorWars[bid.Key] = new ManorWar
                {
                    manor = bid.Key, attacker = bid.Value.OrderByDescending(x => x.Value).First().Key,
                    defender = manorMasters.TryGetValue(bid.Key, out long g) ? g : 0,
                };
            return manorWars.Values.Where(w => !w.over);
        }

        // A side's statue in the manor's scene (the area row's attBoss/defBoss: MonDataTbl index).
        Mob Statue(ManorWar war, bool attacker)
        {
            var row = Table("GuildAreaInfoTbl").First(a => (int)a["id"] == war.manor);
            int index = (int)row[attacker ? "attBoss" : "defBoss"];
            return WorldOf((int)row["sceneId"], 1).mobs.FirstOrDefault(m => (int)m.row["index"] == index);
        }

        JObject WarInfo(ManorWar war, Role r)
        {
            Mob att = Statue(war, true), def = Statue(war, false);
            return new JObject
            {
                ["attack_guild"] = war.attacker, ["attack_boss"] = att?.id ?? 0, ["attack_hp_max"] = att?.maxHp ?? 0,
                ["defend_guild"] = war.defender, ["defend_boss"] = def?.id ?? 0, ["defend_hp_max"] = def?.maxHp ?? 0,
                ["prepare_time"] = 0, ["fight_time"] = (int)Math.Max(0, (long)ManorStage(r)["time"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds()),
                ["attack_guild_name"] = guilds.FirstOrDefault(g => g.id == war.attacker)?.name ?? "", ["defend_guild_name"] = guilds.FirstOrDefault(g => g.id == war.defender)?.name ?? "",
            };
        }

        /// <summary>The world's scene entry (12001) calls this: in a manor's scene the sky chests lying out are shown (12505); in the scene of a manor war being fought, a member of its sides is told
        /// the sides and the HP again, and an attacker gets the attacker's mark (BuffcfgTbl 53, dataType 53: AreaFightInfoView reads hasBuffByType(53)) for the war's time left.</summary>
        IEnumerable<Reply> ManorEnter(Session s)
        {
            var me = s.role;
            var guild = GuildOf(me.id);
            var row = Table("GuildAreaInfoTbl").FirstOrDefault(a => (int)a["sceneId"] == PlaceOf(me).scene);
            var war = guild == null || row == null || (int)ManorStage(me)["stage"] != ManorFight ? null
                : ManorWars().FirstOrDefault(w => w.manor == (int)row["id"] && (w.attacker == guild.id || w.defender == guild.id));
            var chests = WorldOf(PlaceOf(me).scene, PlaceOf(me).line).chests;
            var replies = new List<Reply>();
            if (row != null && chests.Count > 0)
                replies.Add(R(12505, ChestsSyn(chests, new long[0])));
            if (war == null)
                return replies;
            long until = (long)ManorStage(me)["time"];
            if (war.attacker == guild.id)
                replies.Add(R(13014, new JObject
                {
                    ["change_cause"] = 1,
                    ["buff_info"] = new JArray(new JObject
                    {
                        ["buffid"] = PlaceOf(me).nextBuffId++, ["buffcid"] = AttackerMark, ["time"] = until,
                        ["key_value"] = new JArray(new JObject { ["key"] = 1, ["value"] = 1 }, new JObject { ["key"] = 2, ["value"] = until * 1000 }),
                    }),
                }));
            replies.Add(R(40049, WarInfo(war, me)));
            replies.Add(R(40048, WarHp(war)));
            return replies;
        }

        JObject WarHp(ManorWar war) => new JObject { ["attack_hp"] = Statue(war, true)?.hp ?? 0, ["defend_hp"] = Statue(war, false)?.hp ?? 0 };

        /// <summary>A hit on a statue of a manor war being fought in the character's scene, by a member of one of its sides: everyone
        /// there is told the sides with the time left (40049) and the HP (40048); when a statue falls the other side wins (40066 to both sides, most damage first), and holds the manor.</summary>
        IEnumerable<Reply> ManorHit(Session s, int hurt, bool killed, Mob mob)
        {
            var me = s.role;
            var guild = GuildOf(me.id);
            var war = guild == null || (int)ManorStage(me)["stage"] != ManorFight ? null
                : ManorWars().FirstOrDefault(w => (w.attacker == guild.id || w.defender == guild.id) && (Statue(w, true) == mob || Statue(w, false) == mob));
            if (war == null)
                return new Reply[0];
            warDamage[me.id] = (warDamage.TryGetValue(me.id, out long d) ? d : 0) + hurt;
            var hp = WarHp(war);
            if (killed)
                hp[mob == Statue(war, true) ? "attack_hp" : "defend_hp"] = 0;
            var info = WarInfo(war, me);
            ToNear(s, 40049, info);
            ToNear(s, 40048, hp);
            var replies = new List<Reply> { R(40049, info), R(40048, hp) };
            if (!killed)
                return replies;
            war.over = true;
            long winner = mob == Statue(war, true) ? war.defender : war.attacker;
            if (winner != 0)
                manorMasters[war.manor] = winner;
            else
                manorMasters.Remove(war.manor);
            foreach (long side in new[] { war.attacker, war.defender }.Where(g => g != 0))
            {
                var members = guilds.FirstOrDefault(g => g.id == side)?.members ?? new List<long>();
                var enemies = guilds.FirstOrDefault(g => g.id == (side == war.attacker ? war.defender : war.attacker))?.members ?? new List<long>();
                int n = 0;
                var result = new JObject
                {
                    ["result"] = side == winner ? 0 : 1,
                    ["ranks"] = new JArray(members.Concat(enemies).Where(warDamage.ContainsKey).Select(id => new JObject
                    {
                        ["rank"] = ++n, ["player_id"] = id, ["damage"] = warDamage[id], ["kill"] = 0, ["assist"] = 0, ["death"] = 0, ["name"] = RoleById(id)?.name ?? "",
                    })),
                };
                foreach (long m in members.Where(m => m != me.id))
                    PushTo(m, 40066, result);
                if (members.Contains(me.id))
                    replies.Add(R(40066, result));
            }
            foreach (long id in guilds.Where(g => g.id == war.attacker || g.id == war.defender).SelectMany(g => g.members))
                warDamage.Remove(id);
            if (winner != 0)
                replies.AddRange(ManorChests(s, war.manor, winner));
            return replies;
        }

        readonly Dictionary<short, long> manorCaptures = new Dictionary<short, long>();   // manor -> when its holder took it (unix seconds; 40040 capture_time)

        /// <summary>A manor's sky chests after its capture (GuildAreaInfoTbl): boxWaveCount waves, boxRefresh seconds apart from the capture, of a
        /// chest of each SceneChestInfoTbl row in the manor's scene, opened as the field's are (12701); those left go at boxClean. The holder's
        /// members online are asked to come (40065, after the war's result).</summary>
        IEnumerable<Reply> ManorChests(Session s, short manor, long holder)
        {
            var row = Table("GuildAreaInfoTbl").First(a => (int)a["id"] == manor);
            var w = WorldOf((int)row["sceneId"], 1);
            long captured = manorCaptures[manor] = NowSec;
            bool Current() => manorCaptures.TryGetValue(manor, out long at) && at == captured;
            for (int k = 0; k < (int)row["boxWaveCount"]; k++)
            {
                int wave = k;
                After(wave * (int)row["boxRefresh"] * 1000L, () =>
                {
                    if (!Current())
                        return;
                    var added = Table("SceneChestInfoTbl").Select((c, i) => new Chest { id = nextChestId++, cid = (int)c["id"], x = 8 + 2 * i, y = 22 + wave }).ToList();
                    w.chests.AddRange(added);
                    ToScene(w, 12505, ChestsSyn(added, new long[0]));
                });
            }
            After((int)row["boxClean"] * 1000L, () =>
            {
                if (!Current())
                    return;
                ToScene(w, 12505, ChestsSyn(new Chest[0], w.chests.Select(c => c.id).ToList()));
                w.chests.Clear();
            });
            var members = guilds.FirstOrDefault(g => g.id == holder)?.members ?? new List<long>();
            foreach (long m in members.Where(m => m != s.role.id))
                PushTo(m, 40065, new JObject());
            return members.Contains(s.role.id) ? new[] { R(40065, new JObject()) } : new Reply[0];
        }

        readonly Dictionary<long, long> warDamage = new Dictionary<long, long>();   // role id -> damage done to a statue in the war
    }
}
