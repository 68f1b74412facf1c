// Stand-in for the game's servers: chat, mail, friends, quests, party, guilds, rankings, PK mode,
// sign-in, login gifts, newbie-guide records and the activity replies the client asks for on
// entering the world, each computed from the request and the state kept here for the run (per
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
            public byte pkMode = 1;                                   // PKModeManager.PKMode.PEACE
            public readonly List<long> friends = new List<long>();
            public readonly List<long> blocked = new List<long>();
            public readonly List<JObject> mail = new List<JObject>();  // MailInfo
            public readonly Dictionary<long, JObject> tasks = new Dictionary<long, JObject>(); // TaskInfo by id
            public long team;                                         // 0 = no party
            public long guild;                                        // 0 = no guild
            public int guildJoin;
            public readonly List<JObject> records = new List<JObject>();  // newbie-guide records (PlayerNewRecord)
            public DateTime signWeek;                                 // Monday of the week the sign-in state is for
            public readonly List<byte> signed = new List<byte>();     // days of that week signed (1 = Monday)
            public readonly List<byte> signBoxes = new List<byte>();  // streak boxes claimed (day counts)
            public readonly SortedSet<DateTime> loginDays = new SortedSet<DateTime>(); // days the character played
            public readonly HashSet<short> loginClaimed = new HashSet<short>();          // login-gift days claimed
        }

        class Guild
        {
            public long id;
            public string name;
            public readonly List<long> members = new List<long>();    // members[0] is the master
        }

        class Team
        {
            public long id;
            public readonly List<long> members = new List<long>();    // members[0] is the leader
        }

        readonly Dictionary<long, Social> social = new Dictionary<long, Social>();
        readonly Dictionary<long, Team> teams = new Dictionary<long, Team>();
        readonly List<Guild> guilds = new List<Guild>();
        readonly List<JObject> worldChat = new List<JObject>();
        long nextTeamId = 1, nextChatId = 1, nextGuildId = 1;

        static readonly byte[] PkModes = { 1, 2, 3, 10 };             // PEACE, GUILD, GANDE, ALL
        const int MaxTeam = 5, ChatHistory = 20, GuildPage = 10, GuildMax = 50;
        // What founding a guild asks of the character (the create page's own checks): level 20, 100 diamonds.
        const int GuildLevel = 20, GuildCost = 100;
        const long Loudspeaker = 341201;                              // the loudspeaker item (the chat page counts it)
        const int SignPastCost = 10;                                  // diamonds for a missed day (the sign-in page's price)

        Social SocialOf(long roleId)
        {
            if (!social.TryGetValue(roleId, out var st))
                social[roleId] = st = new Social();
            return st;
        }

        Role RoleById(long id) => accounts.Values.SelectMany(l => l).FirstOrDefault(r => r.id == id);

        Session Online(long roleId) => sessions.FirstOrDefault(x => x.role != null && x.role.id == roleId);

        IEnumerable<Reply> SocialJob(Session s, int code, JObject req)
        {
            var me = s.role;
            var st = SocialOf(me.id);
            st.loginDays.Add(DateTime.Now.Date);
            switch (code)
            {
                // PK mode list (13011) and change (13012); result 1 = full list, 2 = state update.
                case 13011: return new[] { R(code, new JObject { ["result"] = 1, ["modes"] = Modes(st) }) };
                case 13012:
                {
                    byte mode = (byte?)req["new_mode"] ?? 0;
                    if (!PkModes.Contains(mode))
                        return new[] { R(code, new JObject { ["result"] = 1, ["new_mode"] = st.pkMode }) };
                    st.pkMode = mode;
                    return new[] { R(code, new JObject { ["result"] = 0, ["new_mode"] = mode }), R(13011, new JObject { ["result"] = 2, ["modes"] = Modes(st) }) };
                }

                // Quests: the list, accept (state 0 -> 1) and reward (a finished quest, state 2, is removed).
                case 42000: return new[] { R(code, TaskList(1, st.tasks.Values)) };
                case 42001:
                {
                    long id = (long?)req["task_id"] ?? 0;
                    if (!st.tasks.TryGetValue(id, out var task) || (int)task["status"] != 0)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    task["status"] = 1;
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(42000, TaskList(3, new[] { task })) };
                }
                case 42002:
                {
                    long id = (long?)req["task_id"] ?? 0;
                    if (!st.tasks.TryGetValue(id, out var task) || (int)task["status"] != 2)
                        return new[] { R(code, new JObject { ["result"] = 1 }) };
                    st.tasks.Remove(id);
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(42000, TaskList(4, new[] { task })) };
                }

                // Activities with no rewards configured for this character: empty lists, nothing to claim.
                case 13083:
                case 13084: return new[] { R(13083, new JObject { ["liveness"] = 0, ["reward_infos"] = new JArray(), ["task_infos"] = new JArray() }) };
                case 20023:
                    return new[] { R(code, new JObject { ["status"] = 1 }), R(20022, new JObject { ["index"] = 0, ["is_all"] = 1, ["remaining_time"] = 0 }) };
                case 20022: return new[] { R(code, new JObject { ["index"] = 0, ["is_all"] = 1, ["remaining_time"] = 0 }) };

                // Login gifts: one entry per day the character has played (1 = to claim, 2 = claimed); claiming marks a reached day.
                case 13108: return new[] { R(code, LoginGifts(me, st)) };
                case 13109:
                {
                    short day = (byte?)req["index"] ?? 0;
                    bool ok = day >= 1 && day <= st.loginDays.Count && st.loginClaimed.Add(day);
                    return new[] { R(13108, LoginGifts(me, st), ok ? 0 : 1) };
                }

                // Rankings (8 a page): the boards of characters by level (all, and per career), by coin;
                // the boards of things no character has here (nobility, honour, treasure hunts...) are empty.
                case 45001:
                {
                    int type = (int?)req["type"] ?? 0;
                    int page = Math.Max(1, (int?)req["page"] ?? 1);
                    var all = accounts.Values.SelectMany(l => l);
                    IEnumerable<Role> board = type == 1 || type == 5 ? all.OrderByDescending(r => r.level).ThenBy(r => r.id)
                        : type >= 2 && type <= 4 ? all.Where(r => r.career == (type - 1) * 100).OrderByDescending(r => r.level).ThenBy(r => r.id)
                        : type == 12 ? all.OrderByDescending(r => Of(r).coin).ThenBy(r => r.id)
                        : Enumerable.Empty<Role>();
                    var ranked = board.ToList();
                    return new[] { R(code, new JObject
                    {
                        ["type"] = type, ["page"] = page, ["total"] = ranked.Count, ["rank"] = ranked.FindIndex(r => r.id == me.id) + 1,
                        ["lists"] = new JArray(ranked.Skip((page - 1) * 8).Take(8).Select(r => new JObject
                        {
                            ["id"] = r.id, ["rank"] = ranked.IndexOf(r) + 1, ["name"] = r.name, ["guild_name"] = GuildOf(r.id)?.name ?? "",
                            ["career"] = r.career, ["sex"] = r.sex, ["level"] = r.level, ["power"] = type == 12 ? (int)Math.Min(int.MaxValue, Of(r).coin) : 0, ["badge"] = 0,
                        })),
                    }) };
                }
                case 16010: return new[] { R(code, new JObject { ["time"] = 0 }) };

                // Chat: the sender gets the line back, the others of the channel get it pushed.
                case 61001: return Chat(s, req);
                case 61003:
                {
                    byte type = (byte?)req["type"] ?? 0;
                    var lines = type == 1 ? worldChat : new List<JObject>();
                    return new[] { R(code, new JObject { ["type"] = type, ["info_list"] = new JArray(lines.Select(l => l.DeepClone())) }) };
                }

                // Mail: the mailbox of the character, 4 a page on the client.
                case 44000: return new[] { R(code, MailList(st, (byte?)req["type"] ?? 0, (int?)req["page"] ?? 1)) };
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
                        bool has = mail != null && ((JArray)mail["attachments"]).Count > 0;
                        if (has)
                        {
                            mail["attachments"] = new JArray();
                            mail["state"] = 1;
                        }
                        replies.Add(R(44003, new JObject { ["result"] = has ? 0 : 1, ["mail_id"] = id, ["position"] = 1 }));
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
                case 16002: return new[] { R(code, new JObject { ["friend_info"] = new JArray(st.friends.Select(RoleById).Where(r => r != null).Select(r => FriendInfo(r, 1))) }) };
                case 16013:
                {
                    // Characters the player is not yet friends with, those online first, at most 10.
                    var others = accounts.Values.SelectMany(l => l).Where(r => r.id != me.id && !st.friends.Contains(r.id))
                        .OrderByDescending(r => Online(r.id) != null).ThenBy(r => r.id).Take(10);
                    return new[] { R(code, new JObject { ["friend_info"] = new JArray(others.Select(r => FriendInfo(r, 0))) }) };
                }
                // Tracking an enemy needs a tracking charm; no character here has one (16010 answers 0).
                case 16011: return new[] { R(code, new JObject { ["status"] = 1, ["pos_x"] = 0, ["pos_y"] = 0, ["player_name"] = RoleById((long?)req["id"] ?? 0)?.name ?? "", ["map_name"] = "" }) };
                case 16004:
                {
                    long id = (long?)req["id"] ?? 0;
                    return new[] { R(code, new JObject { ["id"] = id, ["status"] = st.friends.Remove(id) ? 0 : 1 }) };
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
                    var team = new Team { id = nextTeamId++ };
                    team.members.Add(me.id);
                    teams[team.id] = team;
                    st.team = team.id;
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(13020, TeamInfo(me.id)), R(13021, Members(1, team.members)) };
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
                        SocialOf(id).team = 0;
                        body = new JObject { ["result"] = 0, ["be_kick_id"] = id, ["be_kick_name"] = target?.name ?? "" };
                    }
                    foreach (long m in told.Where(m => m != me.id))
                    {
                        PushTo(m, code, body);
                        PushTo(m, 13020, TeamInfo(m));
                    }
                    return new[] { R(code, body), R(13020, TeamInfo(me.id)) };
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
                    return new[] { R(13020, TeamInfo(me.id)) };
                }

                // Another character's information (inspect, party, friends).
                case 13004:
                {
                    long id = (long?)req["id"] ?? 0;
                    var r = RoleById(id);
                    if (r == null)
                        return new[] { R(code, new JObject { ["other_id"] = id }, 1) };
                    return new[] { R(code, new JObject { ["other_id"] = id, ["player_info"] = PlayerInfo(r) }) };
                }

                // Newbie-guide records: each guide the character finished, answered with the whole list.
                case 13080:
                {
                    var name = (string)req["indexString"] ?? "";
                    if (name.Length > 0 && !st.records.Any(x => (string)x["indexString"] == name))
                        st.records.Add(new JObject { ["flag"] = (byte?)req["flag"] ?? 1, ["indexString"] = name });
                    return new[] { R(13081, new JObject { ["list"] = new JArray(st.records.Select(x => x.DeepClone())) }) };
                }

                // Weekly sign-in: today (13062), a missed earlier day for 10 diamonds (13063), a streak box (13064).
                case 13062:
                case 13063:
                case 13064:
                {
                    var today = DateTime.Now.Date;
                    byte day = (byte)(today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek);
                    var monday = today.AddDays(1 - day);
                    if (st.signWeek != monday)
                    {
                        st.signWeek = monday;
                        st.signed.Clear();
                        st.signBoxes.Clear();
                    }
                    int err = 0;
                    var paid = new List<Reply>();
                    if (code == 13062)
                    {
                        if (st.signed.Contains(day))
                            err = 1;
                        else
                            st.signed.Add(day);
                    }
                    else if (code == 13063)
                    {
                        byte past = (byte?)req["day_of_week"] ?? 0;
                        var h = Of(me);
                        if (past < 1 || past >= day || st.signed.Contains(past) || h.gold < SignPastCost)
                            err = 1;
                        else
                        {
                            h.gold -= SignPastCost;
                            st.signed.Add(past);
                            paid.Add(Money(me, h));
                        }
                    }
                    else
                    {
                        byte count = (byte?)req["day_count"] ?? 0;
                        if (count < 1 || count > st.signed.Count || st.signBoxes.Contains(count))
                            err = 1;
                        else
                            st.signBoxes.Add(count);
                    }
                    paid.Insert(0, R(13061, new JObject { ["signed_days"] = new JArray(st.signed.OrderBy(d => d)), ["token_award"] = new JArray(st.signBoxes) }, err));
                    return paid;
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
                            ["id"] = g.id, ["level"] = 1, ["num_cur"] = g.members.Count, ["num_max"] = GuildMax, ["manor_id"] = 0, ["combat"] = 0,
                            ["master_id"] = g.members[0], ["name"] = g.name, ["master_name"] = RoleById(g.members[0])?.name ?? "", ["manor_name"] = "",
                        })),
                    }) };
                }
                case 40016: return new[] { R(code, new JObject { ["gids"] = new JArray() }) };
                case 40003:
                {
                    // 0 founded, 2 level too low, 4 too few diamonds, 5 already in a guild, 6 bad name, 7 name taken.
                    var name = ((string)req["name"] ?? "").Trim();
                    var h = Of(me);
                    byte result = st.guild != 0 ? (byte)5 : me.level < GuildLevel ? (byte)2 : h.gold < GuildCost ? (byte)4
                        : name.Length < 2 || name.Length > 8 ? (byte)6 : guilds.Any(g => g.name == name) ? (byte)7 : (byte)0;
                    if (result == 0)
                    {
                        h.gold -= GuildCost;
                        var guild = new Guild { id = nextGuildId++, name = name };
                        guild.members.Add(me.id);
                        guilds.Add(guild);
                        st.guild = guild.id;
                        st.guildJoin = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        return new[] { R(code, new JObject { ["result"] = result }), Money(me, h) };
                    }
                    return new[] { R(code, new JObject { ["result"] = result }) };
                }
                case 40012: return new[] { R(code, new JObject { ["info"] = GuildDetail(st) }) };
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
                    if (guild.members.Count == 0)
                        guilds.Remove(guild);
                    st.guild = 0;
                    return new[] { R(code, new JObject { ["result"] = 0 }), R(40012, new JObject { ["info"] = GuildDetail(st) }) };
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
            return true;
        }

        void PushTo(long roleId, int code, JObject body)
        {
            var to = Online(roleId);
            if (to != null)
                Push(to, code, body);
        }

        Guild GuildOf(long roleId) => guilds.FirstOrDefault(g => g.id == SocialOf(roleId).guild);

        JObject LoginGifts(Role me, Social st) => new JObject
        {
            ["first_login_current_day"] = (short)((DateTime.Now.Date - DateTimeOffset.FromUnixTimeSeconds(me.createTime).LocalDateTime.Date).TotalDays + 1),
            ["current_day"] = (short)st.loginDays.Count,
            ["login_reward_data"] = new JArray(Enumerable.Range(1, st.loginDays.Count).Select(d => new JObject
            {
                ["day"] = d, ["status"] = st.loginClaimed.Contains((short)d) ? 2 : 1, ["spree"] = 0,
            })),
        };

        JObject GuildDetail(Social st)
        {
            var g = guilds.FirstOrDefault(x => x.id == st.guild);
            return new JObject
            {
                ["id"] = g?.id ?? 0, ["level"] = g == null ? 0 : 1, ["num_cur"] = g?.members.Count ?? 0, ["num_max"] = g == null ? 0 : GuildMax,
                ["manor_id"] = 0, ["combat"] = 0, ["cur_build_value"] = 0, ["cur_fund_value"] = 0, ["master_id"] = g?.members[0] ?? 0,
                ["is_open_check"] = 0, ["notice_change_time"] = 0, ["guild_rank"] = g == null ? 0 : guilds.IndexOf(g) + 1,
                ["master_name"] = g == null ? "" : RoleById(g.members[0])?.name ?? "", ["name"] = g?.name ?? "", ["manor_name"] = "", ["notice"] = "",
            };
        }

        // A guild member (MemberInfo for the list, MemberDetailInfo for the player's own record); position 0 = master, 3 = member.
        JObject GuildMember(long id, bool list)
        {
            var r = RoleById(id);
            var st = SocialOf(id);
            var g = guilds.FirstOrDefault(x => x.id == st.guild);
            var m = new JObject
            {
                ["id"] = g == null ? 0 : id, ["level"] = r?.level ?? 0, ["sex"] = r?.sex ?? 0, ["career"] = r?.career ?? 0, ["donate"] = 0, ["contribute"] = 0,
                ["status"] = Online(id) != null ? 1 : 0, ["position"] = g != null && g.members[0] == id ? 0 : 3, ["join_time"] = st.guildJoin, ["name"] = r?.name ?? "",
            };
            if (list)
            {
                m["today_donate"] = 0; m["combat"] = 0; m["offine_time"] = 0; m["card"] = 0; m["vip"] = 0; m["badge"] = 0;
            }
            else
            {
                m["quit_time"] = 0; m["donate_count"] = new JArray();
            }
            return m;
        }

        static JArray Modes(Social st) => new JArray(PkModes.Select(no => new JObject { ["no"] = no, ["state"] = no == st.pkMode ? 0 : 1 }));

        static JObject TaskList(byte type, IEnumerable<JObject> list) => new JObject
        {
            ["type"] = type, ["day_count"] = 0, ["max_count"] = 0, ["buy_count"] = 0, ["max_buy_count"] = 0,
            ["list"] = new JArray(list.Select(t => t.DeepClone())),
        };

        IEnumerable<Reply> Chat(Session s, JObject req)
        {
            var me = s.role;
            byte channel = (byte?)req["channel"] ?? 0;
            long param = (long?)req["chat_param"] ?? 0;
            var content = (string)req["content"] ?? "";
            List<Session> to;
            Role target = null;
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
                    to = guild.members.Where(m => m != me.id).Select(Online).Where(x => x != null).ToList();
                    break;
                case 3:                                               // team
                    long team = SocialOf(me.id).team;
                    if (team == 0)
                        return new[] { R(61001, null, 1) };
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
                ["item_infos"] = new JArray(), ["player_list"] = new JArray(), ["scene_list"] = new JArray(),
                ["icon_url"] = "", ["to_icon_url"] = "",
            };
            if (channel == 1)
            {
                worldChat.Add(info);
                if (worldChat.Count > ChatHistory)
                    worldChat.RemoveAt(0);
            }
            foreach (var other in to.Where(x => !SocialOf(x.role.id).blocked.Contains(me.id)))
                Push(other, 61001, new JObject { ["resp_chat_info"] = info.DeepClone() });
            var replies = new List<Reply> { R(61001, new JObject { ["resp_chat_info"] = info }) };
            if (used != null)
                replies.Add(used.Value);
            return replies;
        }

        static JObject MailList(Social st, byte type, int page)
        {
            var list = st.mail;
            return new JObject
            {
                ["type"] = type, ["curpage"] = Math.Max(page, 1), ["totalpage"] = Math.Max(1, (list.Count + 3) / 4),
                ["unread"] = list.Count(m => (int)m["state"] != 1), ["total"] = list.Count,
                ["list"] = new JArray(list.Select(m => m.DeepClone())),
            };
        }

        JObject FriendInfo(Role r, byte group) => new JObject
        {
            ["id"] = r.id, ["lv"] = r.level, ["sex"] = r.sex, ["career"] = r.career, ["group_type"] = group,
            ["status"] = Online(r.id) != null ? 1 : 0, ["log"] = 0, ["power"] = 0, ["blessing_status"] = 0, ["vip"] = 0,
            ["card_status"] = 0, ["icon_url"] = "", ["guild_name"] = "", ["name"] = r.name,
        };

        JObject TeamInfo(long roleId)
        {
            long team = SocialOf(roleId).team;
            byte pos = team == 0 ? (byte)0 : teams[team].members[0] == roleId ? (byte)1 : (byte)2;
            return new JObject { ["team_id"] = team, ["team_pos"] = pos, ["dungeon"] = 0, ["activity_state"] = 0 };
        }

        JObject Members(byte way, IEnumerable<long> ids) => new JObject
        {
            ["way"] = way,
            ["members"] = new JArray(ids.Select(id =>
            {
                var r = RoleById(id);
                long team = SocialOf(id).team;
                return new JObject
                {
                    ["id"] = id, ["position"] = team != 0 && teams[team].members[0] == id ? 1 : 2, ["state"] = Online(id) != null ? 1 : 0,
                    ["sex"] = r?.sex ?? 0, ["career"] = r?.career ?? 0, ["level"] = r?.level ?? 1, ["combat"] = 0,
                    ["scene_id"] = (int)settings.startSceneId, ["x"] = settings.startX, ["y"] = settings.startY,
                    ["hp"] = 100, ["hp_lim"] = 100, ["icon"] = "", ["name"] = r?.name ?? "",
                };
            })),
        };
    }
}
