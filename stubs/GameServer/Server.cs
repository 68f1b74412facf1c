// Stand-in for the game's servers: listens on 127.0.0.1, keeps the accounts and their characters
// in memory for the run, and answers each request from the request and that state. It prints every
// request and reply on its output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Role
    {
        public long id;
        public string name;
        public short career;
        public byte sex;
        public byte level = 1;
        public int lastLogin;
        public long createTime;
    }

    public partial class Server
    {
        // Result codes the client compares against (NetProtocol.ErrorCode).
        public const short SUCCESS = 0;
        public const short LOGIN_FAILED = 3;
        public const short NO_ROLE = 101;
        public const short ROLE_RIGHT = 102;
        public const short NEW_ROLE = 103;
        public const short NAME_TAKEN = 7;

        readonly Settings settings;
        readonly TextWriter log;
        readonly TcpListener listener;
        readonly object gate = new object();
        readonly Dictionary<string, List<Role>> accounts = new Dictionary<string, List<Role>>();
        readonly Dictionary<string, string> tickets = new Dictionary<string, string>();
        readonly Dictionary<long, string> quickKeys = new Dictionary<long, string>();
        long nextRoleId = 10001;
        int nameCounter;

        public Server(Settings settings, TextWriter log)
        {
            this.settings = settings;
            this.log = log;
            listener = new TcpListener(IPAddress.Loopback, settings.port);
            LoadAccounts();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }  // stopped between two accepts
            }) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and drops the connections, as the stand-in's process ending does.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (gate) sessions.ForEach(s => s.stream.Close());
        }

        class Session
        {
            public string account;
            public Role role;
            public Stream stream;
        }

        readonly List<Session> sessions = new List<Session>();

        /// <summary>Sends a packet the client did not ask for (a push) to one session.</summary>
        void Push(Session to, int code, JObject body)
        {
            Log("=> " + code + " to " + (to.role?.name ?? to.account) + " " + body.ToString(Newtonsoft.Json.Formatting.None));
            var bytes = Framing.Write(code, 0, body);
            lock (to) { try { to.stream.Write(bytes, 0, bytes.Length); } catch (IOException) { } }
        }

        void Serve(TcpClient client)
        {
            var session = new Session();
            using (client)
            {
                var stream = client.GetStream();
                session.stream = stream;
                lock (gate) sessions.Add(session);
                try
                {
                    var first = new byte[4];
                    if (!Framing.ReadFully(stream, first, 4))
                        return;
                    if (Http.IsRequest(first))
                    {
                        Http.Serve(stream, first, Path.Combine(AppContext.BaseDirectory, "www"), Log);
                        return;
                    }
                    while (Framing.Read(stream, out int code, out JObject body, first))
                    {
                        Log("<- " + code + " " + body.ToString(Newtonsoft.Json.Formatting.None));
                        foreach (var reply in Handle(session, code, body))
                        {
                            Log("-> " + reply.code + " err=" + reply.err + " " + (reply.body?.ToString(Newtonsoft.Json.Formatting.None) ?? ""));
                            var bytes = Framing.Write(reply.code, reply.err, reply.body);
                            lock (session) stream.Write(bytes, 0, bytes.Length);
                        }
                        first = null;
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                lock (gate) { Leave(session); sessions.Remove(session); }
            }
        }

        void Log(string line)
        {
            lock (log) { log.WriteLine(line); log.Flush(); }
        }

        struct Reply
        {
            public int code;
            public int err;
            public JObject body;
        }

        static Reply R(int code, JObject body, int err = 0) => new Reply { code = code, err = err, body = body };

        IEnumerable<Reply> Handle(Session s, int code, JObject req)
        {
            lock (gate)
            {
                switch (code)
                {
                    case 10030: return new[] { R(code, new JObject { ["server_count"] = 1, ["area_id"] = (int?)req["area_id"] ?? 0, ["page"] = 1, ["server_list"] = ServerList(req) }) };
                    case 10031: return new[] { R(code, new JObject { ["area_id"] = (int?)req["area_id"] ?? 0, ["page"] = (int?)req["page"] ?? 1, ["server_list"] = ServerList(req) }) };
                    case 10032: return new[] { R(code, new JObject { ["area_id"] = (int?)req["area_id"] ?? 0, ["server_list"] = ServerList(req) }) };
                    case 10013: return new[] { R(code, new JObject { ["greeting"] = settings.notice }) };
                    case 10011: return new[] { R(code, CenterLogin(req)) };
                    case 10000: return new[] { R(code, RoleLogin(s, req)) };
                    case 10002: return new[] { R(code, new JObject { ["name"] = RandomName((int?)req["sex"] ?? 0) }) };
                    case 10001: return new[] { R(10004, CreateRole(s, req)) };
                    case 10004: return new[] { R(10004, Enter(s, (long?)req["user_id"] ?? 0)) };
                    case 10005: return new[] { R(10004, QuickEnter(s, req)) };
                    case 10007: return new[] { R(code, new JObject { ["role_list"] = RoleList(s.account) }) };
                    case 13001: InfoAsked(s); return s.role == null ? new Reply[0] : new[] { R(code, new JObject { ["info"] = PlayerInfo(s.role) }), R(31001, OpenFunctions(s.role)), R(13081, NewbieRecords(s.role)), R(25001, Cards(s.role, GrowthOf(s.role))), R(13337, Achievements(s.role, GrowthOf(s.role))), R(13330, FruitAttrs(GrowthOf(s.role))) };
                    case 10006: return new[] { R(code, new JObject { ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }) };
                    default: return HandleJob(s, code, req);
                }
            }
        }

        JArray ServerList(JObject req) => new JArray(new JObject
        {
            ["server_id"] = 1, ["port"] = Port, ["status"] = 1, ["special_status"] = 1, ["open_time"] = 0,
            ["ip"] = "127.0.0.1", ["server_name"] = settings.serverName, ["platform"] = (string)req["platform"] ?? "",
            ["district"] = "1", ["version"] = settings.version, ["resource_version"] = settings.resourceVersion, ["update_content"] = settings.updateContent,
        });

        JObject CenterLogin(JObject req)
        {
            var account = ((string)req["account_name"] ?? "").Trim();
            if (account.Length == 0)
                return new JObject { ["result"] = 1, ["account"] = "", ["ticket"] = "", ["greeting"] = "" };
            if (!accounts.ContainsKey(account))
                accounts[account] = new List<Role>();
            var ticket = Guid.NewGuid().ToString("N");
            tickets[ticket] = account;
            return new JObject { ["result"] = 0, ["account"] = account, ["ticket"] = ticket, ["greeting"] = "" };
        }

        JObject RoleLogin(Session s, JObject req)
        {
            var ticket = (string)req["ticket"] ?? "";
            if (!tickets.TryGetValue(ticket, out var account) || account != (string)req["account_name"])
                return new JObject { ["result"] = LOGIN_FAILED, ["role_list"] = new JArray() };
            s.account = account;
            s.role = null;
            return new JObject { ["result"] = SUCCESS, ["server_start"] = 0, ["merge_time"] = 0, ["role_list"] = RoleList(account) };
        }

        JArray RoleList(string account) => new JArray((account != null && accounts.TryGetValue(account, out var roles) ? roles : new List<Role>())
            .Select(r => new JObject
            {
                ["user_id"] = r.id, ["state"] = 0, ["career"] = r.career, ["sex"] = r.sex, ["level"] = r.level,
                ["sn"] = 1, ["last_login_time"] = r.lastLogin, ["user_name"] = r.name,
            }));

        static readonly string[][] NameParts =
        {
            new[] { "Liu", "Ma", "Sun", "Zhu", "Wu", "Lin" },
            new[] { "Fei", "Yun", "Lei", "Bo", "Hai", "Lan" },
        };

        // CreateCharView.CreatChar takes only names of 2-6 characters: parts of up to 3 letters, and
        // once the pairs run out a first part and a number under 1000.
        string RandomName(int sex)
        {
            string name;
            do
            {
                nameCounter++;
                name = NameParts[0][nameCounter % NameParts[0].Length] + NameParts[1][(nameCounter / NameParts[0].Length + sex) % NameParts[1].Length];
                if (nameCounter > NameParts[0].Length * NameParts[1].Length)
                    name = NameParts[0][nameCounter % NameParts[0].Length] + nameCounter % 1000;
            } while (NameTaken(name));
            return name;
        }

        bool NameTaken(string name) => accounts.Values.Any(list => list.Any(r => r.name == name));

        JObject CreateRole(Session s, JObject req)
        {
            var name = ((string)req["user_name"] ?? "").Trim();
            if (s.account == null || name.Length == 0 || NameTaken(name))
                return new JObject { ["code"] = s.account == null ? LOGIN_FAILED : NAME_TAKEN, ["quick_login_key"] = "" };
            var role = new Role
            {
                id = nextRoleId++, name = name, career = (short?)req["career"] ?? 100, sex = (byte?)req["sex"] ?? 0,
                createTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            };
            accounts[s.account].Add(role);
            return EnterRole(s, role, NEW_ROLE);
        }

        JObject Enter(Session s, long userId)
        {
            var role = s.account == null ? null : accounts[s.account].FirstOrDefault(r => r.id == userId);
            if (role == null)
                return new JObject { ["code"] = s.account != null && accounts[s.account].Count == 0 ? NO_ROLE : LOGIN_FAILED, ["quick_login_key"] = "" };
            return EnterRole(s, role, ROLE_RIGHT);
        }

        JObject QuickEnter(Session s, JObject req)
        {
            long userId = (long?)req["user_id"] ?? 0;
            if (!quickKeys.TryGetValue(userId, out var key) || key != (string)req["quick_login_key"])
                return new JObject { ["code"] = LOGIN_FAILED, ["quick_login_key"] = "" };
            s.account = accounts.First(a => a.Value.Any(r => r.id == userId)).Key;
            return Enter(s, userId);
        }

        JObject EnterRole(Session s, Role role, short code)
        {
            s.role = role;
            role.lastLogin = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var key = Guid.NewGuid().ToString("N");
            quickKeys[role.id] = key;
            SaveAccounts();
            return new JObject { ["code"] = code, ["quick_login_key"] = key };
        }

        // The functions open to a character (pushed as 31001 after its info and again on a level
        // change): those of the client's FunctionOpenCfgTbl whose level condition ("up_lv") it meets.
        static JObject OpenFunctions(Role r) => new JObject
        {
            ["panel_id_list"] = new JArray(Table("FunctionOpenCfgTbl")
                .Where(f => (string)f["fmOpenCond"]?["fmOpenWay"] == "up_lv" && int.TryParse((string)f["fmOpenCond"]["fmOpenAtom"], out int lv) && lv <= r.level)
                .Select(f => new JObject { ["id"] = (int)f["id"], ["status"] = 1, ["notice"] = 0, ["effect"] = 0 })),
        };

        JObject PlayerInfo(Role r) => new JObject(Attributes(r, Of(r)))
        {
            ["scene_id"] = PlaceOf(r).scene, ["line"] = PlaceOf(r).line, ["x"] = PlaceOf(r).x, ["y"] = PlaceOf(r).y,
            ["id"] = r.id, ["server_no"] = 1, ["sex"] = r.sex, ["lv"] = r.level, ["career"] = r.career,
            ["exp"] = PlaceOf(r).exp, ["max_exp"] = MaxExp(r.level), ["coin"] = Of(r).coin, ["gold"] = Of(r).gold, ["bind_gold"] = Of(r).bindGold, ["hp"] = PlaceOf(r).hp, ["hp_lim"] = PlaceOf(r).hpMax, ["mp"] = PlaceOf(r).mp, ["mp_lim"] = PlaceOf(r).mpMax,
            ["walk_speed"] = 150, ["run_speed"] = 250, ["create_time"] = r.createTime, ["nick_name"] = r.name, ["vip"] = Of(r).vip,
            ["team_id"] = SocialOf(r.id).team, ["guild_id"] = GuildOf(r.id)?.id ?? 0, ["guild_name"] = GuildOf(r.id)?.name ?? "", ["icon_url"] = Of(r).iconUrl, ["location_info"] = "", ["jpush_tag"] = "", ["is_show_location"] = Of(r).showLocation,
            ["outlook_property"] = new JArray(), ["buff_infos"] = new JArray(), ["stren"] = PartsInfo(Of(r))["stren"],
        };
    }
}
