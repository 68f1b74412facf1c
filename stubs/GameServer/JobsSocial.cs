// Stand-in for the game's servers: chat, mail, friends (and the enemies a PK kill makes, the invite codes taken), party (and the team-dungeon lists), guilds
// (members, donations, notice, event log, manor war bids), rankings, inspecting a player and newbie-guide records, each computed from the request and the state kept here for the run (per
// character, keyed by role id).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // A character's social state; everything starts empty (no invented mail, friends or quests).
        class Social
        {
            public readonly List<long> friends = new List<long>();
            public readonly List<long> blocked = new List<long>();
            public readonly List<long> foes = new List<long>();       // the characters that killed this one in PK (its enemies)
            public readonly List<JObject> mail = new List<JObject>();  // MailInfo
            public long team;                                         // 0 = no party
            public long guild;                                        // 0 = no guild
            public int guildJoin;
            public long trackUntil;                                   // unix seconds the paid enemy tracking runs to (16010)
            public int donate;                                        // guild contribution (PlayerProperty donate)
            public readonly Dictionary<byte, byte> donations = new Dictionary<byte, byte>();  // today's donations by GuildDonateTbl id
            public readonly List<JObject> records = new List<JObject>();  // newbie-guide records (PlayerNewRecord)
            public long invitedBy;                                    // the role id whose invite code this character took (0 = none)
            public readonly List<int> inviteClaimed = new List<int>();  // the FriendInviteConfigTbl rewards claimed
            public int pkKills;                                       // the characters this one killed in PK (the guild PK contest's honour)
            public int bossKills;                                     // the bosses (MonDataTbl type 3) this one killed
        }

        class Guild
        {
            public long id;
            public string name;
            public readonly List<long> members = new List<long>();    // members[0] is the master
            public readonly Dictionary<long, byte> positions = new Dictionary<long, byte>();  // vice (2) and group leaders (3); others are 4
            public readonly List<long> applicants = new List<long>();
            public readonly List<JObject> events = new List<JObject>(); // EventInfo, newest last
            public int level = 1, fund;
            public string notice = "";
        }

        class Team
        {
            public long id;
            public int dungeon;                                       // the team dungeon chosen (TeamBossDataTbl id), 0 = none
            public readonly List<long> members = new List<long>();    // members[0] is the leader
        }

        readonly Dictionary<long, Social> social = new Dictionary<long, Social>();
        readonly Dictionary<long, Team> teams = new Dictionary<long, Team>();
        readonly List<Guild> guilds = new List<Guild>();
        readonly List<JObject> worldChat = new List<JObject>();
        readonly Dictionary<(byte channel, long group), List<JObject>> groupChat = new Dictionary<(byte, long), List<JObject>>();  // guild (2) and team (3) lines by guild/party id
        long nextTeamId = 1, nextChatId = 1, nextGuildId = 1, nextMailId = 1;

        const int MaxTeam = 5, ChatHistory = 20, GuildPage = 10, GuildMax = 50;
        // What founding a guild asks of the character (the create page's own checks): level 20, 100 diamonds.
        const int GuildLevel = 20, GuildCost = 100;
        const long Loudspeaker = 341201;                              // the loudspeaker item (the chat page counts it)
        const long TrackingCharm = 340501;                            // the enemy tracking charm (the social page counts it)

        Social SocialOf(long roleId)
        {
            if (!social.TryGetValue(roleId, out var st))
                social[roleId] = st = new Social();
            return st;
        }

        /// <summary>The newbie guides a character has finished (13081: sent at login and after each record).</summary>
        JObject NewbieRecords(Role r) => new JObject { ["list"] = new JArray(SocialOf(r.id).records.Select(x => x.DeepClone())) };

        Role RoleById(long id) => accounts.Values.SelectMany(l => l).FirstOrDefault(r => r.id == id);

        Session Online(long roleId) => sessions.FirstOrDefault(x => x.role != null && x.role.id == roleId);

        IEnumerable<Reply> SocialJob(Session s, int code, JObject req)
        {
            var me = s.role;
            var st = SocialOf(me.id);
            switch (code)
            {
                // Rankings (8 a page): the boards of characters by level (all, and per career), by power (the items' Power), by coin; the part
                // boards by that part's power as its panel weighs it (equipment, skills' combat, mount, wings, god weapons, god armour), by
                // nobility rank, honour (PK kills), lucky draws (all, by diamonds, by coin), boss kills and monster kills, listing the
                // characters that have some; the guilds (201) by GuildRanking.
                case 45001:
                {
                    int type = (int?)req["type"] ?? 0;
                    int page = Math.Max(1, (int?)req["page"] ?? 1);
                    var all = accounts.Values.SelectMany(l => l);
                    Func<Role, long> figure = type == 5 ? r => Power(r, Of(r)) : type == 6 ? r => EquipPower(r, Of(r))
                        : type == 7 ? r => SkillsOf(r).level.Sum(k => (long?)Row("SkillcfgTbl", c => (int)c["id"] == k.Key && (int)c["level"] == k.Value)?["combat"] ?? 0)
                        : type == 8 ? r => Weigh(r, MountAttrs(r, GrowthOf(r))) : type == 9 ? r => Weigh(r, WingAttrs(GrowthOf(r)))
                        : type == 10 ? r => Weigh(r, WeaponAttrs(GrowthOf(r))) : type == 11 ? r => Weigh(r, ArmourAttrs(GrowthOf(r)))
                        : type == 12 ? r => Of(r).coin : type == 13 ? r => GrowthOf(r).dukeLv
                        : type == 14 ? r => SocialOf(r.id).pkKills : type == 101 ? r => Drawn(r) : type == 102 ? r => Drawn(r, "gold") : type == 103 ? r => Drawn(r, "coin")
                        : type == 104 ? r => SocialOf(r.id).bossKills
                        : type == 105 ? r => GrowthOf(r).events.TryGetValue(EVENT_KILL, out int kills) ? kills : 0 : null;
                    IEnumerable<Role> board = type == 1 ? all.OrderByDescending(r => r.level).ThenBy(r => r.id)
                        : type >= 2 && type <= 4 ? all.Where(r => r.career == (type - 1) * 100).OrderByDescending(r => r.level).ThenBy(r => r.id)
                        : type == 5 || type == 12 ? all.OrderByDescending(figure).ThenBy(r => r.id)
                        : figure != null ? all.Where(r => figure(r) > 0).OrderByDescending(figure).ThenBy(r => r.id)
                        : Enumerable.Empty<Role>();
                    var ranked = board.ToList();
                    if (type == 201)
                    {
                        // A guild's row: its name, master, level, members (sex) and tree height in centimetres (career).
                        var gs = GuildRanking().ToList();
                        return new[] { R(code, new JObject
                        {
                            ["type"] = type, ["page"] = page, ["total"] = gs.Count, ["rank"] = gs.FindIndex(g => g.id == st.guild) + 1,
                            ["lists"] = new JArray(gs.Skip((page - 1) * 8).Take(8).Select(g => new JObject
                            {
                                ["id"] = g.id, ["rank"] = gs.IndexOf(g) + 1, ["name"] = RoleById(g.members[0])?.name ?? "", ["guild_name"] = g.name,
                                ["career"] = TreeOf(g).height, ["sex"] = g.members.Count, ["level"] = g.level, ["power"] = g.fund, ["badge"] = 0,
                            })),
                        }) };
                    }
                    return new[] { R(code, new JObject
                    {
                        ["type"] = type, ["page"] = page, ["total"] = ranked.Count, ["rank"] = ranked.FindIndex(r => r.id == me.id) + 1,
                        ["lists"] = new JArray(ranked.Skip((page - 1) * 8).Take(8).Select(r => new JObject
                        {
                            ["id"] = r.id, ["rank"] = ranked.IndexOf(r) + 1, ["name"] = r.name, ["guild_name"] = GuildOf(r.id)?.name ?? "",
                            ["career"] = r.career, ["sex"] = r.sex, ["level"] = r.level, ["power"] = (int)Math.Min(int.MaxValue, (figure ?? (x => Power(x, Of(x))))(r)), ["badge"] = 0,
                        })),
                    }) };
                }
                case 16010: return new[] { R(code, new JObject { ["time"] = st.trackUntil }) };

                // Chat: the sender gets the line back, the others of the channel get it pushed.
                case 61001: return Chat(s, req);
                case 61003:
                {
                    byte type = (byte?)req["type"] ?? 0;
                    long group = type == 2 ? st.guild : type == 3 ? st.team : 0;
                    var lines = type == 1 ? worldChat : groupChat.TryGetValue((type, group), out var said) ? said : new List<JObject>();
                    return new[] { R(code, new JObject { ["type"] = type, ["info_list"] = new JArray(lines.Select(l => l.DeepClone())) }) };
                }

                // Mail: the mailbox of the character, 4 a page on the client.
                // With the page goes the mail function's notice (31001, function 2): the unread count, which shows the HUD mail button.
                case 44000: return new[] { R(code, MailList(st, (byte?)req["type"] ?? 0, (int?)req["page"] ?? 1)),
                    R(31001, new JObject { ["panel_id_list"] = new JArray(new JObject { ["id"] = 2, ["status"] = 1, ["notice"] = st.mail.Count(m => (int)m["state"] != 1), ["effect"] = 0 }) }) };
                case 44001:
                {
                    long id = (long?)req["mail_id"] ?? 0;
                    var mail = st.mail.FirstOrDefault(m => (long)m["id"] == id);
                    if (mail != null)
                        mail["state"] = 1;
                    return new[] { R(code, new JObject { ["result"] = mail == null ? 1 : 0, ["mail_id"] = id }) };
                }
                case 44002:
                {
                    var ids = (req["mail_id"] as JArray)?.Select(t => (long)t).ToList() ?? new List<long>();
                    return ids.Select(id => R(code, new JObject { ["result"] = st.mail.RemoveAll(m => (long)m["id"] == id) > 0 ? 0 : 1, ["mail_id"] = id })).ToList();
                }
                case 44005:
                {
                    var ids = (req["mail_ids"] as JArray)?.Select(t => (long)t).ToList() ?? new List<long>();
                    var replies = new List<Reply>();
                    foreach (long id in ids)
                    {
                        var mail = st.mail.FirstOrDefault(m => (long)m["id"] == id);
                        var h = Of(me);
                        // The attachments go into the bag; a bag without room for them all keeps them in the mail.
                        var items = mail == null ? new List<JObject>() : ((JArray)mail["attachments"]).OfType<JObject>().ToList();
                        bool has = items.Count > 0 && h.goods.Count(g => g.location == BAG) + items.Count <= BAG_CELLS;
                        if (has)
                        {
                            replies.Add(Changed(BAG, items.Select(a => Add(h, BAG, (long)a["gid"], (int)a["num"], (int)a["bind"], 0)).ToArray()));
                            mail["attachments"] = new JArray();
                            mail["state"] = 1;
                        }
                        replies.Insert(0, R(44003, new JObject { ["result"] = has ? 0 : 1, ["mail_id"] = id, ["position"] = 1 }));
                    }
                    return replies;
                }

                // Friends among the characters the server knows.
                case 16000:
                {
                    var name = ((string)req["name"] ?? "").Trim();
                    var found = name.Length == 0 ? new List<Role>() : accounts.Values.SelectMany(l => l)
                        .Where(r => r.id != me.id && r.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                    return new[] { R(code, new JObject { ["friend_info"] = new JArray(found.Select(r => FriendInfo(r, (byte)(st.friends.Contains(r.id) ? 1 : 0)))) }) };
                }
                case 16001:
                {
                    var statuses = new JArray();
                    var added = new JArray();
                    var replies = new List<Reply>();
                    foreach (long id in (req["ids"] as JArray)?.Select(t => (long)t) ?? new long[0])
                    {
                        var r = RoleById(id);
                        // 0 = added, 1 = no such character, 2 = already a friend, 3 = oneself.
                        byte status = r == null ? (byte)1 : st.friends.Contains(id) ? (byte)2 : id == me.id ? (byte)3 : (byte)0;
                        statuses.Add(new JObject { ["status"] = status, ["name"] = r?.name ?? "" });
                        if (status != 0)
                            continue;
                        st.friends.Add(id);
                        added.Add(FriendInfo(r, 1));
                        MailTo(id, "New friend", me.name + " added you as a friend.");
                        // The other character is told (0 = asks to be added back, 1 = already its friend, nothing to show).
                        var other = Online(id);
                        if (other != null)
                            Push(other, 16005, new JObject { ["id"] = me.id, ["status"] = SocialOf(id).friends.Contains(me.id) ? 1 : 0, ["name"] = me.name });
                    }
                    replies.Add(R(code, new JObject { ["friend_add_list"] = statuses }));
                    if (added.Count > 0)
                        replies.Add(R(16006, new JObject { ["friend_info"] = added }));
                    return replies;
                }
                case 16002: return new[] { R(code, new JObject { ["friend_info"] = new JArray(st.friends.Select(RoleById).Where(r => r != null).Select(r => FriendInfo(r, 1))
                    .Concat(st.foes.Select(RoleById).Where(r => r != null).Select(r => FriendInfo(r, 2)))) }) };
                case 16013:
                {
                    // Characters the player is not yet friends with, those online first, at most 10.
                    var others = accounts.Values.SelectMany(l => l).Where(r => r.id != me.id && !st.friends.Contains(r.id))
                        .OrderByDescending(r => Online(r.id) != null).ThenBy(r => r.id).Take(10);
                    return new[] { R(code, new JObject { ["friend_info"] = new JArray(others.Select(r => FriendInfo(r, 0))) }) };
                }
                // Tracking an enemy: free while a paid tracking runs, else it takes a tracking charm, or 10 bound diamonds, or 10 diamonds (the
                // social page's order) and runs for 30 minutes; an enemy online is found on its map and cell.
                case 16011:
                {
                    var foe = st.foes.Contains((long?)req["id"] ?? 0) ? RoleById((long)req["id"]) : null;
                    var h = Of(me);
                    long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    var replies = new List<Reply>();
                    if (st.trackUntil <= now)
                    {
                        var charm = foe == null ? null : Take(h, TrackingCharm, 1);
                        if (charm != null) replies.Add(Changed(BAG, charm));
                        else if (foe != null && (Pay(h, "bind_gold", 10) || Pay(h, "gold", 10))) replies.Add(Money(me, h));
                        else foe = null;
                        if (foe != null) st.trackUntil = now + 30 * 60;
                    }
                    var p = foe == null || Online(foe.id) == null ? null : PlaceOf(foe);
                    replies.Insert(0, R(code, new JObject { ["status"] = p == null ? 1 : 0, ["pos_x"] = p?.x ?? 0, ["pos_y"] = p?.y ?? 0, ["player_name"] = foe?.name ?? "",
                        ["map_name"] = p == null ? "" : (string)SceneRow(p.scene)?["sceneName"] ?? "" }));
                    replies.Add(R(16010, new JObject { ["time"] = st.trackUntil }));
                    return replies;
                }
                // Invite codes (a character's code is its role id): the player's own code and who invited it (16020), taking another's
                // code once below level 50 (16021), the characters that took the player's code (16022), the rewards (16019) and a claim (16023).
                case 16019: return new[] { R(code, InviteRewards(me)) };
                case 16020: return new[] { R(code, InviteInfo(me)) };
                case 16021:
                {
                    long id = (long?)req["invite_id"] ?? 0;
                    var inviter = id == me.id ? null : RoleById(id);
                    if (inviter == null || st.invitedBy != 0 || me.level >= 50)
                        return new[] { R(61002, new JObject { ["chat_id"] = 0, ["tips_id"] = 1, ["text_list"] = new JArray("Invite code " + id + " is not valid") }) };
                    st.invitedBy = id;
                    PushTo(id, 16019, InviteRewards(inviter));
                    return new[] { R(16020, InviteInfo(me)) };
                }
                case 16022: return new[] { R(code, new JObject { ["friend_info"] = new JArray(Invitees(me.id).Select(r => FriendInfo(r, 0))) }) };
                case 16023:
                {
                    int id = (int?)req["reward_id"] ?? 0;
                    var row = Table("FriendInviteConfigTbl").FirstOrDefault(r => (int)r["id"] == id);
                    if (row == null || (int)InviteRewards(me)["reward_list"].First(r => (int)r["id"] == id)["status"] != 0)
                        return new[] { R(16019, InviteRewards(me)) };
                    st.inviteClaimed.Add(id);
                    var h = Of(me);
                    var got = (row["rewardGoods"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (long)g["goodsId"], (int?)g["number"] ?? 1, (int?)g["bind"] ?? 1, 0)).ToArray();
                    return new[] { Changed(BAG, got), R(16019, InviteRewards(me)) };
                }
                case 16004:
                {
                    long id = (long?)req["id"] ?? 0;
                    return new[] { R(code, new JObject { ["id"] = id, ["status"] = st.friends.Remove(id) || st.foes.Remove(id) ? 0 : 1 }) };
                }
                case 61012:
                case 61014:
                {
                    long id = (long?)req["player_id"] ?? 0;
                    if (code == 61012 && id != me.id && RoleById(id) != null && !st.blocked.Contains(id))
                        st.blocked.Add(id);
                    if (code == 61014)
                        st.blocked.Remove(id);
                    return new[] { R(61013, new JObject { ["black_list"] = new JArray(st.blocked.Select(RoleById).Where(r => r != null).Select(r => FriendInfo(r, 0))) }) };
                }

                // Party among the connected characters.
                case 13020: return new[] { R(code, TeamInfo(me.id)) };
                case 13024:
                {
                    if (st.team != 0)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    var team = new Team { id = nextTeamId++, dungeon = (int?)req["dungeon"] ?? 0 };
                    team.members.Add(me.id);
                    teams[team.id] = team;
                    st.team = team.id;
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(13020, TeamInfo(me.id)), R(13021, Members(1, team.members)), R(13018, TeamProp(me.id)) };
                }
                case 13025:
                {
                    long id = (long?)req["player_id"] ?? 0;
                    var other = Online(id);
                    if (st.team == 0 || other == null || id == me.id || SocialOf(id).team != 0)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    Push(other, 13032, new JObject { ["team_id"] = st.team, ["valid_time"] = 60, ["teamer_name"] = me.name });
                    return new[] { R(code, new JObject { ["result"] = 0 }) };
                }
                case 13026:
                {
                    long id = (long?)req["team_id"] ?? 0;
                    if ((int?)req["agree_or_reject"] != 1 || !teams.TryGetValue(id, out var team) || !Join(me.id, team))
                        return new Reply[0];
                    return new[] { R(13020, TeamInfo(me.id)), R(13021, Members(1, team.members)) };
                }
                case 13023:
                {
                    // Random join: the first party with room.
                    var team = st.team != 0 ? null : teams.Values.FirstOrDefault(t => t.members.Count < MaxTeam);
                    if (team == null || !Join(me.id, team))
                        return new[] { R(code, new JObject { ["team_id"] = 0, ["teamer"] = "" }) };
                    return new[] { R(code, new JObject { ["team_id"] = team.id, ["teamer"] = RoleById(team.members[0])?.name ?? "" }), R(13020, TeamInfo(me.id)), R(13021, Members(1, team.members)) };
                }
                case 13027:
                {
                    // Asking to join a party: its leader gets the petition (13033).
                    long id = (long?)req["team_id"] ?? 0;
                    if (st.team == 0 && teams.TryGetValue(id, out var team) && team.members.Count < MaxTeam)
                        PushTo(team.members[0], 13033, new JObject { ["player_id"] = me.id, ["valid_time"] = 60, ["player_name"] = me.name });
                    return new Reply[0];
                }
                case 13028:
                {
                    long id = (long?)req["player_id"] ?? 0;
                    if ((int?)req["agree_or_reject"] != 1 || !teams.TryGetValue(st.team, out var team) || team.members[0] != me.id || Online(id) == null)
                        return new Reply[0];
                    if (Join(id, team))
                    {
                        PushTo(id, 13020, TeamInfo(id));
                        PushTo(id, 13021, Members(1, team.members));
                    }
                    return new Reply[0];
                }
                case 13029:
                case 13030:
                {
                    // The leader hands over the lead (13029) or puts a member out (13030); every member is told.
                    long id = (long?)req["player_id"] ?? 0;
                    if (!teams.TryGetValue(st.team, out var team) || team.members[0] != me.id || id == me.id || !team.members.Contains(id))
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    var target = RoleById(id);
                    var told = team.members.ToList();
                    team.members.Remove(id);
                    JObject body;
                    if (code == 13029)
                    {
                        team.members.Insert(0, id);
                        body = new JObject { ["result"] = 0, ["teamer_id"] = id, ["teamer_name"] = target?.name ?? "" };
                    }
                    else
                    {
                        // The member put out is told as one who quits is (his own removal, 13021 way 4); the others get the kick.
                        SocialOf(id).team = 0;
                        told.Remove(id);
                        PushTo(id, 13021, Members(4, new[] { id }));
                        PushTo(id, 13020, TeamInfo(id));
                        PushTo(id, 13018, TeamProp(id));
                        body = new JObject { ["result"] = 0, ["be_kick_id"] = id, ["be_kick_name"] = target?.name ?? "" };
                    }
                    foreach (long m in told.Where(m => m != me.id))
                    {
                        PushTo(m, code, body);
                        PushTo(m, 13020, TeamInfo(m));
                    }
                    return new[] { R(code, body), R(13020, TeamInfo(me.id)) };
                }
                // The parties looking for members (13400; index 100 = every dungeon, else one team dungeon), a member's place (13035),
                // and the leader's choice of team dungeon (13405, a TeamBossDataTbl id or 0).
                case 13400:
                {
                    int index = (int?)req["index"] ?? 100;
                    var open = teams.Values.Where(t => t.members.Count < MaxTeam && (index == 100 || t.dungeon == index));
                    return new[] { R(code, new JObject { ["index"] = index, ["teams"] = new JArray(open.Select(t =>
                    {
                        var leader = RoleById(t.members[0]);
                        return new JObject
                        {
                            ["team_id"] = t.id, ["member_count"] = t.members.Count, ["dungeon"] = t.dungeon, ["power"] = t.members.Select(RoleById).Sum(m => Power(m, Of(m))), ["level"] = leader?.level ?? 1,
                            ["sex"] = leader?.sex ?? 0, ["career"] = leader?.career ?? 0, ["icon"] = "", ["captain_name"] = leader?.name ?? "",
                        };
                    })) }) };
                }
                case 13035:
                {
                    var r = RoleById((long?)req["player_id"] ?? 0) ?? me;
                    return new[] { R(code, new JObject { ["position_info"] = new JObject { ["x"] = PlaceOf(r).x, ["y"] = PlaceOf(r).y, ["scene_line"] = PlaceOf(r).line + "" } }) };
                }
                case 13405:
                {
                    int dungeon = (int?)req["dungeon"] ?? 0;
                    if (!teams.TryGetValue(st.team, out var team) || team.members[0] != me.id || (dungeon != 0 && !Table("TeamBossDataTbl").Any(b => (int)b["id"] == dungeon)))
                        return new Reply[0];
                    team.dungeon = dungeon;
                    foreach (long m in team.members)
                        PushTo(m, 13020, TeamInfo(m));
                    return new Reply[0];
                }
                case 13402:
                {
                    // Players nearby to invite: the connected characters not in a party.
                    var near = sessions.Where(x => x.role != null && x != s && SocialOf(x.role.id).team == 0).Select(x => x.role);
                    return new[] { R(code, new JObject { ["players"] = new JArray(near.Select(r => new JObject { ["id"] = r.id, ["career"] = r.career, ["lv"] = r.level, ["name"] = r.name })) }) };
                }
                case 13031:
                {
                    if (st.team == 0 || !teams.TryGetValue(st.team, out var team))
                        return new Reply[0];
                    bool wasLeader = team.members[0] == me.id;
                    team.members.Remove(me.id);
                    st.team = 0;
                    if (team.members.Count == 0)
                        teams.Remove(team.id);
                    foreach (long m in team.members)
                    {
                        PushTo(m, 13021, Members(4, new[] { me.id }));
                        if (wasLeader)
                            PushTo(m, 13020, TeamInfo(m));
                    }
                    if (wasLeader && team.members.Count > 0)
                        foreach (long m in team.members)
                            PushTo(m, 13021, Members(3, team.members.Take(1)));
                    return new[] { R(13021, Members(4, new[] { me.id })), R(13020, TeamInfo(me.id)), R(13018, TeamProp(me.id)) };
                }

                // Another character's information (inspect, party, friends).
                case 13004:
                {
                    long id = (long?)req["id"] ?? 0;
                    var r = RoleById(id);
                    if (r == null)
                        return new[] { R(code, new JObject { ["other_id"] = id }, 1) };
                    var info = PlayerInfo(r);
                    var g = GuildOf(r.id);
                    info["power"] = Power(r, Of(r));
                    info["guild_id"] = g?.id ?? 0;
                    info["guild_name"] = g?.name ?? "";
                    info["guild_pos"] = g == null ? 0 : g.members[0] == r.id ? 1 : 4;
                    return new[] { R(code, new JObject { ["other_id"] = id, ["player_info"] = info }) };
                }
                // Another character's worn equipment (inspect).
                case 15511:
                {
                    var r = RoleById((long?)req["id"] ?? 0);
                    if (r == null)
                        return new[] { R(code, new JObject { ["id"] = (long?)req["id"] ?? 0 }, 1) };
                    return new[] { R(code, new JObject { ["id"] = r.id, ["goods_list"] = new JArray(Of(r).goods.Where(x => x.location == EQUIPMENT).Select(Info)) }) };
                }

                // Newbie-guide records: each guide the character finished, answered with the whole list.
                case 13080:
                {
                    var name = (string)req["indexString"] ?? "";
                    if (name.Length > 0 && !st.records.Any(x => (string)x["indexString"] == name))
                        st.records.Add(new JObject { ["flag"] = (byte?)req["flag"] ?? 1, ["indexString"] = name });
                    return new[] { R(13081, NewbieRecords(me)) };
                }

                // Guilds: the list (10 a page), the player's applications (none are kept), founding and leaving.
                case 40000:
                {
                    int page = Math.Max(1, (int?)req["page"] ?? 1);
                    return new[] { R(code, new JObject
                    {
                        ["page"] = page, ["total_page"] = Math.Max(1, (guilds.Count + GuildPage - 1) / GuildPage),
                        ["list"] = new JArray(guilds.Skip((page - 1) * GuildPage).Take(GuildPage).Select(g => new JObject
                        {
                            ["id"] = g.id, ["level"] = g.level, ["num_cur"] = g.members.Count, ["num_max"] = GuildLimit(g), ["manor_id"] = 0, ["combat"] = 0,
                            ["master_id"] = g.members[0], ["name"] = g.name, ["master_name"] = RoleById(g.members[0])?.name ?? "", ["manor_name"] = "",
                        })),
                    }) };
                }
                case 40016: return new[] { R(code, new JObject { ["gids"] = new JArray(guilds.Where(g => g.applicants.Contains(me.id)).Select(g => new JObject { ["id"] = g.id })) }) };
                case 40009:
                {
                    // Applying to a guild: its master and vice masters online get the applicant list (40015).
                    long gid = (long?)req["gid"] ?? 0;
                    var guild = guilds.FirstOrDefault(g => g.id == gid);
                    if (guild == null || st.guild != 0 || guild.applicants.Contains(me.id))
                        return new[] { R(code, new JObject { ["gid"] = gid, ["result"] = 1 }) };
                    guild.applicants.Add(me.id);
                    foreach (long m in guild.members.Where(m => Position(guild, m) <= 2))
                        PushTo(m, 40015, Applicants(guild));
                    return new[] { R(code, new JObject { ["gid"] = gid, ["result"] = 0 }) };
                }
                case 40015:
                {
                    var guild = GuildOf(me.id);
                    return new[] { R(code, guild != null && Position(guild, me.id) <= 2 ? Applicants(guild) : new JObject { ["type"] = 1, ["lists"] = new JArray() }) };
                }
                case 40007: return ManageMembers(s, (byte?)req["type"] ?? 0, (req["pids"] as JArray)?.Select(t => (long)t).ToList() ?? new List<long>());
                case 40014:
                {
                    // Inviting characters into the guild: each online one without a guild is asked (40014 PetitionPlayerResp).
                    var guild = GuildOf(me.id);
                    foreach (long id in (req["pids"] as JArray)?.Select(t => (long)t) ?? new long[0])
                        if (guild != null && SocialOf(id).guild == 0)
                            PushTo(id, 40014, new JObject { ["guild_id"] = guild.id, ["player_id"] = me.id, ["nick_name"] = me.name, ["guild_name"] = guild.name });
                    return new Reply[0];
                }
                case 40010:
                {
                    // The answer to a guild invitation (type 1 = accept).
                    long gid = (long?)req["guild_id"] ?? 0;
                    var guild = guilds.FirstOrDefault(g => g.id == gid);
                    byte type = (byte?)req["type"] ?? 0;
                    bool ok = type == 1 && guild != null && st.guild == 0 && guild.members.Count < GuildLimit(guild);
                    var replies = new List<Reply> { R(code, new JObject { ["type"] = type, ["result"] = ok ? 0 : 1 }) };
                    if (ok)
                        replies.AddRange(JoinGuild(guild, me.id, me.name));
                    return replies;
                }
                case 40005:
                {
                    // Donating: the cost, the member's contribution and the guild's fund come from GuildDonateTbl; the level's donateCount limits a day.
                    byte type = (byte?)req["type"] ?? 0;
                    var guild = GuildOf(me.id);
                    var cfg = Table("GuildDonateTbl").FirstOrDefault(d => (int)d["id"] == type);
                    var up = Table("GuildUpgradeInfoTbl").FirstOrDefault(u => guild != null && (int)u["level"] == guild.level);
                    var h = Of(me);
                    var cost = cfg?["donateCurrency"]?.FirstOrDefault();
                    int done = st.donations.Values.Sum(c => c);
                    bool ok = guild != null && cost != null && up != null && done < (int)up["donateCount"] && Pay(h, (string)cost["currency"], (int)cost["value"]);
                    if (!ok)
                        return new[] { R(code, new JObject { ["type"] = type, ["amount"] = 0, ["result"] = 1, ["donate"] = st.donate, ["count"] = done }) };
                    int gain = cfg["personRewardCurrency"]?.Where(c => (string)c["currency"] == "donate").Sum(c => (int)c["value"]) ?? 0;
                    st.donate += gain;
                    guild.fund += cfg["guildRewardCurrency"]?.Sum(c => (int)c["value"]) ?? 0;
                    st.donations[type] = (byte)((st.donations.TryGetValue(type, out var n) ? n : 0) + 1);
                    GuildEvent(guild, 5, me.name, type + "");
                    return new[]
                    {
                        R(code, new JObject { ["type"] = type, ["amount"] = (int)cost["value"], ["result"] = 0, ["donate"] = st.donate, ["count"] = done + 1 }),
                        Money(me, h), Contribution(me),
                        R(40012, new JObject { ["info"] = GuildDetail(st) }), R(40013, new JObject { ["info"] = GuildMember(me.id, false) }),
                    };
                }
                case 40006:
                {
                    // Guild level-up (type 1): the next level's fund cost from GuildUpgradeInfoTbl, by the master or a vice master.
                    var guild = GuildOf(me.id);
                    var next = Table("GuildUpgradeInfoTbl").FirstOrDefault(u => guild != null && (int)u["level"] == guild.level + 1);
                    int cost = next?["upvlCost"]?.Where(c => (string)c["key"] == "fund").Sum(c => (int)c["value"]) ?? 0;
                    bool ok = (byte?)req["type"] == 1 && next != null && Position(guild, me.id) <= 2 && guild.fund >= cost;
                    if (!ok)
                        return new[] { R(code, new JObject { ["type"] = (byte?)req["type"] ?? 0, ["result"] = 1 }) };
                    guild.fund -= cost;
                    guild.level++;
                    GuildEvent(guild, 4, guild.level + "");
                    foreach (long m in guild.members.Where(m => m != me.id))
                        PushTo(m, 40012, new JObject { ["info"] = GuildDetail(SocialOf(m)) });
                    return new[] { R(code, new JObject { ["type"] = 1, ["result"] = 0 }), R(40012, new JObject { ["info"] = GuildDetail(st) }) };
                }
                case 40017:
                {
                    var guild = GuildOf(me.id);
                    var notice = ((string)req["notice"] ?? "").Trim();
                    if (guild == null || Position(guild, me.id) > 2 || notice.Length > 100)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    guild.notice = notice;
                    foreach (long m in guild.members.Where(m => m != me.id))
                        PushTo(m, 40012, new JObject { ["info"] = GuildDetail(SocialOf(m)) });
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(40012, new JObject { ["info"] = GuildDetail(st) }) };
                }
                // Manor war: the manors of GuildAreaInfoTbl with their masters and bidders (40040), and a bid (40041) in the sign-up
                // stage by a guild's master or vice master, paid from the guild fund, for a manor its level allows.
                case 40040: return new[] { R(code, ManorInfo(GuildOf(me.id))) };
                case 40041:
                {
                    var guild = GuildOf(me.id);
                    short manor = (short?)req["manor_id"] ?? 0;
                    int price = (int?)req["price"] ?? 0;
                    var row = Table("GuildAreaInfoTbl").FirstOrDefault(a => (int)a["id"] == manor);
                    bool ok = row != null && guild != null && Position(guild, me.id) <= 2 && guild.level >= (int)row["reqGuildLv"] && (int)ManorStage(me)["stage"] == ManorSignUp
                        && price > 0 && price <= guild.fund && !manorBids.Values.Any(b => b.ContainsKey(guild.id));
                    if (!ok)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    guild.fund -= price;
                    if (!manorBids.TryGetValue(manor, out var bids))
                        manorBids[manor] = bids = new Dictionary<long, int>();
                    bids[guild.id] = price;
                    GuildEvent(guild, 7, manor + "", price + "");
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(40012, new JObject { ["info"] = GuildDetail(st) }) };
                }
                case 40011:
                {
                    var guild = GuildOf(me.id);
                    return new[] { R(code, new JObject { ["type"] = 1, ["list"] = new JArray((guild?.events ?? new List<JObject>()).Select(e => e.DeepClone())) }) };
                }
                case 40003:
                {
                    // 0 founded, 2 level too low, 4 too few diamonds, 5 already in a guild, 6 bad name, 7 name taken.
                    var name = ((string)req["name"] ?? "").Trim();
                    var h = Of(me);
                    byte result = st.guild != 0 ? (byte)5 : me.level < GuildLevel ? (byte)2 : h.gold < GuildCost ? (byte)4
                        : name.Length < 2 || name.Length > 8 ? (byte)6 : guilds.Any(g => g.name == name) ? (byte)7 : (byte)0;
                    if (result == 0)
                    {
                        Pay(h, "gold", GuildCost);
                        var guild = new Guild { id = nextGuildId++, name = name };
                        guild.members.Add(me.id);
                        guilds.Add(guild);
                        st.guild = guild.id;
                        st.guildJoin = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        GuildEvent(guild, 1, me.name, name);
                        return new[] { R(code, new JObject { ["result"] = result }), Money(me, h) }.Concat(GuildProps(me, guild));
                    }
                    // A taken name is told through the tip push (TipsDataTbl 2108); the create page checks the others itself.
                    return result == 7 ? new[] { R(code, new JObject { ["result"] = result }), Tip(2108, name) } : new[] { R(code, new JObject { ["result"] = result }) };
                }
                case 40012: return new[] { R(code, new JObject { ["info"] = GuildDetail(st) }), R(40075, GuildSkillList(me)), R(40071, PresentStatus(me.id)) };
                case 40013: return new[] { R(code, new JObject { ["info"] = GuildMember(me.id, false) }) };
                case 40001:
                {
                    var guild = guilds.FirstOrDefault(g => g.id == st.guild);
                    return new[] { R(code, new JObject { ["type"] = 1, ["list"] = new JArray((guild?.members ?? new List<long>()).Select(m => GuildMember(m, true))) }) };
                }
                case 40004:
                {
                    var guild = guilds.FirstOrDefault(g => g.id == st.guild);
                    if (guild == null)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    guild.members.Remove(me.id);
                    guild.positions.Remove(me.id);
                    if (guild.members.Count == 0)
                        guilds.Remove(guild);
                    st.guild = 0;
                    GuildEvent(guild, 3, me.name);
                    foreach (long m in guild.members)
                        PushTo(m, 40001, new JObject { ["type"] = 1, ["list"] = new JArray(guild.members.Select(x => GuildMember(x, true))) });
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(40012, new JObject { ["info"] = GuildDetail(st) }) }.Concat(GuildProps(me, null));
                }

                default: return null;
            }
        }

        // Puts a character without a party into one with room; the members already in it get the new member (13021 add).
        bool Join(long roleId, Team team)
        {
            var st = SocialOf(roleId);
            if (st.team != 0 || team.members.Count >= MaxTeam)
                return false;
            foreach (long m in team.members)
                PushTo(m, 13021, Members(2, new[] { roleId }));
            team.members.Add(roleId);
            st.team = team.id;
            PushTo(roleId, 13018, TeamProp(roleId));
            return true;
        }

        /// <summary>A member's HP (13112) and place (13113) as they change, to everyone in his party.</summary>
        void TeamHp(Role r) => ToTeam(r, 13112, new JObject { ["id"] = r.id, ["hp"] = PlaceOf(r).hp });
        void TeamPos(Role r) => ToTeam(r, 13113, new JObject { ["id"] = r.id, ["x"] = PlaceOf(r).x, ["y"] = PlaceOf(r).y });

        void ToTeam(Role r, int code, JObject body)
        {
            long team = SocialOf(r.id).team;
            if (team != 0)
                foreach (long m in teams[team].members)
                    PushTo(m, code, body);
        }

        void PushTo(long roleId, int code, JObject body)
        {
            var to = Online(roleId);
            if (to != null)
                Push(to, code, body);
        }

        // The guilds by rank: level, then fund, then founding.
        IEnumerable<Guild> GuildRanking() => guilds.OrderByDescending(g => g.level).ThenByDescending(g => g.fund).ThenBy(g => g.id);

        Guild GuildOf(long roleId) => guilds.FirstOrDefault(g => g.id == SocialOf(roleId).guild);

        // The manor war bids by manor id: guild id -> price.
        readonly Dictionary<short, Dictionary<long, int>> manorBids = new Dictionary<short, Dictionary<long, int>>();

        JObject ManorInfo(Guild mine)
        {
            var applied = manorBids.FirstOrDefault(b => mine != null && b.Value.ContainsKey(mine.id));
            JObject Name(long id) => new JObject { ["guildid"] = id, ["guildname"] = guilds.FirstOrDefault(g => g.id == id)?.name ?? "" };
            return new JObject
            {
                ["manor_id"] = applied.Value == null ? manorMasters.Where(x => mine != null && x.Value == mine.id).Select(x => x.Key).FirstOrDefault() : applied.Key,
                ["apply_time"] = 0, ["price"] = applied.Value == null ? 0 : applied.Value[mine.id],
                ["manor_info"] = new JArray(Table("GuildAreaInfoTbl").Select(a =>
                {
                    short id = (short)(int)a["id"];
                    var bids = manorBids.TryGetValue(id, out var b) ? b : new Dictionary<long, int>();
                    long top = bids.OrderByDescending(x => x.Value).Select(x => x.Key).FirstOrDefault();
                    return new JObject
                    {
                        ["manor_id"] = id, ["capture_time"] = manorCaptures.TryGetValue(id, out long at) ? at : 0, ["lv"] = 0, ["master"] = Name(manorMasters.TryGetValue(id, out long m) ? m : 0), ["attacker"] = Name(top),
                        ["defender"] = Name(manorMasters.TryGetValue(id, out m) ? m : 0),
                        ["apply_list"] = new JArray(bids.Keys.Select(Name)),
                    };
                })),
            };
        }

        static byte Position(Guild g, long id) => g == null || !g.members.Contains(id) ? byte.MaxValue : g.members[0] == id ? (byte)1 : g.positions.TryGetValue(id, out var p) ? p : (byte)4;

        static int GuildLimit(Guild g) => (int?)Table("GuildUpgradeInfoTbl").FirstOrDefault(u => (int)u["level"] == g.level)?["numLimit"] ?? GuildMax;

        // A guild event (EventInfo; GuildLogConfigTbl types: 1 founded, 2 joined, 3 left, 4 levelled up, 5 donated (name, GuildDonateTbl id, as
        // GuildLogView reads it), 6 appointed, 7 manor bid).
        static void GuildEvent(Guild g, byte type, params string[] data)
        {
            g.events.Add(new JObject { ["time"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["type"] = type, ["data"] = new JArray(data) });
            if (g.events.Count > 50)
                g.events.RemoveAt(0);
        }

        JObject Applicants(Guild g) => new JObject
        {
            ["type"] = 1,
            ["lists"] = new JArray(g.applicants.Select(RoleById).Where(r => r != null).Select(r => new JObject
            {
                ["id"] = r.id, ["level"] = r.level, ["time"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["career"] = r.career, ["sex"] = r.sex,
                ["card"] = 0, ["vip"] = 0, ["badge"] = 0, ["power"] = Power(r, Of(r)), ["name"] = r.name,
            })),
        };

        // The character's guild id (13018, index 45) and guild name (13017, index 62).
        IEnumerable<Reply> GuildProps(Role r, Guild g) => new[]
        {
            R(13018, new JObject { ["obj_id"] = r.id, ["change_list"] = new JArray(new JObject { ["index"] = 45, ["data"] = g?.id ?? 0 }) }),
            R(13017, new JObject { ["obj_id"] = r.id, ["change_list"] = new JArray(new JObject { ["index"] = 62, ["data"] = g?.name ?? "" }) }),
        };

        // Puts a character into a guild: it leaves every application, gets its guild pushed and a welcome mail, the members get the new list.
        IEnumerable<Reply> JoinGuild(Guild g, long id, string name)
        {
            var st = SocialOf(id);
            st.guild = g.id;
            st.guildJoin = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            foreach (var other in guilds)
                other.applicants.Remove(id);
            g.members.Add(id);
            GuildEvent(g, 2, name);
            PresentNewMember(g, id, name);
            MailTo(id, "Guild", "Welcome to the guild " + g.name + ".");
            foreach (long m in g.members.Where(m => m != id))
                PushTo(m, 40001, new JObject { ["type"] = 1, ["list"] = new JArray(g.members.Select(x => GuildMember(x, true))) });
            return GuildProps(RoleById(id), g).Concat(new[] { R(40012, new JObject { ["info"] = GuildDetail(st) }), R(40013, new JObject { ["info"] = GuildMember(id, false) }) });
        }

        // Member management (40007): 1 put out, 2 accept applicants, 3 refuse them, 4 vice master, 5 group leader, 6 ordinary member, 7 hand over the guild.
        IEnumerable<Reply> ManageMembers(Session s, byte type, List<long> pids)
        {
            var me = s.role;
            var g = GuildOf(me.id);
            byte mine = Position(g, me.id);
            var done = new List<long>();
            if (g != null && mine <= 2)
                foreach (long id in pids)
                {
                    var r = RoleById(id);
                    if (r == null)
                        continue;
                    if (type == 2 || type == 3)
                    {
                        if (!g.applicants.Remove(id))
                            continue;
                        if (type == 2)
                        {
                            if (SocialOf(id).guild != 0 || g.members.Count >= GuildLimit(g))
                                continue;
                            var joined = JoinGuild(g, id, r.name).ToList();
                            var to = Online(id);
                            if (to != null)
                                foreach (var j in joined)
                                    Push(to, j.code, j.body);
                        }
                        done.Add(id);
                    }
                    else if (g.members.Contains(id) && id != me.id && Position(g, id) > mine)
                    {
                        if (type == 1)
                        {
                            g.members.Remove(id);
                            g.positions.Remove(id);
                            SocialOf(id).guild = 0;
                            GuildEvent(g, 3, r.name);
                            var to = Online(id);
                            if (to != null)
                                foreach (var j in GuildProps(r, null).Concat(new[] { R(40012, new JObject { ["info"] = GuildDetail(SocialOf(id)) }) }))
                                    Push(to, j.code, j.body);
                        }
                        else if (type >= 4 && type <= 6)
                        {
                            if (type == 6) g.positions.Remove(id);
                            else g.positions[id] = (byte)(type - 2);
                            GuildEvent(g, 6, r.name, (type - 2) + "");
                        }
                        else if (type == 7 && mine == 1)
                        {
                            g.members.Remove(id);
                            g.members.Insert(0, id);
                            g.positions.Remove(id);
                            GuildEvent(g, 6, r.name, "1");
                        }
                        else
                            continue;
                        done.Add(id);
                    }
                }
            var replies = new List<Reply> { R(40007, new JObject { ["type"] = type, ["result"] = done.Count > 0 ? 0 : 1, ["pids"] = new JArray(done) }) };
            if (g != null)
            {
                var list = new JObject { ["type"] = 1, ["list"] = new JArray(g.members.Select(x => GuildMember(x, true))) };
                foreach (long m in g.members.Where(m => m != me.id))
                    PushTo(m, 40001, list);
                replies.Add(R(40001, list));
                replies.Add(R(40015, Applicants(g)));
            }
            return replies;
        }

        JObject GuildDetail(Social st)
        {
            var g = guilds.FirstOrDefault(x => x.id == st.guild);
            return new JObject
            {
                ["id"] = g?.id ?? 0, ["level"] = g?.level ?? 0, ["num_cur"] = g?.members.Count ?? 0, ["num_max"] = g == null ? 0 : GuildLimit(g),
                ["manor_id"] = 0, ["combat"] = 0, ["cur_build_value"] = g?.fund ?? 0, ["cur_fund_value"] = g?.fund ?? 0, ["master_id"] = g?.members[0] ?? 0,
                ["is_open_check"] = 0, ["notice_change_time"] = 0, ["guild_rank"] = g == null ? 0 : GuildRanking().ToList().IndexOf(g) + 1,
                ["master_name"] = g == null ? "" : RoleById(g.members[0])?.name ?? "", ["name"] = g?.name ?? "", ["manor_name"] = "", ["notice"] = g?.notice ?? "",
            };
        }

        // A guild member (MemberInfo for the list, MemberDetailInfo for the player's own record); position 1 = master, 2 vice, 3 group leader, 4 member (GUILDPOSITION).
        JObject GuildMember(long id, bool list)
        {
            var r = RoleById(id);
            var st = SocialOf(id);
            var g = guilds.FirstOrDefault(x => x.id == st.guild);
            var m = new JObject
            {
                ["id"] = g == null ? 0 : id, ["level"] = r?.level ?? 0, ["sex"] = r?.sex ?? 0, ["career"] = r?.career ?? 0, ["donate"] = st.donate, ["contribute"] = st.donate,
                ["status"] = Online(id) != null ? 1 : 0, ["position"] = g == null ? 0 : Position(g, id), ["join_time"] = st.guildJoin, ["name"] = r?.name ?? "",
            };
            if (list)
            {
                m["today_donate"] = 0; m["combat"] = 0; m["offine_time"] = 0; m["card"] = 0; m["vip"] = 0; m["badge"] = 0;
            }
            else
            {
                m["quit_time"] = 0; m["donate_count"] = new JArray(st.donations.Select(d => new JObject { ["index"] = d.Key, ["count"] = d.Value }));
            }
            return m;
        }


        IEnumerable<Reply> Chat(Session s, JObject req)
        {
            var me = s.role;
            byte channel = (byte?)req["channel"] ?? 0;
            long param = (long?)req["chat_param"] ?? 0;
            var content = (string)req["content"] ?? "";
            List<Session> to;
            Role target = null;
            long group = 0;
            switch (channel)
            {
                case 1:                                               // world
                case 5:                                               // scene (one scene here)
                    to = sessions.Where(x => x.role != null && x != s).ToList();
                    break;
                case 2:                                               // guild
                    var guild = GuildOf(me.id);
                    if (guild == null)
                        return new[] { R(61001, null, 1) };
                    group = guild.id;
                    to = guild.members.Where(m => m != me.id).Select(Online).Where(x => x != null).ToList();
                    break;
                case 3:                                               // team
                    long team = SocialOf(me.id).team;
                    if (team == 0)
                        return new[] { R(61001, null, 1) };
                    group = team;
                    to = teams[team].members.Where(m => m != me.id).Select(Online).Where(x => x != null).ToList();
                    break;
                case 4:                                               // private: chat_param is the other character
                    target = RoleById(param);
                    var other = target == null ? null : Online(target.id);
                    if (other == null)
                        return new[] { R(61001, null, 1) };
                    to = new List<Session> { other };
                    break;
                default:                                              // system lines are the server's
                    return new[] { R(61001, null, 1) };
            }
            // A loudspeaker line uses up one loudspeaker from the bag.
            Reply? used = null;
            if (((byte?)req["is_horn"] ?? 0) == 1)
            {
                var h = Of(me);
                var horn = h.goods.FirstOrDefault(g => g.goodsId == Loudspeaker && g.location == BAG && g.total > 0);
                if (horn == null)
                    return new[] { R(61001, null, 1) };
                if (--horn.total == 0)
                    h.goods.Remove(horn);
                used = Changed(BAG, horn);
            }
            var info = new JObject
            {
                ["id"] = nextChatId++, ["channel"] = channel, ["is_horn"] = (byte?)req["is_horn"] ?? 0,
                ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["sound_length"] = (byte?)req["sound_length"] ?? 0,
                ["chat_param"] = param, ["talk_player_id"] = me.id, ["content_type"] = (byte?)req["content_type"] ?? 0,
                ["talk_player_sex"] = me.sex, ["to_player_id"] = target?.id ?? 0, ["to_player_name"] = target?.name ?? "",
                ["sound_url"] = (string)req["sound_url"] ?? "", ["talk_player_name"] = me.name, ["content"] = content,
                ["item_infos"] = new JArray((req["item_infos"] as JArray ?? new JArray()).Select(t => Of(me).goods.FirstOrDefault(g => g.id == (long)t)).Where(g => g != null).Select(g => new JObject
                {
                    ["item_id"] = g.id, ["item_type_id"] = g.goodsId, ["item_streng"] = g.strengthen, ["item_stone_lv"] = 0, ["item_luck"] = 0, ["is_bind"] = g.bind,
                })),
                ["player_list"] = new JArray(), ["scene_list"] = new JArray(),
                ["icon_url"] = "", ["to_icon_url"] = "",
            };
            if (channel == 1 || group != 0)
            {
                if (!groupChat.TryGetValue((channel, group), out var lines))
                    lines = groupChat[(channel, group)] = group == 0 ? worldChat : new List<JObject>();
                lines.Add(info);
                if (lines.Count > ChatHistory)
                    lines.RemoveAt(0);
            }
            foreach (var other in to.Where(x => !SocialOf(x.role.id).blocked.Contains(me.id)))
                Push(other, 61001, new JObject { ["resp_chat_info"] = info.DeepClone() });
            var replies = new List<Reply> { R(61001, new JObject { ["resp_chat_info"] = info }) };
            if (used != null)
                replies.Add(used.Value);
            return replies;
        }

        /// <summary>Puts a system mail (with one kind of goods attached, or none when goodsId is 0) in a character's mailbox and tells it of new mail (44004).</summary>
        void MailTo(long roleId, string title, string content, long goodsId = 0, int count = 0)
        {
            var st = SocialOf(roleId);
            long id = nextMailId++;
            var attachments = new JArray();
            if (goodsId > 0 && count > 0)
                attachments.Add(new JObject
                {
                    ["id"] = id, ["no"] = 1, ["gid"] = goodsId, ["num"] = count, ["bind"] = 0, ["strength"] = 0, ["lucky"] = 0,
                    ["info"] = Info(new Goods { id = id, goodsId = goodsId, total = count, location = 0 }),
                });
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            st.mail.Add(new JObject { ["id"] = id, ["state"] = 2, ["time"] = now, ["repurchase_status"] = 0, ["tilte"] = title, ["content"] = content, ["attachments"] = attachments });
            PushTo(roleId, 44004, new JObject { ["count"] = st.mail.Count(m => (int)m["state"] != 1), ["infrom_time"] = now });
        }

        static JObject MailList(Social st, byte type, int page)
        {
            var list = st.mail;
            return new JObject
            {
                ["type"] = type, ["curpage"] = Math.Max(page, 1), ["totalpage"] = Math.Max(1, (list.Count + 3) / 4),
                ["unread"] = list.Count(m => (int)m["state"] != 1), ["total"] = list.Count,
                ["list"] = new JArray(list.Skip((Math.Max(page, 1) - 1) * 4).Take(4).Select(m => m.DeepClone())),
            };
        }

        /// <summary>A character killed by another in PK (the world's combat calls this): the killer becomes its enemy, as its
        /// enemy list (16006, group 2) and the new-enemy notice (16003) say.</summary>
        void Foe(Session victim, Role killer)
        {
            var st = SocialOf(victim.role.id);
            SocialOf(killer.id).pkKills++;
            if (st.foes.Contains(killer.id))
                return;
            st.foes.Add(killer.id);
            Push(victim, 16003, new JObject { ["name"] = killer.name });
            Push(victim, 16006, new JObject { ["friend_info"] = new JArray(FriendInfo(killer, 2)) });
        }

        JObject FriendInfo(Role r, byte group) => new JObject
        {
            ["id"] = r.id, ["lv"] = r.level, ["sex"] = r.sex, ["career"] = r.career, ["group_type"] = group,
            ["status"] = Online(r.id) != null ? 1 : 0, ["log"] = 0, ["power"] = Power(r, Of(r)), ["blessing_status"] = 0, ["vip"] = 0,
            ["card_status"] = 0, ["icon_url"] = "", ["guild_name"] = GuildOf(r.id)?.name ?? "", ["name"] = r.name,
        };

        IEnumerable<Role> Invitees(long roleId) => social.Where(x => x.Value.invitedBy == roleId).Select(x => RoleById(x.Key)).Where(r => r != null);

        JObject InviteInfo(Role r)
        {
            long by = SocialOf(r.id).invitedBy;
            return new JObject { ["invite_num"] = r.id.ToString(), ["friend_invite"] = by == 0 ? "" : by.ToString(), ["friend_name"] = RoleById(by)?.name ?? "" };
        }

        // Each reward counts the characters that took the player's code and reached its condition's level (param1) against its number;
        // status 0 is reached and unclaimed (the one the client lets claim, and counts for its red dot), 1 under way, 2 claimed.
        JObject InviteRewards(Role r) => new JObject { ["reward_list"] = new JArray(Table("FriendInviteConfigTbl").Select(row =>
        {
            var cond = row["condition"]?.FirstOrDefault();
            var done = Invitees(r.id).Where(i => i.level >= ((int?)cond?["param1"] ?? 0)).Select(i => i.id).ToList();
            int total = (int?)cond?["num"] ?? 1;
            int status = SocialOf(r.id).inviteClaimed.Contains((int)row["id"]) ? 2 : done.Count >= total ? 0 : 1;
            return new JObject { ["id"] = row["id"], ["type"] = 1, ["process"] = Math.Min(total, done.Count), ["total"] = total, ["status"] = status, ["friend_ids"] = new JArray(done) };
        })) };

        JObject TeamInfo(long roleId)
        {
            long team = SocialOf(roleId).team;
            byte pos = team == 0 ? (byte)0 : teams[team].members[0] == roleId ? (byte)1 : (byte)2;
            return new JObject { ["team_id"] = team, ["team_pos"] = pos, ["dungeon"] = team == 0 ? 0 : teams[team].dungeon, ["activity_state"] = 0 };
        }

        // The character's party id (13018, index 56 team_id: the chat's team channel and the heads' team marks read it).
        JObject TeamProp(long roleId) => new JObject { ["obj_id"] = roleId, ["change_list"] = new JArray(new JObject { ["index"] = 56, ["data"] = SocialOf(roleId).team }) };

        JObject Members(byte way, IEnumerable<long> ids) => new JObject
        {
            ["way"] = way,
            ["members"] = new JArray(ids.Select(id =>
            {
                var r = RoleById(id);
                var p = PlaceOf(r);
                long team = SocialOf(id).team;
                return new JObject
                {
                    ["id"] = id, ["position"] = team != 0 && teams[team].members[0] == id ? 1 : 2, ["state"] = Online(id) != null ? 1 : 0,
                    ["sex"] = r.sex, ["career"] = r.career, ["level"] = r.level, ["combat"] = Power(r, Of(r)),
                    ["scene_id"] = p.scene, ["x"] = p.x, ["y"] = p.y, ["hp"] = p.hp, ["hp_lim"] = p.hpMax, ["icon"] = "", ["name"] = r.name,
                };
            })),
        };
    }
}
