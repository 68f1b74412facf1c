// Stand-in for the game's servers: activities: lucky draw and slot machine, vitality, operational, feedback and festival activities, exchange and group buy, wheels, eggs and maneki-neko, online and login gifts, sign-in and power, find-back, growth gifts, the guild's Wonderland tree, VIP cards and recharge activities (shown unpaid: payment is never made).
// Each reply is computed from the request and the character's state kept for the run; draws and
// spins pick from the client's own table rows by their weights and take the rows' costs. Activity
// times are the stand-in's own day (from its clock), so every configured activity is open today.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // A character's activity state; the daily counters start again each day.
        class Acts
        {
            public DateTime day;                                                      // the day the daily counters are for
            public readonly Dictionary<int, int> luckyUsed = new Dictionary<int, int>();  // free draws used today, by LuckyConfig id
            public readonly Dictionary<int, int> luckyCd = new Dictionary<int, int>();    // next free draw (server seconds)
            public readonly List<int[]> luckyBag = new List<int[]>();                 // goods won by draws that the full bag could not take: {goodsId, count}
            public int luckyPoints;
            public readonly Dictionary<string, int> draws = new Dictionary<string, int>();  // prizes drawn, by what paid the draw ("free", "goods" or the currency)
            public int slotTimes, slotReward, slotPoints;                             // slot machine: spins today, prize waiting, points
            public readonly Dictionary<int, int> slotWon = new Dictionary<int, int>();   // slot prizes taken and not yet spent on exchanges, by DataOneArmBanditTbl id
            public readonly Dictionary<string, int> deeds = new Dictionary<string, int>();  // today's actions counted for vitality, by name
            public readonly HashSet<int> livenessClaimed = new HashSet<int>();
            public int onlineStep;                                                    // online-gift steps claimed today
            public DateTime onlineSince;                                              // when the current online step began counting
            public readonly SortedSet<DateTime> loginDays = new SortedSet<DateTime>();
            public readonly HashSet<int> loginClaimed = new HashSet<int>();           // daily login gift days claimed
            public readonly HashSet<int> sevenClaimed = new HashSet<int>();           // seven-day login rows claimed
            public DateTime signWeek;                                                 // Monday of the week the sign-in state is for
            public readonly List<byte> signed = new List<byte>();                     // days of that week signed (1 = Monday)
            public readonly List<byte> signBoxes = new List<byte>();                  // streak boxes claimed (day counts)
            public bool wifiTaken;
            public readonly HashSet<int> onlineTaken = new HashSet<int>();            // online rewards (13101) taken today
            public DateTime onlineDay;                                                // when this login began
            public int onlineBefore;                                                  // seconds online earlier today
            public int wheelIntegral, wheelTimes, wheelCell = -1;                    // big wheel: points, spins today, cell won and not yet paid
            public int wheelLast = 1;                                                 // the cell the pointer stopped at last (1..12)
            public readonly List<int> wheelCells = new List<int>();                   // the cells on the wheel now (indexes of the wheel row's goods)
            public int eggTimes;                                                      // eggs broken today
            public readonly HashSet<int> feedbackClaimed = new HashSet<int>();        // feedback activity rows claimed: mount rows as id, gem rows as 1000 + id
            public string feedbackSent = "";                                          // the feedback rows last pushed (26014 + 26015)
            public readonly List<JObject> neko = new List<JObject>();                 // maneki-neko stages drawn: {id, num, state 1 = won, 2 = paid}
            public int peopleIntegral;
            public readonly HashSet<int> peopleBought = new HashSet<int>();
            public readonly HashSet<int> peopleExchanged = new HashSet<int>();
            public readonly HashSet<int> loginActClaimed = new HashSet<int>();        // opening-carnival stages claimed
            public readonly HashSet<int> timeClaimed = new HashSet<int>();            // time-activity rewards claimed
            public readonly HashSet<int> findBackDone = new HashSet<int>();           // find-back modules taken today
            public byte hang = 1;                                                     // offline hanging on (13324)
            public long offline;                                                      // seconds offline before this login
            public long chickenAte;                                                   // when the last meal was eaten (server seconds)
            public long lastSeen;                                                     // last request time (server seconds)
            public readonly HashSet<int> growClaimed = new HashSet<int>();            // growth gifts claimed, by GrowGiftDataTbl type
            public string growSent = "";                                              // the growth-gift state last pushed (20014)
            public HashSet<string> loginActSent = new HashSet<string>();              // the carnival stages last told (13367, 13368)
        }

        readonly Dictionary<long, Acts> acts = new Dictionary<long, Acts>();
        readonly Dictionary<object, int> greeted = new Dictionary<object, int>();     // sessions told the activity state, with the entering they were told at
        readonly Dictionary<object, int> infoAsked = new Dictionary<object, int>();   // sessions that asked their character's info (13001), with that entering

        // The client asks 13001 once its managers are set up (PlayerManager.getPlayerInfo after the data load); pushes sent
        // earlier (at TaskManager's 42000 during the load) would reach no listener yet, so the activity state waits for it.
        void InfoAsked(Session s)
        {
            if (s.role != null)
                infoAsked[s] = s.role.lastLogin;
        }
        readonly HashSet<string> issuedCdkeys = new HashSet<string>();                // codes the stand-in gave out (IssueCdkey), not yet redeemed
        readonly List<JObject> wheelBest = new List<JObject>();                       // diamond-wheel best prizes of all characters
        readonly Random luck = new Random();

        const int SignPastDiamonds = 10;                  // diamonds for a missed sign-in day (the sign-in page's price)
        const int SlotMaxTimes = 10;                      // slot-machine spins a day
        const int WheelMaxTimes = 10, WheelCellCount = 12; // big-wheel spins a day and cells on it (the panel has 12)
        const int EggDailyTimes = 5;                      // eggs a day when the row gives none
        const int OfflineExpPerSecond = 20;               // offline (hanging) exp found back
        const int LuckyPointsPerDraw = 10;

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        static int Today0 => (int)new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeSeconds();

        /// <summary>Gives out a gift code (the GM command "!cdkey &lt;code&gt;"); 13085 redeems it once.</summary>
        void IssueCdkey(string code) => issuedCdkeys.Add(code);

        Acts ActsOf(Role r)
        {
            if (!acts.TryGetValue(r.id, out var a))
                acts[r.id] = a = new Acts { onlineSince = DateTime.UtcNow };
            if (a.day != DateTime.UtcNow.Date)
            {
                a.day = DateTime.UtcNow.Date;
                a.luckyUsed.Clear(); a.luckyCd.Clear(); a.deeds.Clear(); a.livenessClaimed.Clear();
                a.onlineStep = 0; a.onlineSince = DateTime.UtcNow; a.slotTimes = 0; a.wheelTimes = 0; a.eggTimes = 0;
                a.findBackDone.Clear(); a.wifiTaken = false; a.onlineTaken.Clear(); a.onlineBefore = 0;
            }
            a.loginDays.Add(a.day);
            return a;
        }

        /// <summary>Counts one of today's actions for vitality (LivenessConfigTbl rows name them in liveness.conds as "deed:count");
        /// the character's vitality (13083) is pushed again, as its steps may be reached now.</summary>
        void Deed(Role me, Acts a, string deed, int times = 1)
        {
            a.deeds[deed] = (a.deeds.TryGetValue(deed, out var n) ? n : 0) + times;
            PushTo(me.id, 13083, Liveness(a));
        }

        int DeedCount(Acts a, string deed) => a.deeds.TryGetValue(deed, out var n) ? n : 0;

        IEnumerable<Reply> ActivityJob(Session s, int code, JObject req)
        {
            var me = s.role;
            var a = ActsOf(me);
            var h = Of(me);
            if ((!greeted.TryGetValue(s, out var told) || told != me.lastLogin) && infoAsked.TryGetValue(s, out var asked) && asked == me.lastLogin)
            {
                greeted[s] = me.lastLogin;
                Greet(s, a);
            }
            switch (code)
            {
                // Lucky draw: free draws by the row's count and cool-down, else its goods cost, else its currency cost.
                case 13065: return LuckyDraw(me, a, h, (int?)req["type"] ?? 0);
                case 13066: return LuckyExchange(me, a, h, (int?)req["index"] ?? 0);
                case 13073: return LuckyTake(a, h, req["items"] as JArray ?? new JArray());

                // Slot machine: a spin costs the constant's goods, the prize waits until it is claimed.
                case 20056: return SlotSpin(me, a, h);
                case 20057: return SlotClaim(a, h);
                case 20062: return new[] { R(20058, SlotState(a)) };
                case 20064: return SlotExchange(a, h, (int?)req["id"] ?? 0);

                // Vitality from today's actions.
                case 13083: return new[] { R(13083, Liveness(a)) };
                case 13084: return LivenessClaim(me, a, h, (int?)req["index"] ?? 0, (int?)req["is_double"] ?? 0);

                // Online gift (festival tab): the steps of the online row count from the login.
                case 20022: return new[] { R(20022, OnlineGift(a)) };
                case 20023: return OnlineClaim(me, a, h);
                // Online rewards (every OnlineAwardCfgTbl row: time = seconds online today, as the online page reads it) and the
                // Wi-Fi gift (the reward of its row of index 0), once a day.
                case 13100: OnlineDue(s, a); return new[] { R(13100, OnlineRewards(a)) };
                case 13101: return OnlineRewardClaim(me, a, h, (int?)req["id"] ?? 0);
                case 13102: return new[] { R(13102, Wifi(a)) };
                case 13103:
                {
                    var rows = Table("OnlineAwardCfgTbl").Where(r => (int?)r["index"] == 0).ToList();
                    if (a.wifiTaken || rows.Count == 0)
                        return new[] { R(13103, new JObject { ["result"] = REFUSED }, REFUSED) };
                    a.wifiTaken = true;
                    var got = rows.SelectMany(r => (r["reward"] as JArray ?? new JArray())).Select(g => Add(h, BAG, (long?)g["goodsid"] ?? 0, (int?)g["number"] ?? 1, (int?)g["bind"] ?? 1, 0)).ToArray();
                    return new[] { R(13103, new JObject { ["result"] = 0 }), Changed(BAG, got), R(13102, Wifi(a)) };
                }

                // Login gifts: one entry per day played (1 = to claim, 2 = claimed); seven-day login rows.
                case 13108: return new[] { R(13108, LoginGifts(me, a)) };
                case 13109: return LoginGiftClaim(me, a, h, (int?)req["index"] ?? 0);
                case 13407: return SevenClaim(me, a, h, (int?)req["id"] ?? 0);

                // Weekly sign-in.
                case 13061: return new[] { R(13061, SignState(a)) };
                case 13062: return Sign(me, a, h, 0);
                case 13063: return Sign(me, a, h, (byte?)req["day_of_week"] ?? 0);
                case 13064: return SignBox(me, a, h, (byte?)req["day_count"] ?? 0);
                // Growth gifts (the daily activities' growth tab): one per GrowGiftDataTbl type, once its condition is met.
                case 20015: return GrowGiftClaim(me, a, h, (int?)req["type"] ?? 0);
                // The guild's Wonderland tree (guild activity 4): its state, watering, collecting ripe fruits, the week's height rewards.
                case 40061: return new[] { R(40061, TreeInfo(me)) };
                case 40062: return TreeCulture(me, h, (int?)req["type"] ?? 0, (int?)req["cost_id"] ?? 0);
                case 40063: return TreeCollect(me, h);
                case 40064: return TreeReward(me, h, (int?)req["rewardId"] ?? 0);
                // Eat chicken: one meal in each meal time (RewardProxy.SentEatFood).
                case 13200: return EatChicken(a);
                case 13085:
                {
                    var cdk = ((string)req["cdk"] ?? "").Trim();
                    if (!issuedCdkeys.Remove(cdk))   // refused through the tip push (the client has no 13085 listener)
                        return new[] { R(13085, new JObject(), REFUSED), Tip(CdkeyRefusedTip) };
                    var got = Add(h, BAG, CdkeyGift, 1, 1, 0);
                    return new[] { R(13085, new JObject()), Changed(BAG, got) };
                }

                // "Become stronger" (PowerPanel): the character's power as the HUD shows it (13018), and the mount's (26000) and the wing's (27000) as their panels do.
                case 13006:
                {
                    var g = GrowthOf(me);
                    return new[] { R(13006, new JObject { ["powers"] = new JArray(
                        new JObject { ["id"] = 1, ["power"] = Power(me, h) },
                        new JObject { ["id"] = 2, ["power"] = Weigh(me, MountAttrs(me, g)) },
                        new JObject { ["id"] = 3, ["power"] = Weigh(me, WingAttrs(g)) }) }) };
                }

                // Find-back: offline exp (module 0) and the activities of FindBackConfigDataTbl missed today.
                case 13307: return FindBack(s, me, a, h, (int?)req["id"] ?? 0, (int?)req["type"] ?? 1);
                case 13324:
                    a.hang = (byte)(((int?)req["is_hang"] ?? 0) == 1 ? 1 : 0);
                    return new[] { R(13324, new JObject { ["is_hang"] = a.hang }) };

                // Operational and time-limited activities, open today.
                case 20033: return ((int?)req["id"] ?? 0) == GuildPkAct ? new[] { R(20033, TimeAct(a, GuildPkAct)), R(20040, GuildPkInfo(me)) } : new[] { R(20033, TimeAct(a, (int?)req["id"] ?? 0)) };
                case 20034: return TimeActClaim(me, a, h, (int?)req["id"] ?? 0, (int?)req["reward_id"] ?? 0);
                case 20011: return new[] { R(20011, OpenActivities((int?)req["id"] ?? 0, me)) };
                // Opening ranking activities (ActivitycfgTbl: id = type, open/end day counted from the character's creation day).
                case 20002: return new[] { R(20002, new JObject { ["data"] = OpeningCfg((int?)req["type"] ?? 0) }) };
                case 20000: return new[] { R(20000, new JObject { ["data"] = new JArray(Table("ActivitycfgTbl").Select(r => OpeningInfo(me, r))) }) };
                // The teamwork activity (the guild activities' tab): each reward of its time activity as an entry with its goal
                // (the reward's largest condition), the guild's members who donated as progress, and the claim state; 20042 claims one.
                case 20041: return new[] { R(20041, Teamwork(me, a)) };
                case 20042:
                {
                    int id = (int?)req["id"] ?? 0;
                    var rr = Table("TimeActiivtyRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == id);
                    if (rr == null || !Teamwork(me, a)["act_info"].Any(e => (int)e["id"] == id && (int)e["p_state"] == 1))
                        return new[] { R(20041, Teamwork(me, a), REFUSED) };
                    a.timeClaimed.Add(id);
                    var replies = new List<Reply> { R(20041, Teamwork(me, a)) };
                    replies.AddRange(Reward(me, h, rr["rewardGoods"] as JArray, null, 1, "goodsId", "number", "value"));
                    return replies;
                }
                case 13370: return LoginActClaim(me, a, h, req["id"] as JArray);
                case 20003: return new[] { R(20003, Rank((int?)req["type"] ?? 0, me)) };

                // Exchanges and group buy (the festival shop, shop 7, is JobsItems.cs's).
                case 15561: return Compose(me, h, (long?)req["compose_id"] ?? 0, (int?)req["compose_num"] ?? 1);
                case 20053: return PeopleBuy(me, a, h, (int?)req["id"] ?? 0);
                case 20054: return PeopleExchange(a, h);

                // Feedback activities: mount stars (MountActivityCfgTbl, conds = star) and inlaid gems (GemstoneActivityCfgTbl, conds = gems).
                case 26015: return new[] { R(26015, FeedbackGems(me, a)) };
                case 26013: return FeedbackClaim(me, a, h, "MountActivityCfgTbl", (int?)req["id"] ?? 0, 0, 26014);
                case 26016: return FeedbackClaim(me, a, h, "GemstoneActivityCfgTbl", (int?)req["id"] ?? 0, 1000, 26015);

                // Wheels and eggs.
                case 20019: return new[] { R(20019, WheelInfo(a)) };
                case 20018: return WheelStart(me, a, h);
                case 20020: return WheelRefresh(me, a, h, (string)req["cost_type"] ?? "");
                case 20021: return WheelPay(a, h);
                case 20051: return BreakEgg(me, a, h, (int?)req["id"] ?? 0);
                case 20077: return new[] { R(20077, new JObject { ["op"] = (int?)req["op"] ?? 0, ["rewards"] = new JArray(wheelBest.Select(b => b.DeepClone())) }) };
                // The diamond wheel spins once per 1000 diamonds recharged; nothing is ever recharged here.
                case 20072: return new[] { R(code, new JObject { ["id"] = 0, ["num"] = 0 }, REFUSED), R(20071, DiamondWheel()) };
                case 20073: return new[] { R(code, new JObject { ["id"] = 0 }, REFUSED) };
                // Maneki-neko (WheelGoldDataTbl type 2): each stage costs its lv in diamonds and pays back a weighted amount.
                case 20075: return NekoPlay(me, a, h);
                case 20076: return NekoReward(me, a, h);
                // VIP month/year cards (CardConfigTbl) and the weekly recharge rank: a card is held and a rank is earned only by
                // a paid recharge, and payment is never made here, so no card's reward can be claimed.
                case 20012: return new[] { R(20009, CardInfos(), REFUSED) };
                case 20032: return new[] { R(20032, WeekRank(me, h, (int?)req["type"] ?? 0)) };
                // Daily first recharge: a pack is claimable only once recharged today, and nothing is.
                case 20028: return new[] { R(20031, RechargeActs(1, 2, 0), REFUSED) };
                // Recharge rebate (RechargeConsumeActivityConfigTbl type 2): a tier is claimable once the diamonds recharged reach it.
                case 20017: return new[] { R(20016, RechargeRebate(), REFUSED) };
                default: return null;
            }
        }

        // After each request of a character told its activity state: the rows that follow what any part changes (the mount's
        // star and inlaid gems for the feedback rows, the level and main-line stars for the growth gifts, the level, sign-ins
        // and draws for the carnival) are told when they changed, and the request counts as last seen (for offline exp).
        IEnumerable<Reply> Followed(Session s, IEnumerable<Reply> replies)
        {
            var list = replies.ToList();
            if (s.role == null || !greeted.TryGetValue(s, out var since) || since != s.role.lastLogin)
                return list;
            var a = ActsOf(s.role);
            a.lastSeen = Now;
            FeedbackChanged(s, a);
            GrowGiftChanged(s, a);
            var acts = LoginActList(s.role, a);
            var changed = acts.Where(e => !a.loginActSent.Contains(e.ToString(Newtonsoft.Json.Formatting.None))).ToList();
            a.loginActSent = new HashSet<string>(acts.Select(e => e.ToString(Newtonsoft.Json.Formatting.None)));
            if (changed.Count > 0)
                list.Add(R(13368, new JObject { ["activity_data"] = new JArray(changed) }));
            return list;
        }

        const int TeamworkAct = 9;                        // the teamwork time activity (TimeActivityConfigTbl), asked for at each map load
        const long CdkeyGift = 900011;                    // goods a CDKEY gives (GoodscfgTbl row of this part)
        const int CdkeyRefusedTip = 3085;                 // TipsDataTbl row of a code not issued or already redeemed

        // The teamwork activity's entries (20041): its progress is the number of the character's guild's members who donated.
        JObject Teamwork(Role me, Acts a)
        {
            var guild = GuildOf(me.id);
            int done = guild == null ? 0 : guild.members.Count(m => SocialOf(m).donations.Count > 0);
            var team = (JObject)TimeAct(a, TeamworkAct)["time_act_info"];
            var acts = ((JArray)team["rewards"]).Select(r => (int)r["reward_id"]).Select(rid => new
            {
                rid, max = (Table("TimeActiivtyRewardConfigTbl").FirstOrDefault(x => (int?)x["id"] == rid)?["conditions"] as JArray ?? new JArray())
                    .Select(c => int.TryParse((string)c["value"], out var v) ? v : 0).DefaultIfEmpty(0).Max(),
            }).Select(r => new JObject
            {
                ["id"] = r.rid, ["a_state"] = team["status"], ["progress"] = done, ["max"] = r.max,
                ["p_state"] = a.timeClaimed.Contains(r.rid) ? 2 : done >= r.max ? 1 : 0,
            });
            return new JObject { ["act_info"] = new JArray(acts), ["time_act_info"] = team };
        }

        // Pushes what the client waits for after entering the world: draw counts, sign-in, eggs, seven-day login, carnival,
        // online and Wi-Fi gifts, find-back, slot machine, group buy and the time activities running today.
        void Greet(Session s, Acts a)
        {
            var me = s.role;
            if (a.lastSeen > 0)
            {
                a.offline = Math.Max(0, me.lastLogin - a.lastSeen);
                if (a.onlineDay >= a.day)
                    a.onlineBefore += (int)Math.Max(0, a.lastSeen - new DateTimeOffset(a.onlineDay).ToUnixTimeSeconds());
            }
            a.onlineSince = a.onlineDay = DateTime.UtcNow;
            Push(s, 13069, LuckyTimes(a));
            Push(s, 13061, SignState(a));
            Push(s, 20050, new JObject { ["times"] = a.eggTimes });
            a.feedbackSent = "";
            FeedbackChanged(s, a);   // the feedback rows (26014, 26015)
            Push(s, 20071, DiamondWheel());
            Push(s, 20009, CardInfos());
            Push(s, 20031, RechargeActs(1, 2, 0));   // daily first recharge (NewRechargeConsumeActivityConfigTbl 1): running, every pack unpaid
            Push(s, 20030, RechargeActs(2, 3, 4));   // single recharge (2): running, each reward in progress, its daily times left
            Push(s, 20016, RechargeRebate());        // recharge rebate (festival tab 13): running this week, nothing recharged
            Push(s, 20074, new JObject { ["rewards"] = new JArray(a.neko.Select(n => n.DeepClone())) });
            Push(s, 13406, Seven(me, a));
            Push(s, 13367, LoginAct(me, a));
            a.loginActSent = new HashSet<string>(LoginActList(me, a).Select(e => e.ToString(Newtonsoft.Json.Formatting.None)));
            OnlineDue(s, a);
            Push(s, 13100, OnlineRewards(a));   // asked at login only once function 45 is listed, which 31001 tells after 13001
            Push(s, 13102, Wifi(a));
            Push(s, 13308, FindBackInfo(me, a));
            Push(s, 13324, new JObject { ["is_hang"] = a.hang });   // after 13308: its UPDATE_EXP_FIND_VIEW shows the shortcut
            Push(s, 20058, SlotState(a));
            Push(s, 20063, SlotExchangeInfo(a));
            Push(s, 20055, PeopleInfo(a));
            a.growSent = "";
            GrowGiftChanged(s, a);   // the growth gifts (20014)
            foreach (var row in Table("TimeActivityConfigTbl"))
                Push(s, 20033, TimeAct(a, (int)row["id"]));
            Push(s, 20040, GuildPkInfo(me));
            Push(s, 20045, GuildPowerContest(me));
        }

        static int Weighted(Random rnd, IList<int> weights)
        {
            int total = weights.Sum(w => Math.Max(0, w));
            if (total <= 0)
                return weights.Count == 0 ? -1 : rnd.Next(weights.Count);
            int roll = rnd.Next(total);
            for (int i = 0; i < weights.Count; i++)
            {
                roll -= Math.Max(0, weights[i]);
                if (roll < 0)
                    return i;
            }
            return weights.Count - 1;
        }

        static string CareerKey(Role r, string prefix) => prefix + (r.career == 200 ? "Magic" : r.career == 300 ? "Taoist" : "Warrior");

        long Have(Holdings h, string currency) => currency == "gold" ? h.gold : currency == "bind_gold" ? h.bindGold : currency == "coin" ? h.coin : 0;

        int GoodsCount(Holdings h, long goodsId) => h.goods.Where(g => g.location == BAG && g.goodsId == goodsId).Sum(g => g.total);

        // ---- lucky draw ----

        JObject LuckyTimes(Acts a) => new JObject
        {
            ["times"] = new JArray(Table("LuckyConfigTbl").Select(r => (int)r["id"]).Select(id => new JObject
            {
                ["id"] = id, ["times"] = a.luckyUsed.TryGetValue(id, out var n) ? n : 0, ["cd"] = a.luckyCd.TryGetValue(id, out var cd) ? cd : 0,
            })),
        };

        IEnumerable<Reply> LuckyDraw(Role me, Acts a, Holdings h, int id)
        {
            var row = Table("LuckyConfigTbl").FirstOrDefault(r => (int?)r["id"] == id);
            var refused = new[] { R(13065, new JObject { ["result"] = REFUSED, ["type"] = id, ["item"] = new JArray() }) };
            if (row == null || me.level < ((int?)row["minLv"] ?? 0) || me.level > ((int?)row["maxLv"] ?? 255))
                return refused;
            var replies = new List<Reply>();
            int used = a.luckyUsed.TryGetValue(id, out var u) ? u : 0;
            int cd = a.luckyCd.TryGetValue(id, out var c) ? c : 0;
            string paid = "free";
            if (used < ((int?)row["costFree"]?["times"] ?? 0) && cd <= Now)
            {
                a.luckyUsed[id] = used + 1;
                a.luckyCd[id] = (int)Now + ((int?)row["costFree"]?["cd"] ?? 0);
            }
            else
            {
                var goods = (row["costGoods"] as JArray ?? new JArray()).FirstOrDefault(g => GoodsCount(h, (int)g["type"]) >= (int)g["num"]);
                var money = (row["costCurrency"] as JArray ?? new JArray()).FirstOrDefault(m => Have(h, (string)m["currency"]) >= (int)m["num"]);
                if (goods != null)
                    replies.Add(Changed(BAG, Take(h, (int)goods["type"], (int)goods["num"])));
                else if (money != null && Pay(h, (string)money["currency"], (int)money["num"]))
                    replies.Add(Money(me, h));
                else
                    return refused;
                paid = goods != null ? "goods" : (string)money["currency"];
            }
            var won = new JArray();
            var moved = new List<Goods>();
            for (int i = 0; i < Math.Max(1, (int?)row["times"] ?? 1); i++)
            {
                var pick = LuckyPick(me, (int?)row["type"] ?? 0);
                if (pick == 0)
                    continue;
                won.Add(new JObject { ["type"] = pick, ["num"] = 1 });
                // Into the bag (the client shows no lucky bag); a prize the full bag cannot take waits in the lucky bag (13073).
                var g = Add(h, BAG, pick, 1, 1, 0);
                if (g != null)
                    moved.Add(g);
                else
                    a.luckyBag.Add(new[] { pick, 1 });
            }
            if (moved.Count > 0)
                replies.Add(Changed(BAG, moved.Distinct().ToArray()));
            a.luckyPoints += LuckyPointsPerDraw * won.Count;
            a.draws[paid] = (a.draws.TryGetValue(paid, out var drawn) ? drawn : 0) + won.Count;
            Deed(me, a, "lucky", won.Count);
            replies.Insert(0, R(13065, new JObject { ["result"] = 0, ["type"] = id, ["item"] = won }));
            replies.Add(R(13069, LuckyTimes(a)));
            return replies;
        }

        // The prizes a character drew (the lucky boards), all or those of draws paid so.
        int Drawn(Role r, params string[] paid) => acts.TryGetValue(r.id, out var a) ? a.draws.Where(d => paid.Length == 0 || paid.Contains(d.Key)).Sum(d => d.Value) : 0;

        // One prize of a box type: its shown items for the career and level (the first tier whose lv is above the level, as the box's
        // prize list shows), weighted by DataLuckyExtraItemTbl's rates (row id = box type).
        int LuckyPick(Role me, int type)
        {
            var baseRow = Table("LuckyBaseConfigTplTbl").FirstOrDefault(r => (int?)r["type"] == type);
            var shown = (baseRow?[CareerKey(me, "showItem")] as JArray ?? new JArray()).FirstOrDefault(x => me.level < ((int?)x["lv"] ?? 0));
            var items = (shown?["itemlist"] as JArray ?? new JArray()).Select(x => (int)x).ToList();
            if (items.Count == 0)
                return 0;
            var extra = Table("DataLuckyExtraItemTbl").FirstOrDefault(r => (int?)r["id"] == type);
            string key = me.career == 200 ? "mItem" : me.career == 300 ? "tItem" : "wItem";
            var rates = items.Select((_, i) => (extra?[key] as JArray ?? new JArray()).Where(x => (int?)x["index"] == i).Sum(x => (int?)x["rate"] ?? 0)).ToList();
            return items[Weighted(luck, rates)];
        }

        IEnumerable<Reply> LuckyExchange(Role me, Acts a, Holdings h, int id)
        {
            var row = Table("DataLuckyExchangeTbl").FirstOrDefault(r => (int?)r["id"] == id);
            int points = (int?)row?["points"] ?? 0;
            if (row == null || a.luckyPoints < points || me.level < ((int?)row["lvMin"] ?? 0) || me.level > ((int?)row["lvMax"] ?? 255))
                return new[] { R(13066, new JObject { ["result"] = REFUSED }) };
            var g = Add(h, BAG, (int)row["item"]["type"], (int)row["item"]["num"], 1, 0);
            if (g == null)
                return new[] { R(13066, new JObject { ["result"] = REFUSED }) };
            a.luckyPoints -= points;
            return new[] { R(13066, new JObject { ["result"] = 0 }), Changed(BAG, g) };
        }

        // Takes goods won by draws out of the lucky bag into the bag.
        IEnumerable<Reply> LuckyTake(Acts a, Holdings h, JArray items)
        {
            var moved = new List<Goods>();
            foreach (var it in items)
            {
                int type = (int?)it["type"] ?? 0, num = (int?)it["num"] ?? 0;
                var held = a.luckyBag.FirstOrDefault(x => x[0] == type && x[1] >= num);
                var g = held == null || num <= 0 ? null : Add(h, BAG, type, num, 1, 0);
                if (g == null)
                    continue;
                held[1] -= num;
                if (held[1] == 0)
                    a.luckyBag.Remove(held);
                moved.Add(g);
            }
            var replies = new List<Reply> { R(13073, new JObject { ["result"] = moved.Count > 0 ? 0 : REFUSED }) };
            if (moved.Count > 0)
                replies.Add(Changed(BAG, moved.ToArray()));
            return replies;
        }

        // ---- eat chicken ----

        // The meal times EatChickenView shows (settings.mealHours: 12:00-14:00, 18:00-20:00, the stand-in's clock). The meal's
        // stamina has no field in the client's PlayerAllInfo (13018 index 16 'sta' would be skipped), so a meal is only recorded.
        int[][] MealHours => settings.mealHours;

        // The start of the meal time now open, 0 outside them.
        int MealStart()
        {
            var meal = MealHours.FirstOrDefault(m => DateTime.UtcNow.Hour >= m[0] && DateTime.UtcNow.Hour < m[1]);
            return meal == null ? 0 : Today0 + meal[0] * 3600;
        }

        // RewardManager shows the meal prompt while a meal time is open (open_time) and the last meal is older (timestamp).
        JObject ChickenInfo(Acts a) => new JObject { ["timestamp"] = a.chickenAte, ["open_time"] = MealStart() };

        readonly HashSet<Session> mealTimed = new HashSet<Session>();     // sessions whose meal times today are already timed

        // The meal state goes with the world-entry pushes that follow the scene load (12903, JobsQuests.cs: while the scene
        // loads the client drops the prompt); a meal time that opens while the character plays is pushed then.
        Reply MealState(Session s)
        {
            MealDue(s, ActsOf(s.role));
            return R(13201, ChickenInfo(ActsOf(s.role)));
        }

        void MealDue(Session s, Acts a)
        {
            if (!mealTimed.Add(s))
                return;
            foreach (var m in MealHours)
            {
                long wait = Today0 + m[0] * 3600L - Now;
                if (wait > 0)
                    After(wait * 1000 + 500, () => { if (sessions.Contains(s)) Push(s, 13201, ChickenInfo(a)); });
            }
        }

        IEnumerable<Reply> EatChicken(Acts a)
        {
            int start = MealStart();
            if (start == 0 || a.chickenAte >= start)
                return new[] { R(13201, ChickenInfo(a), REFUSED) };
            a.chickenAte = Now;
            return new[] { R(13201, ChickenInfo(a)) };
        }

        // ---- growth gifts ----

        // GrowGiftDataTbl has one gift per ActivityGrowUpGiftType (the client's two kinds): type 1 (UP_LEVEL) is due from
        // GrowGiftLevel, type 2 (ALL_STAR) once every main-line stage of chapter GrowGiftChapter is cleared with GrowGiftStars
        // stars. State 0 = not yet, 1 = due (GrowAwardState.CAN_GET), 2 = claimed.
        const int GrowGiftLevel = 30, GrowGiftChapter = 1, GrowGiftStars = 3;

        bool GrowGiftDue(Role r, int type)
        {
            if (type == 1)
                return r.level >= GrowGiftLevel;
            if (type != 2)
                return false;
            var best = mainLineBest.TryGetValue(r.id, out var b) ? b : new Dictionary<int, (int star, int time)>();
            // The chapter's stages run on from its first dungeon id, the chapter's number, for its map's stage count (as DungeonsManager lays them out).
            int count = ((JArray)Table("MainLineDungeonAwardTbl").First(c => (int)c["chapter"] == GrowGiftChapter)["mapLu"]).Count;
            var stages = Table("DungeonTbl").Where(d => (int)d["type"] == MainLineType && (int)d["dungeonId"] >= GrowGiftChapter && (int)d["dungeonId"] < GrowGiftChapter + count).Select(d => (int)d["dungeonId"]).ToList();
            return stages.Count > 0 && stages.All(id => best.TryGetValue(id, out var c) && c.star >= GrowGiftStars);
        }

        JObject GrowGifts(Role r, Acts a) => new JObject
        {
            ["state"] = new JArray(Table("GrowGiftDataTbl").Select(g => new JObject
            {
                ["type"] = (int)g["type"], ["id"] = (int)g["id"],
                ["state"] = a.growClaimed.Contains((int)g["type"]) ? 2 : GrowGiftDue(r, (int)g["type"]) ? 1 : 0,
            })),
        };

        void GrowGiftChanged(Session s, Acts a)
        {
            string now = GrowGifts(s.role, a).ToString();
            if (now == a.growSent)
                return;
            a.growSent = now;
            Push(s, 20014, GrowGifts(s.role, a));
        }

        // 20015 has no reply of its own: the new state (20014) follows, with the goods; a gift not due or taken is refused.
        IEnumerable<Reply> GrowGiftClaim(Role me, Acts a, Holdings h, int type)
        {
            var row = Table("GrowGiftDataTbl").FirstOrDefault(g => (int)g["type"] == type);
            if (row == null || a.growClaimed.Contains(type) || !GrowGiftDue(me, type))
                return new[] { R(20014, GrowGifts(me, a), REFUSED) };
            a.growClaimed.Add(type);
            var got = (row["reward"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (long)g["type"], (int)g["num"], (int?)g["isBind"] ?? 1, 0)).ToArray();
            a.growSent = GrowGifts(me, a).ToString();
            return new[] { Changed(BAG, got), R(20014, GrowGifts(me, a)) };
        }

        // ---- the guild's Wonderland tree ----

        // The tree grows with its guild: its level is the guild's level (the DataGuildTree* rows by level). A member waters it (40062)
        // with coin, diamonds or a dew (the level's DataGuildTreeTbl row of cost type 1 coin, 2 gold, 3 goods) as many times a day as
        // DataGuildTreeFruitNumMaxTbl gives; each watering adds the row's height to the tree and to this week's height and grows the
        // member's fruits (fruitNum picked by their ration, and needFruits), up to the level's number. A fruit ripens after its
        // DataGuildTreeFruitTbl time and is collected (40063) for its goods, currency and guild contribution. Each member claims the
        // week's height rewards (DataGuildTreeWeekRewardTbl) once a week (40064). Every change is told as 40061.
        class Tree { public int height, weekHeight; public DateTime week; }
        class TreeCare
        {
            public DateTime day, week;                                                // the day the waterings count for, the week the rewards do
            public int coin, gold, goods;                                             // waterings today by cost type
            public readonly HashSet<int> rewards = new HashSet<int>();                // week rewards claimed this week
            public readonly List<JObject> fruits = new List<JObject>();               // GuildTreeFruitsInfo: id (place), fruit_id, time (ripe, server seconds)
            public int nextFruit = 1;
        }
        readonly Dictionary<long, Tree> trees = new Dictionary<long, Tree>();           // by guild id
        readonly Dictionary<long, TreeCare> treeCare = new Dictionary<long, TreeCare>(); // by character id

        static DateTime WeekStart => DateTime.UtcNow.Date.AddDays(-(((int)DateTime.UtcNow.DayOfWeek + 6) % 7));

        Tree TreeOf(Guild g)
        {
            if (!trees.TryGetValue(g.id, out var t))
                trees[g.id] = t = new Tree { week = WeekStart };
            if (t.week != WeekStart)
            {
                t.week = WeekStart;
                t.weekHeight = 0;
            }
            return t;
        }

        TreeCare CareOf(Role r)
        {
            if (!treeCare.TryGetValue(r.id, out var c))
                treeCare[r.id] = c = new TreeCare { day = DateTime.UtcNow.Date, week = WeekStart };
            if (c.day != DateTime.UtcNow.Date)
            {
                c.day = DateTime.UtcNow.Date;
                c.coin = c.gold = c.goods = 0;
            }
            if (c.week != WeekStart)
            {
                c.week = WeekStart;
                c.rewards.Clear();
            }
            return c;
        }

        // A character with no guild has no tree: level 0, nothing to water.
        JObject TreeInfo(Role me)
        {
            var g = GuildOf(me.id);
            var t = g == null ? new Tree() : TreeOf(g);
            var c = CareOf(me);
            int level = g == null ? 0 : g.level;
            var max = Table("DataGuildTreeFruitNumMaxTbl").FirstOrDefault(m => (int)m["lv"] == level);
            int Left(string field, int used) => Math.Max(0, ((int?)max?[field] ?? 0) - used);
            return new JObject
            {
                ["info"] = new JObject
                {
                    ["level"] = level, ["height"] = t.height, ["week_height"] = t.weekHeight,
                    ["diamond_surplus_times"] = Left("diamondCaltureMaxTimes", c.gold), ["coin_surplus_times"] = Left("coinCaltureMaxTimes", c.coin),
                    ["goods_surplus_times"] = Left("goodsCaltureMaxTimes", c.goods),
                    ["rewards"] = new JArray(Table("DataGuildTreeWeekRewardTbl").Select(w => new JObject
                    {
                        ["rewrad_id"] = (int)w["id"],
                        ["status"] = c.rewards.Contains((int)w["id"]) ? 2 : g != null && t.weekHeight >= (int)w["height"] ? 1 : 0,
                    })),
                    ["fruits"] = new JArray(c.fruits.Select(f => f.DeepClone())),
                },
            };
        }

        IEnumerable<Reply> TreeCulture(Role me, Holdings h, int type, int costId)
        {
            var g = GuildOf(me.id);
            var c = CareOf(me);
            var row = g == null ? null : Table("DataGuildTreeTbl").FirstOrDefault(r => (int)r["level"] == g.level && (int)r["costType"] == type && (int)r["costId"] == costId);
            var max = g == null ? null : Table("DataGuildTreeFruitNumMaxTbl").FirstOrDefault(m => (int)m["lv"] == g.level);
            int used = type == 1 ? c.coin : type == 2 ? c.gold : c.goods;
            string times = type == 1 ? "coinCaltureMaxTimes" : type == 2 ? "diamondCaltureMaxTimes" : "goodsCaltureMaxTimes";
            var need = (row?["needFruits"] as JArray ?? new JArray()).SelectMany(n => Enumerable.Repeat((int)n["type"], (int)n["num"])).ToList();
            if (row == null || max == null || used >= (int)max[times] || c.fruits.Count + (int)row["fruitNum"] + need.Count > (int)max["num"])
                return new[] { R(40061, TreeInfo(me), REFUSED) };
            var replies = new List<Reply>();
            if (type == 3)
            {
                var taken = Take(h, costId, (int)row["num"]);
                if (taken == null)
                    return new[] { R(40061, TreeInfo(me), REFUSED) };
                replies.Add(Changed(BAG, taken));
            }
            else if (!Pay(h, type == 1 ? "coin" : "gold", (int)row["num"]))
                return new[] { R(40061, TreeInfo(me), REFUSED) };
            else
                replies.Add(Money(me, h));
            if (type == 1) c.coin++; else if (type == 2) c.gold++; else c.goods++;
            var t = TreeOf(g);
            t.height += (int)row["height"];
            t.weekHeight += (int)row["height"];
            var kinds = (row["fruits"] as JArray ?? new JArray()).ToList();
            for (int i = 0; i < (int)row["fruitNum"] && kinds.Count > 0; i++)
                need.Add((int)kinds[Math.Max(0, Weighted(luck, kinds.Select(k => (int)k["ration"]).ToList()))]["type"]);
            foreach (int kind in need)
            {
                var cfg = Table("DataGuildTreeFruitTbl").FirstOrDefault(f => (int)f["id"] == kind);
                c.fruits.Add(new JObject { ["id"] = c.nextFruit++, ["fruit_id"] = kind, ["time"] = Now + ((int?)cfg?["time"] ?? 0) });
            }
            // Everyone in the guild sees the tree grow.
            foreach (long member in g.members.Where(m => m != me.id))
                PushTo(member, 40061, TreeInfo(RoleById(member)));
            replies.Add(R(40061, TreeInfo(me)));
            return replies;
        }

        IEnumerable<Reply> TreeCollect(Role me, Holdings h)
        {
            var c = CareOf(me);
            var ripe = c.fruits.Where(f => (long)f["time"] <= Now).ToList();
            if (GuildOf(me.id) == null || ripe.Count == 0)
                return new[] { R(40061, TreeInfo(me), REFUSED) };
            var got = new List<Goods>();
            var st = SocialOf(me.id);
            foreach (var f in ripe)
            {
                c.fruits.Remove(f);
                var cfg = Table("DataGuildTreeFruitTbl").FirstOrDefault(r => (int)r["id"] == (int)f["fruit_id"]);
                foreach (var goods in cfg?["goods"] as JArray ?? new JArray())
                    got.Add(Add(h, BAG, (long)goods["goodsId"], (int)goods["num"], (int?)goods["bind"] ?? 1, 0));
                foreach (var cur in cfg?["currency"] as JArray ?? new JArray())
                    Earn(h, (string)cur["type"], (int)cur["price"]);
                foreach (var cur in (cfg?["guildCurrency"] as JArray ?? new JArray()).Where(x => (string)x["type"] == "donate"))
                    st.donate += (int)cur["price"];
            }
            return new[]
            {
                Changed(BAG, got.Distinct().ToArray()), Money(me, h),
                Contribution(me), R(40061, TreeInfo(me)),
            };
        }

        IEnumerable<Reply> TreeReward(Role me, Holdings h, int id)
        {
            var g = GuildOf(me.id);
            var c = CareOf(me);
            var row = Table("DataGuildTreeWeekRewardTbl").FirstOrDefault(w => (int)w["id"] == id);
            if (g == null || row == null || c.rewards.Contains(id) || TreeOf(g).weekHeight < (int)row["height"])
                return new[] { R(40061, TreeInfo(me), REFUSED) };
            c.rewards.Add(id);
            var got = (row["rewards"] as JArray ?? new JArray()).Select(r => Add(h, BAG, (long)r["goodsId"], (int)r["num"], (int?)r["bind"] ?? 1, 0)).ToArray();
            return new[] { Changed(BAG, got), R(40061, TreeInfo(me)) };
        }

        // ---- slot machine ----

        JObject SlotState(Acts a) => new JObject
        {
            ["time"] = 0, ["times"] = a.slotTimes, ["max_times"] = SlotMaxTimes, ["reward"] = a.slotReward, ["fashions"] = new JArray(),
        };

        // Each exchange row's materials are slot prizes (DataOneArmBanditTbl ids, as PointShopItem shows them): taking one counts.
        JObject SlotExchangeInfo(Acts a) => new JObject
        {
            ["point"] = a.slotPoints,
            ["progress"] = new JArray(Table("DataOneArmBanditExchangeTbl").Where(r => (r["materials"] as JArray)?.Count > 0).Select(r => new JObject
            {
                ["id"] = (int)r["id"],
                ["progress"] = new JArray(((JArray)r["materials"]).Select(m => new JObject
                {
                    ["type"] = (int)m["type"], ["num"] = Math.Min((int)m["num"], a.slotWon.TryGetValue((int)m["type"], out var n) ? n : 0), ["max"] = (int)m["num"],
                })),
            })),
        };

        IEnumerable<Reply> SlotSpin(Role me, Acts a, Holdings h)
        {
            var cost = Table("DataConstantTbl").FirstOrDefault()?["gambleCost"];
            var rows = Table("DataOneArmBanditTbl");
            int costId = (int?)cost?["type"] ?? 0, costNum = (int?)cost?["num"] ?? 1;
            if (rows.Count == 0 || a.slotReward != 0 || a.slotTimes >= SlotMaxTimes || GoodsCount(h, costId) < costNum)
                return new[] { R(20058, SlotState(a), REFUSED) };
            var paid = Take(h, costId, costNum);
            var row = rows[Weighted(luck, rows.Select(r => (int?)r["weight"] ?? 0).ToList())];
            a.slotTimes++;
            a.slotReward = (int)row["id"];
            Deed(me, a, "slot");
            return new[] { Changed(BAG, paid), R(20058, SlotState(a)) };
        }

        IEnumerable<Reply> SlotClaim(Acts a, Holdings h)
        {
            var row = Table("DataOneArmBanditTbl").FirstOrDefault(r => (int?)r["id"] == a.slotReward);
            if (row == null)
                return new[] { R(20058, SlotState(a), REFUSED) };
            a.slotReward = 0;
            a.slotPoints += (int?)row["point"] ?? 0;
            a.slotWon[(int)row["id"]] = (a.slotWon.TryGetValue((int)row["id"], out var won) ? won : 0) + 1;
            // reward: num1 goods id, num2 count, num3 bind.
            var g = Add(h, BAG, (int?)row["reward"]?["num1"] ?? 0, (int?)row["reward"]?["num2"] ?? 1, (int?)row["reward"]?["num3"] ?? 1, 0);
            return new[] { R(20057, new JObject()), Changed(BAG, g), R(20058, SlotState(a)), R(20063, SlotExchangeInfo(a)) };
        }

        IEnumerable<Reply> SlotExchange(Acts a, Holdings h, int id)
        {
            var row = Table("DataOneArmBanditExchangeTbl").FirstOrDefault(r => (int?)r["id"] == id);
            int points = (int?)row?["point"] ?? 0;
            var mats = (row?["materials"] as JArray ?? new JArray()).ToList();
            if (row == null || a.slotPoints < points || mats.Any(m => (a.slotWon.TryGetValue((int)m["type"], out var n) ? n : 0) < (int)m["num"]))
                return new[] { R(20063, SlotExchangeInfo(a), REFUSED) };
            var g = Add(h, BAG, (int)row["reward"]["type"], (int)row["reward"]["num"], (int?)row["reward"]["isBind"] ?? 1, 0);
            if (g == null)
                return new[] { R(20063, SlotExchangeInfo(a), REFUSED) };
            a.slotPoints -= points;
            foreach (var m in mats)
                a.slotWon[(int)m["type"]] -= (int)m["num"];
            return new[] { R(20064, new JObject()), Changed(BAG, g), R(20063, SlotExchangeInfo(a)) };
        }

        // ---- vitality ----

        // A row's deed and count, from liveness.conds "deed:count".
        static (string deed, int count) LivenessCond(JObject row)
        {
            var parts = ((string)row["liveness"]?["conds"] ?? "").Split(':');
            return (parts[0], parts.Length > 1 && int.TryParse(parts[1], out var n) ? n : 1);
        }

        JObject Liveness(Acts a)
        {
            var rows = Table("LivenessConfigTbl");
            int points = 0;
            var rewards = new JArray();
            var tasks = new JArray();
            foreach (var row in rows)
            {
                var (deed, count) = LivenessCond(row);
                int done = Math.Min(count, DeedCount(a, deed));
                int id = (int)row["id"];
                if (done >= count)
                    points += (int?)row["liveness"]?["value"] ?? 0;
                rewards.Add(new JObject { ["index"] = id, ["status"] = a.livenessClaimed.Contains(id) ? 2 : done >= count ? 1 : 0, ["no"] = (int?)row["no"] ?? 0 });
                tasks.Add(new JObject { ["index"] = id, ["src"] = done, ["dest"] = count, ["name"] = (string)row["name"] ?? "" });
            }
            return new JObject { ["liveness"] = points, ["reward_infos"] = rewards, ["task_infos"] = tasks };
        }

        IEnumerable<Reply> LivenessClaim(Role me, Acts a, Holdings h, int id, int twice)
        {
            var row = Table("LivenessConfigTbl").FirstOrDefault(r => (int?)r["id"] == id);
            if (row == null || a.livenessClaimed.Contains(id))
                return new[] { R(13083, Liveness(a), REFUSED) };
            var (deed, count) = LivenessCond(row);
            if (DeedCount(a, deed) < count)
                return new[] { R(13083, Liveness(a), REFUSED) };
            var replies = new List<Reply>();
            int times = 1;
            if (twice == 1)
            {
                var costs = (row["doubleCost"] as JArray ?? new JArray()).ToList();
                if (costs.Any(c => Have(h, (string)c["currency"]) < (int)c["value"]))
                    return new[] { R(13083, Liveness(a), REFUSED) };
                foreach (var c in costs)
                    Pay(h, (string)c["currency"], (int)c["value"]);
                times = 2;
            }
            a.livenessClaimed.Add(id);
            replies.AddRange(Reward(me, h, row["rewardGoods"] as JArray, (row["rewardCurrency"] as JArray ?? new JArray()).SelectMany(c => c["currency"] as JArray ?? new JArray()), times, "goodsId", "number", "value"));
            replies.Insert(0, R(13083, Liveness(a)));
            return replies;
        }

        // Puts reward goods into the bag and adds reward currencies; answers the bag and money pushes.
        IEnumerable<Reply> Reward(Role me, Holdings h, JArray goods, IEnumerable<JToken> money, int times, string idKey, string numKey, string valueKey)
        {
            var got = (goods ?? new JArray()).Select(g => Add(h, BAG, (long?)g[idKey] ?? 0, ((int?)g[numKey] ?? 1) * times, (int?)g["bind"] ?? 1, 0)).Where(g => g != null).ToArray();
            bool paid = false;
            foreach (var m in money ?? Enumerable.Empty<JToken>())
            {
                long v = ((long?)m[valueKey] ?? 0) * times;
                switch ((string)m["currency"])
                {
                    case "coin": h.coin += v; paid = true; break;
                    case "gold": h.gold += v; paid = true; break;
                    case "bind_gold": h.bindGold += v; paid = true; break;
                }
            }
            var replies = new List<Reply>();
            if (got.Length > 0)
                replies.Add(Changed(BAG, got));
            if (paid)
                replies.Add(Money(me, h));
            return replies;
        }

        // ---- online and wifi gifts ----

        // The online-gift steps: the rewards of the festival row that shows OnlineGiftView (their conditions' value = minutes online).
        List<JObject> OnlineSteps()
        {
            var act = Table("OperateActivityConfigTbl").FirstOrDefault(r => ((string)r["address"]?["panel"] ?? "").Contains("OnlineGift"));
            var ids = (act?["rewards"] as JArray ?? new JArray()).Select(x => (int)x).ToList();
            return ids.Select(id => Table("OperateActivityRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == id)).Where(r => r != null).ToList();
        }

        static int StepMinutes(JObject step) => (step["conditions"] as JArray ?? new JArray()).Select(c => (int?)c["value"] ?? 0).DefaultIfEmpty(0).Max();

        JObject OnlineGift(Acts a)
        {
            var steps = OnlineSteps();
            if (a.onlineStep >= steps.Count)
                return new JObject { ["index"] = 0, ["is_all"] = 1, ["remaining_time"] = 0 };
            var step = steps[a.onlineStep];
            int left = StepMinutes(step) * 60 - (int)(DateTime.UtcNow - a.onlineSince).TotalSeconds;
            return new JObject { ["index"] = (int)step["id"], ["is_all"] = 0, ["remaining_time"] = Math.Max(0, left) };
        }

        IEnumerable<Reply> OnlineClaim(Role me, Acts a, Holdings h)
        {
            var steps = OnlineSteps();
            var state = OnlineGift(a);
            if (a.onlineStep >= steps.Count || (int)state["remaining_time"] > 0)
                return new[] { R(20023, new JObject { ["status"] = 0 }, REFUSED), R(20022, state) };
            var step = steps[a.onlineStep];
            a.onlineStep++;
            a.onlineSince = DateTime.UtcNow;
            Deed(me, a, "online");
            var replies = new List<Reply> { R(20023, new JObject { ["status"] = 1 }) };
            replies.AddRange(Reward(me, h, step["rewardGoods"] as JArray, step["rewardCurrency"] as JArray, 1, "goodsId", "number", "value"));
            replies.Add(R(20022, OnlineGift(a)));
            return replies;
        }

        JObject Wifi(Acts a) => new JObject
        {
            ["status"] = a.wifiTaken ? 1 : 0,
            ["reward"] = new JArray(Table("OnlineAwardCfgTbl").Where(r => (int?)r["index"] == 0).SelectMany(r => r["reward"] as JArray ?? new JArray())
                .Select(g => new JObject { ["g"] = (int?)g["goodsid"] ?? 0, ["n"] = (int?)g["number"] ?? 1, ["b"] = (int?)g["bind"] ?? 1, ["r"] = 0 })),
        };

        int OnlineToday(Acts a) => (int)(DateTime.UtcNow - (a.onlineDay > a.day ? a.onlineDay : a.day)).TotalSeconds + a.onlineBefore;

        JObject OnlineRewards(Acts a) => new JObject
        {
            ["times"] = OnlineToday(a),
            ["reward"] = new JArray(Table("OnlineAwardCfgTbl").Select(r => new JObject
            {
                ["id"] = (int)r["id"], ["status"] = a.onlineTaken.Contains((int)r["id"]) ? 2 : OnlineToday(a) >= ((int?)r["time"] ?? 0) ? 1 : 0,
                ["end_time"] = (int)Now + Math.Max(0, ((int?)r["time"] ?? 0) - OnlineToday(a)),
            })),
        };

        readonly HashSet<Session> onlineTimed = new HashSet<Session>();   // sessions whose due steps are already timed

        // Pushes the online state again when each step still to come is due (the client asks only at login).
        void OnlineDue(Session s, Acts a)
        {
            if (!onlineTimed.Add(s))
                return;
            foreach (var row in Table("OnlineAwardCfgTbl"))
            {
                int wait = ((int?)row["time"] ?? 0) - OnlineToday(a);
                if (wait > 0)
                    After(wait * 1000L + 500, () => { if (sessions.Contains(s)) Push(s, 13100, OnlineRewards(a)); });
            }
        }

        IEnumerable<Reply> OnlineRewardClaim(Role me, Acts a, Holdings h, int id)
        {
            var row = Table("OnlineAwardCfgTbl").FirstOrDefault(r => (int?)r["id"] == id);
            if (row == null || a.onlineTaken.Contains(id) || OnlineToday(a) < ((int?)row["time"] ?? 0))
                return new[] { R(13101, new JObject { ["result"] = REFUSED }), R(13100, OnlineRewards(a)) };
            a.onlineTaken.Add(id);
            var replies = new List<Reply> { R(13101, new JObject { ["result"] = 0 }) };
            replies.AddRange(Reward(me, h, row["reward"] as JArray, null, 1, "goodsid", "number", "value"));
            replies.Add(R(13100, OnlineRewards(a)));
            return replies;
        }

        // ---- opening ranking activities (ActivityPanel's seven-day page) ----

        JObject OpeningCfg(int type)
        {
            var row = Table("ActivitycfgTbl").FirstOrDefault(r => (int?)r["id"] == type);
            return new JObject
            {
                ["type"] = type,
                ["rewards"] = new JArray((row?["rewards"] as JArray ?? new JArray()).Select((w, i) => new JObject
                {
                    ["reward_cfg_index"] = i + 1, ["reward_cfg_conds"] = (string)w["condsParm"] ?? "",
                    ["reward_cfg_data"] = new JArray((w["rewardData"] as JArray ?? new JArray()).Select(g => new JObject { ["goodsid"] = g["goodsid"], ["goodsnum"] = g["num"] })),
                })),
                ["active_reward"] = new JArray(),
            };
        }

        // validConds.key says what is ranked: 1 = days logged in, 2 = level. Ranked among the characters online and me.
        int OpeningScore(Role r, JToken row) => (int?)row["validConds"]?["key"] == 1 ? ActsOf(r).loginDays.Count : r.level;

        JObject OpeningInfo(Role me, JToken row)
        {
            long open = new DateTimeOffset(DateTimeOffset.FromUnixTimeSeconds(me.createTime).UtcDateTime.Date).ToUnixTimeSeconds();
            long begin = open + (((int?)row["openConds"]?["value"] ?? 1) - 1) * 86400L, end = open + ((int?)row["endConds"]?["value"] ?? 7) * 86400L;
            var ranked = sessions.Select(o => o.role).Where(r => r != null && r.id != me.id).Distinct().Append(me)
                .OrderByDescending(r => OpeningScore(r, row)).ThenBy(r => r.id).ToList();
            return new JObject
            {
                ["type"] = (int)row["id"], ["name"] = (string)row["name"],
                ["begin_time"] = begin, ["end_time"] = end,
                ["status"] = Now < begin ? 4 : Now < end ? 1 : 3,
                ["rank_me"] = ranked.IndexOf(me) + 1, ["rank_data"] = OpeningScore(me, row),
                ["max_rank"] = 1, ["max_rank_name"] = ranked[0].name, ["max_rank_data"] = OpeningScore(ranked[0], row),
                ["rewards"] = new JArray(), ["active_reward"] = new JArray(),
            };
        }

        // ---- login gifts ----

        JObject LoginGifts(Role me, Acts a) => new JObject
        {
            ["first_login_current_day"] = (short)((DateTime.UtcNow.Date - DateTimeOffset.FromUnixTimeSeconds(me.createTime).UtcDateTime.Date).TotalDays + 1),
            ["current_day"] = (short)a.loginDays.Count,
            // Every gift day of the table: claimed (2), reached (1) or still to come (0); a day whose
            // row is a big gift (spree "1") is marked, as the exit panel looks for the next one.
            ["login_reward_data"] = new JArray(Table("LoginRewardConfigTbl").Select(r => (int)r["id"]).OrderBy(d => d).Select(d => new JObject
            {
                ["day"] = d, ["status"] = a.loginClaimed.Contains(d) ? 2 : d <= a.loginDays.Count ? 1 : 0,
                ["spree"] = (string)Table("LoginRewardConfigTbl").First(r => (int)r["id"] == d)["spree"]?["spree"] == "1" ? 1 : 0,
            })),
        };

        IEnumerable<Reply> LoginGiftClaim(Role me, Acts a, Holdings h, int day)
        {
            var row = Table("LoginRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == day);
            if (row == null || day < 1 || day > a.loginDays.Count || !a.loginClaimed.Add(day))
                return new[] { R(13108, LoginGifts(me, a), REFUSED) };
            var replies = new List<Reply> { R(13108, LoginGifts(me, a)) };
            replies.AddRange(Reward(me, h, row["rewardGoods"] as JArray, (row["rewardCurrency"] as JArray ?? new JArray()).SelectMany(c => c["currency"] as JArray ?? new JArray()), 1, "goodsId", "number", "value"));
            return replies;
        }

        JObject Seven(Role me, Acts a) => new JObject
        {
            ["id"] = Math.Min(7, a.loginDays.Count),
            ["info"] = new JArray(Table("DataLoginSevenTbl").Select(r => new JObject { ["id"] = (int)r["id"], ["is_receive"] = a.sevenClaimed.Contains((int)r["id"]) ? 1 : 0 })),
        };

        IEnumerable<Reply> SevenClaim(Role me, Acts a, Holdings h, int id)
        {
            var row = Table("DataLoginSevenTbl").FirstOrDefault(r => (int?)r["id"] == id);
            // limit.condition: 1 = level (OpenServerCondition.Level), otherwise (4, DayWelfare) the login day reached.
            bool reached = row != null && ((int?)row["limit"]?["condition"] == 1 ? me.level >= (int)row["limit"]["value"] : a.loginDays.Count >= ((int?)row["limit"]?["value"] ?? 1));
            if (!reached || !a.sevenClaimed.Add(id))
                return new[] { R(13406, Seven(me, a), REFUSED) };
            var mine = (row["rewards"] as JArray ?? new JArray()).FirstOrDefault(c => (int?)c["career"] == me.career || (int?)c["career"] == 0);
            var replies = new List<Reply> { R(13406, Seven(me, a)) };
            replies.AddRange(Reward(me, h, mine?["goods"] as JArray, null, 1, "goodsId", "number", "value"));
            return replies;
        }

        // ---- sign-in ----

        JObject SignState(Acts a)
        {
            var today = DateTime.UtcNow.Date;
            byte day = (byte)(today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek);
            var monday = today.AddDays(1 - day);
            if (a.signWeek != monday)
            {
                a.signWeek = monday;
                a.signed.Clear();
                a.signBoxes.Clear();
            }
            return new JObject { ["signed_days"] = new JArray(a.signed.OrderBy(d => d)), ["token_award"] = new JArray(a.signBoxes) };
        }

        // Signs today (past = 0) or a missed earlier day of the week for diamonds.
        IEnumerable<Reply> Sign(Role me, Acts a, Holdings h, byte past)
        {
            SignState(a);
            var today = DateTime.UtcNow.Date;
            byte day = (byte)(today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek);
            var replies = new List<Reply>();
            bool ok;
            if (past == 0)
            {
                ok = !a.signed.Contains(day);
                if (ok)
                {
                    a.signed.Add(day);
                    Deed(me, a, "sign");
                }
            }
            else
            {
                ok = past >= 1 && past < day && !a.signed.Contains(past) && Pay(h, "gold", SignPastDiamonds);
                if (ok)
                {
                    a.signed.Add(past);
                    replies.Add(Money(me, h));
                }
            }
            if (ok)
                replies.AddRange(SignReward(me, h, 1, past == 0 ? day : past));
            replies.Insert(0, R(13061, SignState(a), ok ? 0 : REFUSED));
            return replies;
        }

        // The goods and currencies of a SignDataTbl row (type 1 = a day of the week, 2 = a streak box).
        IEnumerable<Reply> SignReward(Role me, Holdings h, int type, int index)
        {
            var row = Table("SignDataTbl").FirstOrDefault(r => (int?)r["type"] == type && (int?)r["index"] == index);
            var goods = new JArray((row?["item"] as JArray ?? new JArray()).Select(g => new JObject { ["goodsId"] = g["type"], ["number"] = g["num"], ["bind"] = g["isBind"] }));
            var money = (row?["value"] as JArray ?? new JArray()).Select(v => new JObject { ["currency"] = v["type"], ["value"] = v["num"] });
            return Reward(me, h, goods, money, 1, "goodsId", "number", "value");
        }

        IEnumerable<Reply> SignBox(Role me, Acts a, Holdings h, byte count)
        {
            SignState(a);
            bool isBox = Table("SignDataTbl").Any(r => (int?)r["type"] == 2 && (int?)r["index"] == count);
            if (!isBox || count > a.signed.Count || a.signBoxes.Contains(count))
                return new[] { R(13061, SignState(a), REFUSED) };
            a.signBoxes.Add(count);
            var replies = new List<Reply> { R(13061, SignState(a)) };
            replies.AddRange(SignReward(me, h, 2, count));
            return replies;
        }

        // ---- find-back ----

        JObject FindBackInfo(Role me, Acts a)
        {
            var list = new JArray();
            // The offline exp (module 0) stays listed, with nothing left once it is found back today (ExpFindView reads only this entry).
            long offline = a.findBackDone.Contains(0) ? 0 : a.offline;
            var row0 = Table("FindBackConfigDataTbl").FirstOrDefault(r => (int)r["module"] == 0);
            list.Add(new JObject
            {
                ["id"] = 0, ["times"] = (int)Math.Min(int.MaxValue, offline), ["coin"] = (int?)row0?["coinCost"] ?? 0, ["gold"] = (int?)row0?["goldCost"] ?? 0, ["curs"] = new JArray(),
                ["goods"] = new JArray(new JObject { ["type"] = 0, ["num"] = offline * OfflineExpPerSecond, ["is_bind"] = 1 }),
            });
            // Each activity of the table counts as missed once today until it is found back.
            foreach (var row in Table("FindBackConfigDataTbl").Where(r => (int)r["module"] != 0 && !a.findBackDone.Contains((int)r["module"])))
                list.Add(new JObject
                {
                    ["id"] = (int)row["module"], ["times"] = 1, ["coin"] = (int?)row["coinCost"] ?? 0, ["gold"] = (int?)row["goldCost"] ?? 0,
                    ["curs"] = new JArray(new JObject { ["cur"] = "exp", ["num"] = FindBackExp(me) }), ["goods"] = new JArray(),
                });
            return new JObject { ["id_reward"] = list };
        }

        static int FindBackExp(Role me) => 100 * me.level;

        // type 0 = free (the offline exp only, as shown), 1 = for coin, 2 = for diamonds (the row's coinCost / goldCost, the
        // amount times its rate, a factor as the confirm shows it).
        IEnumerable<Reply> FindBack(Session s, Role me, Acts a, Holdings h, int id, int type)
        {
            var row = Table("FindBackConfigDataTbl").FirstOrDefault(r => (int?)r["module"] == id);
            if (id == 0 && a.findBackDone.Contains(0))   // ExpFindView's buttons stay after its recovery: the player is told
                return new[] { R(13308, FindBackInfo(me, a), REFUSED), R(61002, new JObject { ["chat_id"] = 0, ["tips_id"] = 1, ["text_list"] = new JArray("Nothing is left to recover today") }) };
            if (row == null || a.findBackDone.Contains(id) || type == 0 && id != 0)
                return new[] { R(13308, FindBackInfo(me, a), REFUSED) };
            var rates = row[type == 2 ? "goldRate" : "coinRate"] as JArray ?? new JArray();
            int rate = type == 0 || rates.Count == 0 ? 1 : (int?)rates[Weighted(luck, rates.Select(r => (int?)r["chance"] ?? 0).ToList())]["rate"] ?? 1;
            long exp = (id == 0 ? a.offline * OfflineExpPerSecond : FindBackExp(me)) * rate;
            string currency = type == 2 ? "gold" : "coin";
            int cost = type == 0 ? 0 : (int?)row[type == 2 ? "goldCost" : "coinCost"] ?? 0;
            if (!Pay(h, currency, cost))
                return new[] { R(13308, FindBackInfo(me, a), REFUSED) };
            a.findBackDone.Add(id);
            var replies = new List<Reply> { Money(me, h) };
            replies.AddRange(GainExp(me, exp));
            replies.Add(R(13308, FindBackInfo(me, a)));
            return replies;
        }

        // ---- time-limited and operational activities ----

        // A time activity (TimeActivityConfigTbl row) runs today; its rewards' progress is today's actions (conditions type 1 = deed count).
        JObject TimeAct(Acts a, int id)
        {
            var row = Table("TimeActivityConfigTbl").FirstOrDefault(r => (int?)r["id"] == id);
            var rewards = new JArray();
            foreach (int rid in (row?["rewards"] as JArray ?? new JArray()).Select(x => (int)x))
            {
                var rr = Table("TimeActiivtyRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == rid);
                int need = (rr?["conditions"] as JArray ?? new JArray()).Select(c => int.TryParse((string)c["value"], out var v) ? v : 0).DefaultIfEmpty(0).Max();
                int progress = DeedCount(a, "time" + id);
                rewards.Add(new JObject { ["reward_id"] = rid, ["status"] = a.timeClaimed.Contains(rid) ? 2 : progress >= need ? 1 : 0, ["progress"] = progress });
            }
            return new JObject
            {
                ["time_act_info"] = new JObject
                {
                    ["id"] = id, ["status"] = row == null ? 0 : 2, ["is_active"] = row == null ? 0 : 1,
                    ["start_time"] = row == null ? 0 : Today0, ["end_time"] = row == null ? 0 : Today0 + 86400, ["rewards"] = rewards,
                },
            };
        }

        IEnumerable<Reply> TimeActClaim(Role me, Acts a, Holdings h, int id, int rid)
        {
            var info = TimeAct(a, id);
            var state = (info["time_act_info"]["rewards"] as JArray).FirstOrDefault(r => (int)r["reward_id"] == rid);
            var rr = Table("TimeActiivtyRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == rid);
            if (state == null || (int)state["status"] != 1 || rr == null)
                return new[] { R(20033, info, REFUSED) };
            a.timeClaimed.Add(rid);
            var replies = new List<Reply> { R(20033, TimeAct(a, id)) };
            replies.AddRange(Reward(me, h, rr["rewardGoods"] as JArray, null, 1, "goodsId", "number", "value"));
            return replies;
        }

        // Server-opening contests (OpenServerActivityConfigTbl): each runs from today for its days; ranked by level.
        JObject OpenActivities(int id, Role me)
        {
            var ranked = accounts.Values.SelectMany(l => l).OrderByDescending(r => r.level).ThenBy(r => r.id).ToList();
            JObject Entry(Role r) => new JObject
            {
                ["rank"] = ranked.IndexOf(r) + 1, ["id"] = r.id, ["career"] = r.career / 100, ["lv"] = r.level, ["value"] = r.level,
                ["player_name"] = r.name, ["guild_name"] = "",
            };
            return new JObject
            {
                ["open_activity_rank"] = new JArray(Table("OpenServerActivityConfigTbl").Select(row => new JObject
                {
                    ["info"] = new JObject
                    {
                        ["id"] = (int)row["id"], ["name"] = (string)row["name"] ?? "",
                        ["start_time"] = Today0 + 86400L * (((int?)row["openTime"]?["openDay"] ?? 1) - 1),
                        ["end_time"] = Today0 + 86400L * ((int?)row["endTime"]?["openDay"] ?? 1),
                    },
                    ["my_rank"] = Entry(me), ["rank"] = new JArray(ranked.Take(10).Select(Entry)),
                })),
            };
        }

        JObject Rank(int type, Role me)
        {
            var ranked = accounts.Values.SelectMany(l => l).OrderByDescending(r => r.level).ThenBy(r => r.id).ToList();
            var top = ranked.FirstOrDefault();
            return new JObject
            {
                ["type"] = type, ["rank_me"] = ranked.FindIndex(r => r.id == me.id) + 1, ["rank_max_id"] = top?.id ?? 0, ["rank_max_data"] = top?.level ?? 0,
                ["rank_max_name"] = new JArray(top?.name ?? ""),
                ["rank_list"] = new JArray(ranked.Take(10).Select((r, i) => new JObject { ["playerid"] = r.id, ["rank"] = i + 1, ["rank_value"] = r.level, ["playername"] = r.name })),
            };
        }

        // The opening carnival (DataLoginActivityTbl): an activity's stages are DataLoginActivityRewardTbl rows; a stage's
        // eventType says what counts (1 = character level, 2 = sign-ins today, 3 = draws today); status 1 running, 2 to claim, 3 claimed.
        int LoginActSource(Role me, Acts a, int eventType) =>
            eventType == 1 ? me.level : eventType == 2 ? DeedCount(a, "sign") : eventType == 3 ? DeedCount(a, "lucky") : 0;

        JArray LoginActList(Role me, Acts a) => new JArray(Table("DataLoginActivityTbl").SelectMany(act => (act["rewards"] as JArray ?? new JArray()).Select(x => (int)x))
            .Select(id => Table("DataLoginActivityRewardTbl").FirstOrDefault(r => (int?)r["id"] == id)).Where(r => r != null).Select(r =>
            {
                int id = (int)r["id"], src = LoginActSource(me, a, (int?)r["eventType"] ?? 0);
                return new JObject { ["id"] = id, ["src"] = src, ["status"] = a.loginActClaimed.Contains(id) ? 3 : src >= ((int?)r["targetNum"] ?? 1) ? 2 : 1 };
            }));

        JObject LoginAct(Role me, Acts a) => new JObject
        {
            ["day"] = (int)Math.Min(7, (DateTime.UtcNow.Date - DateTimeOffset.FromUnixTimeSeconds(me.createTime).UtcDateTime.Date).TotalDays + 1),
            ["end_time"] = Today0 + 7 * 86400, ["activity_data"] = LoginActList(me, a),
        };

        IEnumerable<Reply> LoginActClaim(Role me, Acts a, Holdings h, JArray ids)
        {
            var list = LoginActList(me, a);
            var claim = (ids ?? new JArray()).Select(x => (int)x).Where(id => list.Any(e => (int)e["id"] == id && (int)e["status"] == 2)).ToList();
            if (claim.Count == 0)
                return new[] { R(13370, new JObject(), REFUSED) };
            var replies = new List<Reply> { R(13370, new JObject()) };
            foreach (int id in claim)
            {
                a.loginActClaimed.Add(id);
                var row = Table("DataLoginActivityRewardTbl").First(r => (int?)r["id"] == id);
                var mine = (row["rewardGoods"] as JArray ?? new JArray()).FirstOrDefault(c => (int?)c["career"] == me.career || (int?)c["career"] == 0);
                replies.AddRange(Reward(me, h, mine?["goods"] as JArray, null, 1, "goodsId", "number", "value"));
            }
            return replies;
        }

        // ---- exchange and group buy (the festival shop's 46024/46025 are JobsItems.cs's NPC shops) ----

        // Exchange (ActivitycomposecfgTbl): gives the cost goods and money, gets one goods of each package by its chances.
        IEnumerable<Reply> Compose(Role me, Holdings h, long id, int times)
        {
            var row = Table("ActivitycomposecfgTbl").FirstOrDefault(r => (long?)r["id"] == id);
            var costs = (row?["costGoods"] as JArray ?? new JArray()).ToList();
            string cur = (string)row?["costMoney"]?["type"] ?? "coin";
            long money = ((long?)row?["costMoney"]?["value"] ?? 0) * Math.Max(1, times);
            var lack = costs.FirstOrDefault(c => GoodsCount(h, (int)c["cfgId"]) < (int)c["num"] * times);
            if (row == null || times < 1)
                return new[] { R(15561, new JObject { ["status"] = 0 }, REFUSED) };
            // A short cost is told with the client's tips (TipsDataTbl 216 "Not enough #1", 260 "Not enough coins", 261 "Not enough currency").
            if (lack != null || Have(h, cur) < money)
                return new[] { R(15561, new JObject { ["status"] = 0 }, REFUSED), lack != null ? Tip(216, (string)GoodsRow((int)lack["cfgId"])?["goodsName"]) : Tip(cur == "coin" ? 260 : 261) };
            var changed = ComposeGoods(h, row, cur, money, times, 1, false);
            return new[] { R(15561, new JObject { ["status"] = 1 }), Changed(BAG, changed.ToArray()), Money(me, h) };
        }

        // A compose row (the exchange's, the forging's) checked by its caller: pays the money, takes its costGoods times over and
        // gives one goods of each composeGoods package by its chances (bind: a package entry's default; priced: with its sell price).
        List<Goods> ComposeGoods(Holdings h, JToken row, string cur, long money, int times, int bind, bool priced)
        {
            Pay(h, cur, money);
            var changed = (row["costGoods"] as JArray ?? new JArray()).Select(c => Take(h, (int)c["cfgId"], (int)c["num"] * times)).ToList();
            foreach (var pack in row["composeGoods"] as JArray ?? new JArray())
            {
                var list = (pack["goodsList"] as JArray ?? new JArray()).ToList();
                if (list.Count == 0)
                    continue;
                var pick = list[Weighted(luck, list.Select(x => (int?)x["chance"] ?? 0).ToList())];
                changed.Add(Add(h, BAG, (int)pick["id"], ((int?)pick["num"] ?? 1) * times, (int?)pick["bind"] ?? bind, priced ? SellPrice((int)pick["id"]) : 0));
            }
            return changed;
        }

        JObject PeopleInfo(Acts a) => new JObject
        {
            ["integral"] = a.peopleIntegral,
            ["exchange_id"] = Table("DataExhangePeopleBuyTbl").Select(r => (int)r["id"]).FirstOrDefault(id => !a.peopleExchanged.Contains(id)),
            ["info"] = new JArray(Table("DataPeopleBuyTbl").Select(r => new JObject { ["id"] = (int)r["id"], ["status"] = a.peopleBought.Contains((int)r["id"]) ? 1 : 0 })),
        };

        // Joins a group buy: pays the row's price, gets its goods and the group-buy points.
        IEnumerable<Reply> PeopleBuy(Role me, Acts a, Holdings h, int id)
        {
            var row = Table("DataPeopleBuyTbl").FirstOrDefault(r => (int?)r["id"] == id);
            if (row == null || a.peopleBought.Contains(id) || !Pay(h, (string)row["price"]?["type"] ?? "gold", (int?)row["price"]?["price"] ?? 0))
                return new[] { R(20055, PeopleInfo(a), REFUSED) };
            a.peopleBought.Add(id);
            a.peopleIntegral += (int?)row["price"]?["price"] ?? 0;
            var replies = new List<Reply> { R(20053, new JObject()), Money(me, h) };
            replies.AddRange(Reward(me, h, row["goods"] as JArray, null, 1, "goodsId", "number", "value"));
            replies.Add(R(20055, PeopleInfo(a)));
            return replies;
        }

        IEnumerable<Reply> PeopleExchange(Acts a, Holdings h)
        {
            var row = Table("DataExhangePeopleBuyTbl").FirstOrDefault(r => !a.peopleExchanged.Contains((int)r["id"]));
            if (row == null || a.peopleIntegral < ((int?)row["fen"] ?? 0))
                return new[] { R(20055, PeopleInfo(a), REFUSED) };
            a.peopleExchanged.Add((int)row["id"]);
            var got = (row["goods"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (int)g["goodsId"], (int?)g["number"] ?? 1, (int?)g["bind"] ?? 1, 0)).ToArray();
            return new[] { R(20054, new JObject()), Changed(BAG, got), R(20055, PeopleInfo(a)) };
        }

        // ---- big wheel and eggs ----

        // The wheel's cells come from the DataWheelLuckyTbl row: showGoods holds goodsId, count, weight for each cell in turn.
        JObject WheelRow() => Table("DataWheelLuckyTbl").FirstOrDefault();

        JObject WheelInfo(Acts a)
        {
            var row = WheelRow();
            var goods = (row?["showGoods"] as JArray ?? new JArray()).Select(x => (int)x).ToList();
            if (a.wheelCells.Count == 0)
                a.wheelCells.AddRange(Enumerable.Range(0, Math.Min(WheelCellCount, goods.Count / 3)));
            return new JObject
            {
                ["id"] = (int?)row?["id"] ?? 0, ["integral"] = a.wheelIntegral, ["currenct_type"] = 4, ["currenct_cost"] = WheelCost,
                ["start_time"] = Today0, ["end_time"] = Today0 + 86400, ["last_cell"] = a.wheelLast,
                ["times"] = a.wheelTimes, ["total_times"] = WheelMaxTimes, ["refresh_current_cost_value"] = WheelRefreshCost, ["refresh_current_cost_type"] = "gold",
                ["cell_info"] = new JArray(a.wheelCells.Select((c, i) => new JObject
                {
                    ["cell"] = i + 1, ["goods_id"] = goods[c * 3], ["num"] = goods[c * 3 + 1], ["bind"] = 1, ["status"] = 0,
                })),
                ["player_wheel_info"] = new JArray(),
            };
        }

        const int WheelCost = 20, WheelRefreshCost = 10;   // diamonds a spin and a new set of cells

        IEnumerable<Reply> WheelStart(Role me, Acts a, Holdings h)
        {
            var goods = (WheelRow()?["showGoods"] as JArray ?? new JArray()).Select(x => (int)x).ToList();
            WheelInfo(a);
            if (a.wheelCells.Count == 0 || a.wheelCell >= 0 || a.wheelTimes >= WheelMaxTimes || !Pay(h, "gold", WheelCost))
                return new[] { R(20018, new JObject { ["status"] = 0, ["cell"] = 0 }) };
            int i = Weighted(luck, a.wheelCells.Select(c => goods[c * 3 + 2]).ToList());
            a.wheelCell = i;
            a.wheelLast = i + 1;
            a.wheelTimes++;
            a.wheelIntegral += WheelCost;
            Deed(me, a, "wheel");
            return new[] { R(20018, new JObject { ["status"] = 1, ["cell"] = i + 1 }), Money(me, h) };
        }

        // The spin's animation is over: the cell's goods are paid out.
        IEnumerable<Reply> WheelPay(Acts a, Holdings h)
        {
            var goods = (WheelRow()?["showGoods"] as JArray ?? new JArray()).Select(x => (int)x).ToList();
            if (a.wheelCell < 0)
                return new[] { R(20019, WheelInfo(a), REFUSED) };
            int c = a.wheelCells[a.wheelCell];
            a.wheelCell = -1;
            var g = Add(h, BAG, goods[c * 3], goods[c * 3 + 1], 1, 0);
            return new[] { Changed(BAG, g), R(20019, WheelInfo(a)) };
        }

        IEnumerable<Reply> WheelRefresh(Role me, Acts a, Holdings h, string cost)
        {
            var goods = (WheelRow()?["showGoods"] as JArray ?? new JArray()).Select(x => (int)x).ToList();
            int all = goods.Count / 3;
            if (all == 0 || a.wheelCell >= 0 || !Pay(h, cost == "bind_gold" ? "bind_gold" : "gold", WheelRefreshCost))
                return new[] { R(20019, WheelInfo(a), REFUSED) };
            a.wheelCells.Clear();
            a.wheelCells.AddRange(Enumerable.Range(0, all).OrderBy(_ => luck.Next()).Take(WheelCellCount));
            return new[] { Money(me, h), R(20019, WheelInfo(a)) };
        }

        // Breaking egg <id> (BreakEggDataTbl row): takes its goods and values (currencies), gives one of the career's outputs by chance.
        // Feedback activity rows, running today (a_state 2): p_state 1 once the character's count reaches the row's conds, 2 when claimed.
        JArray FeedbackRows(Acts a, string table, int key, int count) => new JArray(Table(table).Select(r => new JObject
        {
            ["id"] = (int)r["id"], ["a_state"] = 2, ["progress"] = count,
            ["p_state"] = a.feedbackClaimed.Contains(key + (int)r["id"]) ? 2 : count >= ((int?)r["conds"] ?? 0) ? 1 : 0,
        }));

        JObject FeedbackMount(Role me, Acts a) => new JObject { ["activity_infos"] = FeedbackRows(a, "MountActivityCfgTbl", 0, GrowthOf(me).mount?.star ?? 0) };

        // The gem rows' progress is the claims they have waiting (StoneActRewardItem: "can claim today").
        JObject FeedbackGems(Role me, Acts a)
        {
            var rows = FeedbackRows(a, "GemstoneActivityCfgTbl", 1000, Of(me).gems.Count);
            foreach (var r in rows)
                r["progress"] = (int)r["p_state"] == 1 ? 1 : 0;
            return new JObject { ["activity_infos"] = rows };
        }

        void FeedbackChanged(Session s, Acts a)
        {
            JObject mount = FeedbackMount(s.role, a), gems = FeedbackGems(s.role, a);
            string now = mount.ToString() + gems;
            if (now == a.feedbackSent)
                return;
            a.feedbackSent = now;
            Push(s, 26014, mount);
            Push(s, 26015, gems);
        }

        IEnumerable<Reply> FeedbackClaim(Role me, Acts a, Holdings h, string table, int id, int key, int infoCode)
        {
            JObject Info() => infoCode == 26014 ? FeedbackMount(me, a) : FeedbackGems(me, a);
            var row = Table(table).FirstOrDefault(r => (int?)r["id"] == id);
            var state = (Info()["activity_infos"] as JArray).FirstOrDefault(r => (int)r["id"] == id);
            if (row == null || (int)state["p_state"] != 1)
                return new[] { R(infoCode, Info(), REFUSED) };
            a.feedbackClaimed.Add(key + id);
            var replies = new List<Reply> { R(infoCode, Info()) };
            a.feedbackSent = FeedbackMount(me, a).ToString() + FeedbackGems(me, a);
            replies.AddRange(Reward(me, h, row["reward"] as JArray, null, 1, "type", "num", "num"));
            return replies;
        }

        // The VIP cards (CardConfigTbl rows) as the character holds them: not bought (card_state 0), as only a paid recharge buys one.
        JObject CardInfos() => new JObject { ["card_infos"] = new JArray(Table("CardConfigTbl").Select(r => new JObject
        {
            ["id"] = r["id"], ["card_state"] = 0, ["is_in_gold"] = 0, ["valid_time"] = 0, ["reward_state"] = 0,
            ["reward_type"] = (string)r["reward"]?["rewtype"] == "gold" ? 299992 : 299993, ["reward_num"] = (int?)r["reward"]?["num"] ?? 0,
            ["gold_desc"] = $"{(int?)r["firstReward"] ?? 0} gold at once, then {(int?)r["reward"]?["num"] ?? 0} a day for {(int?)r["rewardTimes"] ?? 0} days",
        })) };

        // The reward rows of a recharge activity (NewRechargeConsumeActivityConfigTbl row, its RechargeConsumeActivityRewardConfigTbl
        // rewards), open today (actState), none recharged for (progress 0, payState); max = the times a reward can still be had today.
        JObject RechargeActs(int activity, int actState, int payState) => new JObject { ["continue_recharge_info"] = new JArray(
            (Table("NewRechargeConsumeActivityConfigTbl").FirstOrDefault(r => (int?)r["id"] == activity)?["rewards"] as JArray ?? new JArray()).Select(x => (int)x)
            .Select(id => Table("RechargeConsumeActivityRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == id)).Where(r => r != null)
            .Select(r => new JObject { ["id"] = r["id"], ["a_state"] = actState, ["max"] = (int?)r["accLimit"]?["number"] ?? 1, ["progress"] = 0, ["p_state"] = payState })) };

        // The recharge rebate running this week: its tiers (the row's rewards) are reached by the diamonds recharged in it, and none
        // is, as payment is never made here (amount 0, each tier status 0; 1 would be claimable).
        JObject RechargeRebate()
        {
            var act = Table("RechargeConsumeActivityConfigTbl").FirstOrDefault(r => (int?)r["type"] == 2);
            int amount = 0;
            return new JObject
            {
                ["amount"] = amount, ["status"] = act == null ? 0 : 1, ["activity_id"] = (int?)act?["id"] ?? 0, ["type"] = 2,
                ["start_time"] = Today0, ["end_time"] = Today0 + 7 * 86400,
                ["rewards"] = new JArray((act?["rewards"] as JArray ?? new JArray()).Select(x => (int)x)
                    .Select(id => Table("RechargeConsumeActivityRewardConfigTbl").FirstOrDefault(r => (int?)r["id"] == id)).Where(r => r != null)
                    .Select(r => new JObject { ["id"] = r["id"], ["status"] = amount >= ((int?)r["conditions"]?[0]?["value"] ?? 0) ? 1 : 0 })),
            };
        }

        // This week's (type 0) or last week's (1) recharge rank: it lists the characters that recharged that week, and none has
        // (payment is never made here), so the list is empty and the caller's own row is unranked (rank 0, nothing recharged).
        JObject WeekRank(Role me, Holdings h, int type) => new JObject
        {
            ["type"] = type, ["datas"] = new JArray(),
            ["myRank"] = new JObject { ["rank"] = 0, ["num"] = 0, ["id"] = me.id, ["career"] = me.career, ["sex"] = me.sex, ["level"] = me.level,
                ["power"] = Power(me, h), ["vip"] = h.vip, ["card"] = 0, ["name"] = me.name, ["guild_name"] = "" },
        };

        // The diamond wheel's state: diamonds recharged (never any: payment is never made) and the spins drawn.
        static JObject DiamondWheel() => new JObject { ["recharge"] = 0, ["rewards"] = new JArray() };

        // Draws the maneki-neko's next stage: the first type-2 row not drawn yet, once the last draw is paid.
        IEnumerable<Reply> NekoPlay(Role me, Acts a, Holdings h)
        {
            var row = Table("WheelGoldDataTbl").Where(r => (int?)r["type"] == 2).OrderBy(r => (int)r["id"])
                .FirstOrDefault(r => !a.neko.Any(n => (int)n["id"] == (int)r["id"]));
            int cost = (int?)row?["lv"] ?? 0;
            if (row == null || a.neko.Any(n => (int)n["state"] == 1) || h.gold < cost)
            {
                var refused = new List<Reply> { R(20075, new JObject { ["id"] = 0, ["num"] = 0 }, REFUSED) };
                if (row != null && h.gold < cost)
                    refused.Add(R(61002, new JObject { ["chat_id"] = 0, ["tips_id"] = 232, ["text_list"] = new JArray() }));
                return refused;
            }
            Pay(h, "gold", cost);
            var amounts = (row["rewards"] as JArray).Select(x => (int)x).ToList();
            var weights = (row["weights"] as JArray)?.Select(x => (int)x).ToList() ?? amounts.Select(_ => 1).ToList();   // no weights: even chances
            int num = amounts[Weighted(luck, weights)];
            a.neko.Add(new JObject { ["id"] = (int)row["id"], ["num"] = num, ["state"] = 1 });
            return new[] { R(20075, new JObject { ["id"] = (int)row["id"], ["num"] = num }), Money(me, h) };
        }

        // Pays the diamonds the last maneki-neko draw won.
        IEnumerable<Reply> NekoReward(Role me, Acts a, Holdings h)
        {
            var won = a.neko.FirstOrDefault(n => (int)n["state"] == 1);
            if (won == null)
                return new[] { R(20076, new JObject { ["id"] = 0 }, REFUSED) };
            won["state"] = 2;
            h.gold += (int)won["num"];
            return new[] { R(20076, new JObject { ["id"] = (int)won["id"] }), Money(me, h) };
        }

        IEnumerable<Reply> BreakEgg(Role me, Acts a, Holdings h, int id)
        {
            var row = Table("BreakEggDataTbl").FirstOrDefault(r => (int?)r["id"] == id);
            int daily = (int?)row?["dailyTimes"] ?? EggDailyTimes;
            var goods = (row?["goods"] as JArray ?? new JArray()).ToList();
            var values = (row?["values"] as JArray ?? new JArray()).ToList();
            var outs = (row?["reward"]?["c" + me.career] as JArray ?? new JArray()).ToList();
            if (row == null || outs.Count == 0 || a.eggTimes >= daily || goods.Any(g => GoodsCount(h, (int)g["id"]) < (int)g["num"]) || values.Any(v => Have(h, (string)v["type"]) < (int)v["num"]))
                return new[] { R(20051, new JObject { ["id"] = id, ["goods"] = new JObject { ["goodsid"] = 0, ["goodsnum"] = 0, ["goodsbind"] = 0 } }, REFUSED) };
            foreach (var v in values)
                Pay(h, (string)v["type"], (int)v["num"]);
            var changed = goods.Select(g => Take(h, (int)g["id"], (int)g["num"])).ToList();
            var pick = outs[Weighted(luck, outs.Select(o => (int?)o["chance"] ?? 0).ToList())]["goods"];
            changed.Add(Add(h, BAG, (int)pick["id"], (int?)pick["num"] ?? 1, (int?)pick["isBind"] ?? 1, 0));
            a.eggTimes++;
            // Every <times> eggs also give the row's must-have goods.
            var must = row["timesGoods"]?["c" + me.career];
            if ((int?)row["times"] > 0 && a.eggTimes % (int)row["times"] == 0 && must != null)
                changed.Add(Add(h, BAG, (int?)must["id"] ?? 0, (int?)must["num"] ?? 1, (int?)must["isBind"] ?? 1, 0));
            Deed(me, a, "egg");
            return new[]
            {
                R(20051, new JObject { ["id"] = id, ["goods"] = new JObject { ["goodsid"] = (int)pick["id"], ["goodsnum"] = (int?)pick["num"] ?? 1, ["goodsbind"] = (int?)pick["isBind"] ?? 1 } }),
                R(20050, new JObject { ["times"] = a.eggTimes }), Changed(BAG, changed.ToArray()), Money(me, h),
            };
        }
    }
}
