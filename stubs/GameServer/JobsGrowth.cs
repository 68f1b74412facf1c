// Stand-in for the game's servers: growth: god weapons and armour, costumes, mounts, wings, skills and runes, nobility, medals, cards, achievements and titles.
// Each reply is computed from the request and the character's state kept for the run; costs are the
// client's own table rows (goods from the bag, money from the purse) and a short purse is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // PlayerProperty.IntPropertyUpdateType indices of the attributes the tables name.
        static readonly Dictionary<string, byte> PropertyIndex = new Dictionary<string, byte> { ["hp_lim"] = 23, ["attack"] = 29, ["armor"] = 30, ["magic_attack"] = 31, ["magic_resist"] = 32 };
        // PlayerProperty.IntPropertyUpdateType indices this part changes.
        const byte DUKE_LV = 79;
        // Achievement event keys for the character's level and its monster kills (CfgAchievement.conditionKey).
        const int EVENT_LEVEL = 1, EVENT_KILL = 2;
        // PlayerData.OutlookProperty slots this part changes (12106).
        const byte MOUNT = 45, TITLE = 49, FASHION_CLOTHES = 52;

        static Reply Outlook(Role r, byte slot, long cfgId) => R(12106, new JObject
        {
            ["player_id"] = r.id,
            ["outlook_property"] = new JArray(new JObject { ["property_id"] = slot, ["cfg_id"] = cfgId, ["fashion_id"] = 0, ["extra_data"] = new JArray() }),
        });

        class GodWeapon
        {
            public int cfgId, state, lv, stage;
            // Refining (15567/15568): kept attribute values and the last roll waiting to be kept, by property name.
            public readonly Dictionary<string, int> refined = new Dictionary<string, int>(), pending = new Dictionary<string, int>();
        }
        class Wing { public int cfgId, star, fashion; public int[] points; public readonly Dictionary<int, int> fashions = new Dictionary<int, int>(); }  // fashions: costume id -> level
        class Mount
        {
            public int cfgId, star, progress, status, operType;
            public int fashion, skillLv, skillTimes;
            public readonly Dictionary<int, int> fashions = new Dictionary<int, int>();  // costume id -> level
            public readonly Dictionary<int, int> souls = new Dictionary<int, int>();     // mount (MountsoulcfgTbl) id -> soul level
        }
        class Card { public int id, star, num; }

        class Growth
        {
            public readonly Dictionary<int, GodWeapon> weapons = new Dictionary<int, GodWeapon>();
            public readonly Dictionary<int, int> armours = new Dictionary<int, int>();
            public readonly HashSet<int> fashions = new HashSet<int>();
            public int dressed, hidden = 2;
            public Mount mount;
            public Wing wing;
            public readonly Dictionary<int, int> runes = new Dictionary<int, int>();  // rune id -> level
            public readonly Dictionary<int, int> wornRunes = new Dictionary<int, int>();  // skill id -> rune id
            public int dukeLv, rewardTimes;
            public readonly Dictionary<int, Card> cards = new Dictionary<int, Card>();
            public readonly List<int> combos = new List<int>();  // activated card sets
            public readonly Dictionary<int, int> events = new Dictionary<int, int>();
            public readonly Dictionary<int, long> finished = new Dictionary<int, long>();
            public readonly HashSet<int> titles = new HashSet<int>();
            public readonly Dictionary<int, int> worn = new Dictionary<int, int>();  // title type -> worn title id
            public readonly Dictionary<string, int> fruits = new Dictionary<string, int>();  // eaten fruits by attribute (FruitAttrGoodsDataTbl)
        }

        readonly Dictionary<long, Growth> growth = new Dictionary<long, Growth>();

        Growth GrowthOf(Role r)
        {
            if (!growth.TryGetValue(r.id, out var g))
                growth[r.id] = g = new Growth();
            return g;
        }

        static JObject Attr(string type, int value) => new JObject { ["propertyType"] = type, ["propertyValue"] = value };

        /// <summary>The attributes the growth parts give (the character's power counts them), from the rows their panels show:
        /// god weapons (level and refining), god armour, the mount's star, costumes, souls and skill tiers, the wings' points and costumes, owned costumes, medals, cards and card sets, the nobility's rank, claimed achievements and eaten fruits.</summary>
        IEnumerable<JToken> GrowthAttrs(Role r)
        {
            var g = GrowthOf(r);
            var attrs = new List<JToken>();
            attrs.AddRange(WeaponAttrs(g).Concat(ArmourAttrs(g)).Concat(MountAttrs(r, g)).Concat(WingAttrs(g)));
            attrs.AddRange(FashionAttrs(r, g));
            foreach (var m in Of(r).goods.Where(x => x.location != EQUIPMENT && Row("MedalUpgradeTbl", c => (long)c["id"] == x.goodsId) != null))
                attrs.AddRange(GoodsRow(m.goodsId)?["equipAttr"]?["addProperty"] ?? new JArray());
            foreach (var c in g.cards.Values)
                attrs.AddRange((Row("DataPlayerCardCostTbl", k => (int)k["cardId"] == c.id && (int)k["star"] == c.star)?["effectAttr"] ?? new JArray())
                    .Where(e => (int)e["career"] == r.career).SelectMany(e => e["addAttr"]?["add"] ?? new JArray()));
            attrs.AddRange(ComboAttrs(r, g));
            attrs.AddRange((Row("DataDukeTbl", c => (int)c["level"] == g.dukeLv)?["attr"] ?? new JArray()).Where(e => (int)e["career"] == r.career)
                .SelectMany(e => e["addAttr"] ?? new JArray()).Select(p => Attr((string)p["attr"], (int)p["value"])));
            attrs.AddRange(AchievementAttrs(g));
            attrs.AddRange(g.fruits.Select(f => Attr(f.Key, f.Value)));
            return attrs;
        }

        // The attributes of each part: god weapons (level and refining), god armour, the mount's star, costumes, souls and skill tiers, the wings' points and costumes (the rankings weigh each).
        IEnumerable<JToken> WeaponAttrs(Growth g) => g.weapons.Values.Where(w => w.state > 0).SelectMany(w => (Row("DataPraticeGodWeaponCfgTbl", c => (int)c["id"] == w.cfgId && (int)c["lv"] == w.lv + w.stage * 10)?["attr"] ?? new JArray())
            .Concat(w.refined.Select(k => Attr(k.Key, k.Value))));
        IEnumerable<JToken> ArmourAttrs(Growth g) => g.armours.SelectMany(a => Row("DataGodEquipTbl", c => (int)c["id"] == a.Key && (int)c["lv"] == a.Value)?["properties"] ?? new JArray());
        IEnumerable<JToken> MountAttrs(Role r, Growth g) => g.mount == null ? new JArray() : (Row("MountAttrsDataTbl", c => (int)c["id"] == g.mount.cfgId && (int)c["star"] == g.mount.star)?["attr"] ?? new JArray())
            .Concat(g.mount.fashions.SelectMany(f => FashionRow(f.Key, f.Value)?["attr"]?["add"] ?? new JArray()))
            .Concat(g.mount.souls.SelectMany(k => (Row("MountsoulcfgTbl", c => (int)c["id"] == k.Key)?["attrs"] ?? new JArray()).Select(a => Attr((string)a["propertyType"], (int)a["propertyValue"] * k.Value))))
            .Concat(SkillRows(r).Take(g.mount.skillLv).SelectMany(c => c["attr"]).Select(a => Attr((string)a["name"], (int)a["value"])));
        IEnumerable<JToken> WingAttrs(Growth g) => Enumerable.Range(0, g.wing?.points.Length ?? 0)
            .SelectMany(i => Row("WingAttrsDataTbl", c => (int)c["id"] == g.wing.cfgId && (int)c["star"] == g.wing.star && (int)c["lv"] == g.wing.points[i])?["attrs"]?[i]?["attr"] ?? new JArray())
            .Concat((g.wing?.fashions ?? new Dictionary<int, int>()).SelectMany(f => WingFashionRow(f.Key, f.Value)?["attr"]?["add"] ?? new JArray()));

        /// <summary>The owned costumes' attributes for the character's career (DataFashionTbl's warrior/mage/taoistFashionProperty).</summary>
        IEnumerable<JToken> FashionAttrs(Role r, Growth g) => g.fashions.SelectMany(id => (Row("DataFashionTbl", c => (int)c["id"] == id)?[(r.career == 100 ? "warrior" : r.career == 200 ? "mage" : "taoist") + "FashionProperty"] ?? new JArray())
            .Select(p => Attr((string)p["name"], (int)p["value"])));

        /// <summary>The claimed achievements' attributes (DataAchievementTbl's attrs.add).</summary>
        IEnumerable<JToken> AchievementAttrs(Growth g) => g.finished.Keys.SelectMany(id => Row("DataAchievementTbl", c => (int)c["id"] == id)?["attrs"]?["add"] ?? new JArray());

        /// <summary>The eaten fruits' points by PlayerProperty index, as the fruit view reads them (13330).</summary>
        static JObject FruitAttrs(Growth g) => new JObject { ["attrs"] = Indexed(g.fruits.Select(f => Attr(f.Key, f.Value))) };

        /// <summary>How many more fruits of an attribute the character may eat: FruitLimitDataTbl's number for its level and career less those eaten.</summary>
        int FruitRoom(Role r, string attr) => ((int?)Row("FruitLimitDataTbl", c => (int)c["level"] == r.level)?[r.career == 100 ? "warrior" : r.career == 200 ? "mage" : "taoist"]
            ?.FirstOrDefault(a => (string)a["attr"] == attr)?["num"] ?? 0) - GrowthOf(r).fruits.GetValueOrDefault(attr);

        /// <summary>Fruits eaten from the bag (15550): each gives its attribute one point, which the fruit view (13330) and the character's attributes and power show.</summary>
        IEnumerable<Reply> EatFruit(Session s, string attr, int num)
        {
            var g = GrowthOf(s.role);
            g.fruits[attr] = g.fruits.GetValueOrDefault(attr) + num;
            return new[] { R(13330, FruitAttrs(g)), PowerPush(s.role, Of(s.role)) };
        }

        /// <summary>Attributes summed by their PlayerProperty index, as the panels' attribute lists take them.</summary>
        static JArray Indexed(IEnumerable<JToken> attrs) => new JArray(attrs.Where(a => PropertyIndex.ContainsKey((string)a["propertyType"]))
            .GroupBy(a => PropertyIndex[(string)a["propertyType"]]).Select(k => new JObject { ["index"] = k.Key, ["data"] = k.Sum(a => (int)a["propertyValue"]) }));

        IEnumerable<Reply> GrowthJob(Session s, int code, JObject req)
        {
            // What the growth parts give counts in the power the HUD shows: each growth reply is followed by it (13018).
            var replies = GrowthReplies(s, code, req)?.ToList();
            replies?.Add(PowerPush(s.role, Of(s.role)));
            return replies;
        }

        IEnumerable<Reply> GrowthReplies(Session s, int code, JObject req)
        {
            var g = GrowthOf(s.role);
            int Int(string key) => (int?)req[key] ?? 0;
            switch (code)
            {
                case 15564: return new[] { R(code, GodWeapons(s.role, g)) };
                case 15565: return GodWeaponActivate(s, g, Int("cfg_id"));
                case 15566: return GodWeaponTrain(s, g, Int("cfg_id"));
                case 15569: return new[] { R(code, PracInfos(s.role, g)) };
                case 15567: return GodWeaponRefine(s, g, Int("cfg_id"), Int("type"));
                case 15568: return GodWeaponKeep(s, g, Int("cfg_id"));
                case 15562: return new[] { R(code, GodArmours(s.role, g)) };
                case 15563: return GodArmourTrain(s, g, Int("id"), Int("type"), Int("item"));
                case 23002: return new[] { R(code, Fashions(s.role, g)) };
                case 23001: return FashionActivate(s, g, Int("id"));
                case 23003: return FashionDress(s, g, Int("id"));
                case 23004: return FashionHide(s, g, Int("hidden_status"));
                case 26000: return g.mount == null && !GiveMount(s.role, g) ? new[] { R(code, new JObject(), REFUSED) } : new[] { R(code, MountInfo(g.mount, Weigh(s.role, MountAttrs(s.role, g)))), R(26006, MountSkill(s.role, g.mount)) };
                case 26002: return MountRide(s.role, g, Int("oper_type"), code);
                case 26003: return MountRide(s.role, g, Int("status"), code);
                case 26004: return MountTrain(s, g, (long?)req["item"] ?? 0);
                case 26024: return MountUpstage(s, g);
                case 26006: return MountSkillUp(s, g);
                case 26010: return MountSoulTrain(s, g, Int("mount_id"), Int("type"));
                case 26011: return MountEquip(s, g, (long?)req["goods_id"] ?? 0, Int("mount_id"));
                case 26012: return MountUnequip(s, (long?)req["goods_id"] ?? 0);
                case 26023: return MountFashionActivate(s, g, Int("id"), Int("index"));
                case 26025: return MountFashionUp(s, g, Int("id"));
                case 26022: return MountFashionChange(s, g, Int("id"));
                case 27000: return g.wing == null && !GiveWing(s.role, g) ? new[] { R(code, new JObject(), REFUSED) } : new[] { R(code, WingInfo(g.wing, Weigh(s.role, WingAttrs(g)))) };
                case 27001: return WingTrain(s, g, Int("index"), Int("item"));
                case 27004: return WingUpstage(s, g);
                case 27003: return WingFashionActivate(s, g, Int("id"), Int("index"));
                case 27005: return WingFashionLevelUp(s, g, Int("id"));
                case 27002: return WingFashionChange(s, g, Int("id"));
                case 14003: return SkillUp(s, (int)((long?)req["skill_id"] ?? 0));
                case 14004: return SkillSlot(s, Int("type"), Int("src_pos"), Int("dest_pos"));
                case 14008: return new[] { R(code, Runes(s.role, g)) };
                case 14009: return RuneUp(s, g, Int("id"));
                case 14010: return RuneWear(s, g, Int("skill_id"), Int("fuwen_id"));
                case 14012: g.wornRunes.Remove(Int("skill_id")); return new[] { R(14008, Runes(s.role, g)) }.Concat(SkillChanged(s.role, g, Int("skill_id")));
                case 13333: return DukeReward(s, g);
                case 13334: return DukeLevelUp(s, g);
                case 13335: return DukeBuff(g, Int("buff_id"));
                case 15700: return MedalClaim(s);
                case 15701: return MedalUpgrade(s, (long?)req["medal_id"] ?? 0);
                case 25001: return new[] { R(code, Cards(s.role, g)) };
                case 25003: return CardCombine(s.role, g, Int("combination_id"));
                case 25004: return CardCollect(s, g, Int("card_id"));
                case 25002: return CardStar(s, g, Int("card_id"));
                case 13340: return AchievementClaim(s, g, Int("achievement_id"));
                case 13104: return TitleAcquire(s, g, Int("title_id"));
                case 13105: return TitleWear(s, g, Int("title_id"));
                case 13369: g.worn.Remove(Int("type")); return new[] { Titles(g), TitleOutlook(s.role, g) };
                default: return null;
            }
        }

        // ---- costs: goods from the bag and money from the purse, all or nothing ----

        /// <summary>Takes every cost (goods id and count, currency name and amount) or nothing; the replies carry the bag and purse changes.</summary>
        bool Charge(Role r, IEnumerable<(long goods, int num)> goods, IEnumerable<(string currency, long num)> money, List<Reply> replies)
        {
            var h = Of(r);
            var goodsList = goods.Where(c => c.goods > 0 && c.num > 0).ToList();
            var moneyList = money.Where(c => c.num > 0).ToList();
            // A short cost is told with the client's own tips (TipsDataTbl 216 "Not enough #1", 261 "Not enough currency").
            var shortGoods = goodsList.FirstOrDefault(c => h.goods.Where(x => x.location == BAG && x.goodsId == c.goods).Sum(x => x.total) < c.num);
            if (shortGoods.goods != 0)
            {
                replies.Add(R(61002, new JObject { ["chat_id"] = 0, ["tips_id"] = 216, ["text_list"] = new JArray((string)Row("GoodscfgTbl", g => (long)g["id"] == shortGoods.goods)?["goodsName"] ?? "") }));
                return false;
            }
            if (moneyList.Any(c => Purse(h, c.currency) < c.num))
            {
                replies.Add(R(61002, new JObject { ["chat_id"] = 0, ["tips_id"] = 261, ["text_list"] = new JArray() }));
                return false;
            }
            foreach (var c in goodsList)
                replies.Add(TakeAll(h, c.goods, c.num));
            foreach (var c in moneyList)
                Pay(h, c.currency, c.num);
            if (moneyList.Count > 0)
                replies.Add(Money(r, h));
            return true;
        }

        /// <summary>Takes count of a goods id from the bag; the bag update lists every stack it touched.</summary>
        Reply TakeAll(Holdings h, long goodsId, int count)
        {
            var stacks = h.goods.Where(x => x.location == BAG && x.goodsId == goodsId).ToArray();
            Take(h, goodsId, count);
            return Changed(BAG, stacks);
        }

        /// <summary>The refusal of a request, after the tips Charge left for a short cost.</summary>
        static IEnumerable<Reply> Refuse(List<Reply> tips, Reply refusal) => tips.Concat(new[] { refusal });

        static long Purse(Holdings h, string currency) => currency == "coin" ? h.coin : currency == "gold" ? h.gold : currency == "bind_gold" ? h.bindGold : 0;

        static IEnumerable<(long, int)> GoodsCost(JToken list, string id = "goodsId", string num = "num") =>
            (list as JArray ?? new JArray()).Select(c => ((long)(c[id] ?? 0), (int)(c[num] ?? 0)));

        static IEnumerable<(string, long)> MoneyCost(JToken list, string type = "type", string num = "num") =>
            (list as JArray ?? new JArray()).Select(c => ((string)c[type], (long)(c[num] ?? 0)));

        static JObject Row(string table, Func<JObject, bool> match) => Table(table).FirstOrDefault(match);

        // ---- god weapons (15564-15566) and god armour (15562/15563) ----

        JObject GodWeapons(Role r, Growth g) => new JObject
        {
            ["god_weapons"] = new JArray(Table("DataActiveGodWeaponCfgTbl").Where(c => (int)c["career"] == r.career).Select(c =>
            {
                g.weapons.TryGetValue((int)c["id"], out var w);
                int lv = w == null ? 0 : w.lv + w.stage * 10;
                var attrs = Row("DataPraticeGodWeaponCfgTbl", p => (int)p["id"] == (int)c["id"] && (int)p["lv"] == lv)?["attr"] as JArray ?? new JArray();
                return new JObject
                {
                    ["cfg_id"] = (int)c["id"], ["state"] = w?.state ?? 0, ["lv"] = w?.lv ?? 0, ["stage"] = w?.stage ?? 0, ["power"] = Weigh(r, attrs),
                    ["attrs"] = new JArray(attrs.Where(a => PropertyIndex.ContainsKey((string)a["propertyType"])).Select(a => new JObject { ["index"] = PropertyIndex[(string)a["propertyType"]], ["data"] = (int)a["propertyValue"] })),
                };
            })),
        };

        IEnumerable<Reply> GodWeaponActivate(Session s, Growth g, int cfgId)
        {
            var cfg = Row("DataActiveGodWeaponCfgTbl", c => (int)c["id"] == cfgId && (int)c["career"] == s.role.career);
            var replies = new List<Reply>();
            if (cfg == null || g.weapons.ContainsKey(cfgId) || !Charge(s.role, GoodsCost(cfg["costGoods"]), MoneyCost(cfg["costCurrencys"]), replies))
                return Refuse(replies, R(15565, new JObject(), REFUSED));
            // The first weapon activated goes out to fight (state 1), later ones wait (state 2).
            g.weapons[cfgId] = new GodWeapon { cfgId = cfgId, state = g.weapons.Values.Any(w => w.state == 1) ? 2 : 1, lv = 1 };
            replies.Add(R(15564, GodWeapons(s.role, g)));
            return replies;
        }

        IEnumerable<Reply> GodWeaponTrain(Session s, Growth g, int cfgId)
        {
            g.weapons.TryGetValue(cfgId, out var w);
            int all = w == null ? 0 : w.lv + w.stage * 10;
            var cfg = w == null ? null : Row("DataPraticeGodWeaponCfgTbl", c => (int)c["id"] == cfgId && (int)c["lv"] == all);
            var replies = new List<Reply>();
            if (cfg == null || all >= (int)cfg["maxLv"] || !Charge(s.role, GoodsCost(cfg["costGoods"]), MoneyCost(cfg["costCurrencys"]), replies))
                return Refuse(replies, R(15566, new JObject(), REFUSED));
            w.lv++;
            replies.Add(R(15564, GodWeapons(s.role, g)));
            return replies;
        }

        // ---- god-weapon refining (15569 info, 15567 refine, 15568 keep) ----

        readonly Random refineLuck = new Random();

        JObject PracInfos(Role r, Growth g) => new JObject
        {
            ["god_weapon_prac_infos"] = new JArray(Table("DataActiveGodWeaponCfgTbl").Where(c => (int)c["career"] == r.career).Select(c =>
            {
                g.weapons.TryGetValue((int)c["id"], out var w);
                var limits = Row("DataRefreshGodWeaponCfgTbl", x => (int)x["id"] == (int)c["id"])?["limit"] as JArray ?? new JArray();
                // Current values list every attribute the stage refines (0 until kept); the last roll lists what it changed.
                var keys = limits.Select(l => (string)l["propertyType"]).Where(PropertyIndex.ContainsKey).ToList();
                JObject Attr(string k, int v) => new JObject { ["index"] = PropertyIndex[k], ["data"] = v };
                return new JObject
                {
                    ["cfg_id"] = (int)c["id"], ["state"] = w?.state ?? 0, ["power"] = w == null ? 0 : Weigh(r, w.refined.Select(k => Server.Attr(k.Key, k.Value))),
                    ["cur_attrs"] = new JArray(keys.Select(k => Attr(k, w != null && w.refined.TryGetValue(k, out int v) ? v : 0))),
                    ["last_attrs"] = new JArray(keys.Where(k => w != null && w.pending.ContainsKey(k)).Select(k => Attr(k, w.pending[k]))),
                };
            })),
        };

        /// <summary>Refines an active god weapon: takes the stage's material and the coin (type 0) or gold (type 1) cost and rolls each attribute anew within its limit; the change waits for 15568.</summary>
        IEnumerable<Reply> GodWeaponRefine(Session s, Growth g, int cfgId, int type)
        {
            g.weapons.TryGetValue(cfgId, out var w);
            var cfg = w == null ? null : Row("DataRefreshGodWeaponCfgTbl", c => (int)c["id"] == cfgId);
            var money = MoneyCost(cfg?["costMoney"]).Where(c => c.Item1 == (type == 1 ? "gold" : "coin")).Take(1);
            var replies = new List<Reply>();
            if (cfg == null || !Charge(s.role, GoodsCost(cfg["costGoods"]), money, replies))
                return Refuse(replies, R(15567, new JObject(), REFUSED));
            w.pending.Clear();
            foreach (var l in (JArray)cfg["limit"])
            {
                string k = (string)l["propertyType"];
                w.refined.TryGetValue(k, out int cur);
                int roll = refineLuck.Next(0, (int)l["propertyValue"]);
                w.pending[k] = (roll >= cur ? roll + 1 : roll) - cur;  // never the value it has
            }
            replies.Add(R(15569, PracInfos(s.role, g)));
            return replies;
        }

        /// <summary>Keeps the last refining roll; refused when none waits.</summary>
        IEnumerable<Reply> GodWeaponKeep(Session s, Growth g, int cfgId)
        {
            if (!g.weapons.TryGetValue(cfgId, out var w) || w.pending.Count == 0)
                return new[] { R(15568, new JObject(), REFUSED) };
            foreach (var p in w.pending)
                w.refined[p.Key] = (w.refined.TryGetValue(p.Key, out int cur) ? cur : 0) + p.Value;
            w.pending.Clear();
            return new[] { R(15569, PracInfos(s.role, g)) };
        }

        JObject GodArmours(Role r, Growth g) => new JObject
        {
            ["power"] = g.armours.Sum(a => Weigh(r, Row("DataGodEquipTbl", c => (int)c["id"] == a.Key && (int)c["lv"] == a.Value)?["properties"] ?? new JArray())),
            ["item_infos"] = new JArray(Table("DataGodEquipTbl").GroupBy(c => (int)c["id"]).Select(k =>
            {
                g.armours.TryGetValue(k.Key, out int lv);
                // A piece with no recast condition at its first level is open from the start.
                bool active = lv > 0 || !(k.First(c => (int)c["lv"] == 0)["recastCondition"] as JArray ?? new JArray()).Any();
                return new JObject { ["id"] = k.Key, ["active_status"] = active ? 1 : 0, ["lv"] = lv, ["max_lv"] = k.Max(c => (int)c["lv"]), ["current_star"] = 0, ["power"] = Weigh(r, k.First(c => (int)c["lv"] == lv)["properties"] ?? new JArray()) };
            })),
        };

        /// <summary>Levels an open god armour: the current level's row holds the cost of the next, paid with its
        /// first (item 1) or second (item 2) currency; type 1 (one key) goes on while it can pay, up to the stage's end.</summary>
        IEnumerable<Reply> GodArmourTrain(Session s, Growth g, int id, int type, int item)
        {
            var replies = new List<Reply>();
            var open = GodArmours(s.role, g)["item_infos"].FirstOrDefault(a => (int)a["id"] == id && (int)a["active_status"] == 1);
            for (int done = 0; open != null; done++)
            {
                g.armours.TryGetValue(id, out int lv);
                var cfg = Row("DataGodEquipTbl", c => (int)c["id"] == id && (int)c["lv"] == lv);
                var cost = MoneyCost(cfg?["costCurrencys"]).Skip(item - 1).Take(1);
                var tips = new List<Reply>();
                if (cfg == null || Row("DataGodEquipTbl", c => (int)c["id"] == id && (int)c["lv"] == lv + 1) == null
                    || (done > 0 && (type != 1 || (lv % 10) == 0)) || !Charge(s.role, GoodsCost(cfg["costGoods"]), cost, tips))
                {
                    if (done == 0)
                        return Refuse(tips, R(15563, new JObject(), REFUSED));
                    break;
                }
                replies.AddRange(tips);
                g.armours[id] = lv + 1;
            }
            if (open == null)
                return new[] { R(15563, new JObject(), REFUSED) };
            replies.Add(R(15562, GodArmours(s.role, g)));
            return replies;
        }

        // ---- costumes (23001-23004) ----

        JObject Fashions(Role r, Growth g) => new JObject
        {
            ["power"] = Weigh(r, FashionAttrs(r, g)),
            ["login_days"] = (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - r.createTime) / 86400) + 1,
            ["attrs"] = Indexed(FashionAttrs(r, g)),
            // An owned costume is kept by the client as status 2; one not owned is offered for the timed activation.
            ["fashion_info"] = new JArray(Table("DataFashionTbl").Select(c => (int)c["id"]).Select(id => new JObject
            {
                ["id"] = id, ["status"] = g.fashions.Contains(id) ? 2 : 0, ["is_cond_time_status"] = 1, ["is_cond_forever_status"] = 1,
                ["time_status"] = g.fashions.Contains(id) ? 0 : 1, ["last_time"] = 0, ["is_dress"] = g.dressed == id ? 1 : 0,
                ["type"] = (int)Row("DataFashionTbl", c => (int)c["id"] == id)["type"],
            })),
        };

        IEnumerable<Reply> FashionActivate(Session s, Growth g, int id)
        {
            var cfg = Row("DataFashionTbl", c => (int)c["id"] == id);
            var replies = new List<Reply>();
            if (cfg == null || g.fashions.Contains(id)
                || !Charge(s.role, GoodsCost(cfg["foreverBuyGoodsCost"], "goodsId", "number"), MoneyCost(cfg["foreverBuyCurrencyCost"], "type", "value"), replies))
                return Refuse(replies, R(23001, new JObject(), REFUSED));
            g.fashions.Add(id);
            replies.Add(R(23002, Fashions(s.role, g)));
            return replies;
        }

        IEnumerable<Reply> FashionDress(Session s, Growth g, int id)
        {
            // Dressing the worn costume again takes it off.
            if (!g.fashions.Contains(id))
                return new[] { R(23003, new JObject(), REFUSED) };
            g.dressed = g.dressed == id ? 0 : id;
            return new[] { R(23002, Fashions(s.role, g)), Outlook(s.role, FASHION_CLOTHES, g.hidden == 1 ? 0 : g.dressed) };
        }

        IEnumerable<Reply> FashionHide(Session s, Growth g, int status)
        {
            // 1 hides the worn costume (the avatar shows its own clothes), 2 shows it again.
            if (status != 1 && status != 2)
                return new[] { R(23004, new JObject(), REFUSED) };
            g.hidden = status;
            return new[] { R(23004, new JObject { ["hidden_status"] = g.hidden }), Outlook(s.role, FASHION_CLOTHES, g.hidden == 1 ? 0 : g.dressed) };
        }

        // ---- mounts (26000-26004, 26024): the first mount comes with the level its row asks ----

        bool GiveMount(Role r, Growth g)
        {
            var first = Table("MountcfgTbl").FirstOrDefault(c => !Table("MountcfgTbl").Any(o => (int)o["nextId"] == (int)c["id"]));
            if (first == null || r.level < (int)first["reqPlayerLv"])
                return false;
            g.mount = new Mount { cfgId = (int)first["id"] };
            return true;
        }

        static JObject MountInfo(Mount m, long power) => new JObject
        {
            ["cfg_id"] = m.cfgId, ["star"] = m.star, ["cur_progress"] = m.progress, ["power"] = power, ["oper_type"] = m.operType,
            ["status"] = m.status, ["fashion"] = m.fashion, ["fashions"] = new JArray(m.fashions.Select(f => new JObject { ["id"] = f.Key, ["lv"] = f.Value, ["time"] = 0 })), ["point"] = 0,
        };

        IEnumerable<Reply> MountRide(Role role, Growth g, int up, int code)
        {
            if (g.mount == null)
                return new[] { R(code, new JObject(), REFUSED) };
            g.mount.status = up == 1 ? 1 : 0;
            g.mount.operType = g.mount.status;
            return new[] { R(26002, new JObject { ["oper_type"] = g.mount.operType, ["status"] = g.mount.status }), Outlook(role, MOUNT, g.mount.status == 1 ? g.mount.cfgId : 0) };
        }

        IEnumerable<Reply> MountTrain(Session s, Growth g, long item)
        {
            var cfg = g.mount == null ? null : Row("MountcfgTbl", c => (int)c["id"] == g.mount.cfgId);
            var cost = (cfg?["upCond"] as JArray)?.FirstOrDefault(c => (long)c["goodsId"] == item);
            var step = cfg == null ? null : Row("MountPracticeDataTbl", c => (int)c["lv"] == (int)cfg["lv"] && (int)c["star"] == g.mount.star);
            var replies = new List<Reply>();
            if (cost == null || step == null || !Charge(s.role, new[] { (item, (int)cost["num"]) }, new (string, long)[0], replies))
                return Refuse(replies, R(26004, new JObject(), REFUSED));
            // One training fills the row's progress step; a full bar raises the star.
            g.mount.progress += (int)step["process"];
            if (g.mount.progress >= (int)step["maxProcess"])
            {
                g.mount.progress = 0;
                g.mount.star++;
            }
            replies.Add(R(26004, new JObject { ["progress_cris"] = new JArray(new JObject { ["progress"] = (int)step["process"], ["critical"] = 1 }) }));
            replies.Add(R(26000, MountInfo(g.mount, Weigh(s.role, MountAttrs(s.role, g)))));
            return replies;
        }

        /// <summary>A mount at its stage's top star is raised to the next row's star 0, for the row's upgradeCond goods at its upgradeAdvanceLv.</summary>
        IEnumerable<Reply> MountUpstage(Session s, Growth g)
        {
            var cfg = g.mount == null ? null : Row("MountcfgTbl", c => (int)c["id"] == g.mount.cfgId);
            var replies = new List<Reply>();
            if (cfg == null || (int)cfg["nextId"] == 0 || g.mount.star < (int)cfg["starsPerId"] || s.role.level < (int)cfg["upgradeAdvanceLv"]
                || !Charge(s.role, GoodsCost(cfg["upgradeCond"]), new (string, long)[0], replies))
                return Refuse(replies, R(26024, new JObject(), REFUSED));
            g.mount.cfgId = (int)cfg["nextId"];
            g.mount.star = g.mount.progress = 0;
            replies.Add(R(26000, MountInfo(g.mount, Weigh(s.role, MountAttrs(s.role, g)))));
            if (g.mount.status == 1)
                replies.Add(Outlook(s.role, MOUNT, g.mount.cfgId));
            return replies;
        }

        // ---- the mount's other pages: skill tiers (26006), souls (26010) and their equipment (26011/26012), costumes (26022-26025) ----

        /// <summary>The mount skill's tiers of the character's career (DataMountSkillTbl, one stage), in order.</summary>
        static List<JObject> SkillRows(Role r) => Table("DataMountSkillTbl").Where(c => (int)c["career"] == r.career).OrderBy(c => (int)c["lv"]).ToList();

        JObject MountSkill(Role r, Mount m) => new JObject
        {
            ["lv"] = m.skillLv, ["stage"] = 1, ["times"] = m.skillTimes,
            ["power"] = Weigh(r, SkillRows(r).Take(m.skillLv).SelectMany(c => c["attr"]).Select(a => Attr((string)a["name"], (int)a["value"]))),
        };

        /// <summary>The next tier, for its coin cost by today's upgrades (bindGold, which the skill page checks against coin), within its daily times.</summary>
        IEnumerable<Reply> MountSkillUp(Session s, Growth g)
        {
            var next = g.mount == null ? null : SkillRows(s.role).ElementAtOrDefault(g.mount.skillLv);
            var costs = next?["bindGold"] as JArray;
            var replies = new List<Reply>();
            if (next == null || costs.Count == 0 || g.mount.skillTimes >= (int)next["timesLimit"][0]["times"]
                || !Charge(s.role, new (long, int)[0], new[] { ("coin", (long)costs[Math.Min(g.mount.skillTimes, costs.Count - 1)]) }, replies))
                return Refuse(replies, R(26006, new JObject(), REFUSED));
            g.mount.skillLv++;
            g.mount.skillTimes++;
            replies.Add(R(26006, MountSkill(s.role, g.mount)));
            return replies;
        }

        /// <summary>A soul, open once the mount's stage reaches its openLv, is trained a level (to maxLevel) for bind diamonds (type 1) or diamonds (2) by its level; it gives its attributes times its level.</summary>
        IEnumerable<Reply> MountSoulTrain(Session s, Growth g, int mountId, int type)
        {
            var soul = Row("MountsoulcfgTbl", c => (int)c["id"] == mountId);
            var cur = g.mount == null ? null : Row("MountcfgTbl", c => (int)c["id"] == g.mount.cfgId);
            int lv = g.mount?.souls.GetValueOrDefault(mountId) ?? 0;
            var costs = soul?[type == 1 ? "bindGoldPerTime" : "goldPerTime"] as JArray;
            var replies = new List<Reply>();
            if (soul == null || cur == null || (int)cur["lv"] < (int)soul["openLv"] || lv >= (int)soul["maxLevel"] || (type != 1 && type != 2)
                || !Charge(s.role, new (long, int)[0], new[] { (type == 1 ? "bind_gold" : "gold", (long)costs[Math.Min(lv, costs.Count - 1)]) }, replies))
                return Refuse(replies, R(26010, new JObject(), REFUSED));
            g.mount.souls[mountId] = ++lv;
            replies.Add(R(26010, new JObject
            {
                ["mount_id"] = mountId, ["soul"] = new JObject { ["level"] = lv },
                ["attrs"] = Indexed(soul["attrs"].Select(a => Attr((string)a["propertyType"], (int)a["propertyValue"] * lv))),
            }));
            return replies;
        }

        /// <summary>A mount equipment piece (goods type 13) from the bag to the mount's equipment, once the chosen mount's soul is at the piece's level; a piece of the same subtype goes back to the bag.</summary>
        IEnumerable<Reply> MountEquip(Session s, Growth g, long id, int mountId)
        {
            var h = Of(s.role);
            var item = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            var row = item == null ? null : GoodsRow(item.goodsId);
            if (row == null || (int)row["type"] != 13 || g.mount == null || g.mount.souls.GetValueOrDefault(mountId) < (int)row["level"])
                return new[] { R(26011, new JObject(), REFUSED) };
            var old = h.goods.FirstOrDefault(x => x.location == MOUNT_EQUIP && (int?)GoodsRow(x.goodsId)?["subtype"] == (int)row["subtype"]);
            var leftBag = new Goods { id = item.id, goodsId = item.goodsId, total = 0, location = BAG, cell = item.cell };
            var leftMount = old == null ? null : new Goods { id = old.id, goodsId = old.goodsId, total = 0, location = MOUNT_EQUIP, cell = old.cell };
            if (old != null)
            {
                old.location = BAG;
                old.cell = item.cell;
            }
            item.location = MOUNT_EQUIP;
            item.cell = (int)row["subtype"] - 1300;
            return new[] { Changed(BAG, leftBag, old), Changed(MOUNT_EQUIP, leftMount, item) };
        }

        IEnumerable<Reply> MountUnequip(Session s, long id)
        {
            var h = Of(s.role);
            var item = h.goods.FirstOrDefault(x => x.id == id && x.location == MOUNT_EQUIP);
            if (item == null || h.goods.Count(x => x.location == BAG) >= h.bagCells)
                return new[] { R(26012, new JObject(), REFUSED) };
            var left = new Goods { id = item.id, goodsId = item.goodsId, total = 0, location = MOUNT_EQUIP, cell = item.cell };
            item.location = BAG;
            item.cell = Enumerable.Range(1, h.bagCells).First(c => !h.goods.Any(x => x.location == BAG && x.cell == c));
            return new[] { Changed(MOUNT_EQUIP, left), Changed(BAG, item) };
        }

        static JObject FashionRow(int id, int lv) => Row("MountFashionDataTbl", c => (int)c["id"] == id && (int)c["level"] == lv);

        /// <summary>A costume is activated at level 1 for the goods of its cost entry (index, 1-based).</summary>
        IEnumerable<Reply> MountFashionActivate(Session s, Growth g, int id, int index)
        {
            var cost = (FashionRow(id, 1)?["cost"] as JArray)?.ElementAtOrDefault(index - 1);
            var replies = new List<Reply>();
            if (cost == null || g.mount == null || g.mount.fashions.ContainsKey(id) || !Charge(s.role, GoodsCost(cost["cost"]), new (string, long)[0], replies))
                return Refuse(replies, R(26023, new JObject(), REFUSED));
            g.mount.fashions[id] = 1;
            replies.Add(R(26000, MountInfo(g.mount, Weigh(s.role, MountAttrs(s.role, g)))));
            return replies;
        }

        /// <summary>An owned costume is raised a level, to the last row of the table, for its level's lvCost.</summary>
        IEnumerable<Reply> MountFashionUp(Session s, Growth g, int id)
        {
            int lv = g.mount?.fashions.GetValueOrDefault(id) ?? 0;
            var replies = new List<Reply>();
            if (lv == 0 || FashionRow(id, lv + 1) == null || !Charge(s.role, GoodsCost(FashionRow(id, lv)["lvCost"]), new (string, long)[0], replies))
                return Refuse(replies, R(26025, new JObject(), REFUSED));
            g.mount.fashions[id] = lv + 1;
            replies.Add(R(26000, MountInfo(g.mount, Weigh(s.role, MountAttrs(s.role, g)))));
            return replies;
        }

        /// <summary>The mount takes an owned costume's look, or its own (id 0).</summary>
        IEnumerable<Reply> MountFashionChange(Session s, Growth g, int id)
        {
            if (g.mount == null || (id != 0 && !g.mount.fashions.ContainsKey(id)))
                return new[] { R(26022, new JObject(), REFUSED) };
            g.mount.fashion = id;
            return new[] { R(26000, MountInfo(g.mount, Weigh(s.role, MountAttrs(s.role, g)))) };
        }

        // ---- wings (27000/27001): the first wing of the career, trained once the level its row asks is reached ----

        bool GiveWing(Role r, Growth g)
        {
            var first = Table("WingcfgTbl").FirstOrDefault(c => (int)c["career"] == r.career && !Table("WingcfgTbl").Any(o => (int)o["nextId"] == (int)c["id"]));
            if (first == null)
                return false;
            int attrs = (first["pointsPerStar"] as JArray)?.Count > 0 ? Row("WingAttrsDataTbl", a => (int)a["id"] == (int)first["id"])?["attrs"]?.Count() ?? 0 : 0;
            g.wing = new Wing { cfgId = (int)first["id"], points = new int[attrs] };
            return true;
        }

        static JObject WingInfo(Wing w, long power) => new JObject
        {
            ["cfg_id"] = w.cfgId, ["star"] = w.star, ["power"] = power, ["fashion"] = w.fashion,
            ["fashions"] = new JArray(w.fashions.Select(f => new JObject { ["id"] = f.Key, ["lv"] = f.Value, ["time"] = 0 })),
            ["point"] = new JArray(w.points.Select((lv, i) => new JObject { ["index"] = i + 1, ["lv"] = lv })),
        };

        IEnumerable<Reply> WingTrain(Session s, Growth g, int index, int item)
        {
            var w = g.wing;
            var cfg = w == null ? null : Row("WingcfgTbl", c => (int)c["id"] == w.cfgId);
            var stars = cfg?["pointsPerStar"] as JArray;
            var cost = (cfg?["upCond"] as JArray)?.FirstOrDefault(c => (int)c["goodsId"] == item);
            var replies = new List<Reply>();
            if (cost == null || s.role.level < (int)cfg["reqPlayerLv"] || index < 1 || index > w.points.Length || w.star >= stars.Count
                || w.points[index - 1] >= (int)stars[w.star]["point"]
                || !Charge(s.role, Purse(Of(s.role), CurrencyName(item)) > 0 ? new (long, int)[0] : new[] { ((long)item, (int)cost["num"]) },
                    Purse(Of(s.role), CurrencyName(item)) > 0 ? new[] { (CurrencyName(item), (long)(int)cost["num"]) } : new (string, long)[0], replies))
                return Refuse(replies, R(27001, new JObject(), REFUSED));
            w.points[index - 1]++;
            // Every attribute at the star's cap raises the star.
            if (w.points.All(p => p >= (int)stars[w.star]["point"]))
                w.star++;
            replies.Add(R(27000, WingInfo(w, Weigh(s.role, WingAttrs(g)))));
            return replies;
        }

        /// <summary>At the stage's top star the wing moves to the next stage (nextId), at its first star with no points, for the stage's goods (upgradeCond) once the character has its level (upgradeAdvanceLv).</summary>
        IEnumerable<Reply> WingUpstage(Session s, Growth g)
        {
            var w = g.wing;
            var cfg = w == null ? null : Row("WingcfgTbl", c => (int)c["id"] == w.cfgId);
            var replies = new List<Reply>();
            if (cfg == null || (int)cfg["nextId"] == 0 || w.star < (int)cfg["starsPerId"] || s.role.level < (int)cfg["upgradeAdvanceLv"]
                || !Charge(s.role, GoodsCost(cfg["upgradeCond"]), new (string, long)[0], replies))
                return Refuse(replies, R(27004, new JObject(), REFUSED));
            w.cfgId = (int)cfg["nextId"];
            w.star = 0;
            w.points = new int[w.points.Length];
            replies.Add(R(27000, WingInfo(w, Weigh(s.role, WingAttrs(g)))));
            return replies;
        }

        static JObject WingFashionRow(int id, int lv) => Row("WingFashionDataTbl", c => (int)c["id"] == id && (int)c["level"] == lv);

        /// <summary>A wing costume bought at level 1 for the cost of its timeCost entry (index, from 1).</summary>
        IEnumerable<Reply> WingFashionActivate(Session s, Growth g, int id, int index)
        {
            var cfg = WingFashionRow(id, 1);
            var cost = (cfg?["timeCost"] as JArray)?.ElementAtOrDefault(index - 1);
            var replies = new List<Reply>();
            if (g.wing == null || cost == null || g.wing.fashions.ContainsKey(id) || !Charge(s.role, GoodsCost(cost["cost"]), new (string, long)[0], replies))
                return Refuse(replies, R(27003, new JObject(), REFUSED));
            g.wing.fashions[id] = 1;
            replies.Add(R(27000, WingInfo(g.wing, Weigh(s.role, WingAttrs(g)))));
            return replies;
        }

        /// <summary>An owned wing costume raised a level, for its level's lvCost, while the table has the next level.</summary>
        IEnumerable<Reply> WingFashionLevelUp(Session s, Growth g, int id)
        {
            int lv = g.wing == null ? 0 : g.wing.fashions.GetValueOrDefault(id);
            var replies = new List<Reply>();
            if (lv == 0 || WingFashionRow(id, lv + 1) == null || !Charge(s.role, GoodsCost(WingFashionRow(id, lv)["lvCost"]), new (string, long)[0], replies))
                return Refuse(replies, R(27005, new JObject(), REFUSED));
            g.wing.fashions[id] = lv + 1;
            replies.Add(R(27005, new JObject { ["id"] = id, ["lv"] = lv + 1 }));
            return replies;
        }

        /// <summary>The wing shows an owned costume (id), or its own look again (id 0).</summary>
        IEnumerable<Reply> WingFashionChange(Session s, Growth g, int id)
        {
            if (g.wing == null || (id != 0 && !g.wing.fashions.ContainsKey(id)))
                return new[] { R(27002, new JObject(), REFUSED) };
            g.wing.fashion = id;
            return new[] { R(27000, WingInfo(g.wing, Weigh(s.role, WingAttrs(g)))) };
        }

        // A cost row may name a currency by its goods id (CurrencyUtil: 1 coin, 2 gold, 3 bind gold).
        static string CurrencyName(long goodsId) => goodsId == 1 ? "coin" : goodsId == 2 ? "gold" : goodsId == 3 ? "bind_gold" : "";

        // ---- skills and runes (14003-14012); the skill state is the world part's (SkillsOf) ----

        IEnumerable<Reply> SkillUp(Session s, int skillId)
        {
            var skills = SkillsOf(s.role);
            skills.level.TryGetValue(skillId, out int lv);
            // The row of the next level holds what reaching it asks (conditions "lv" on the character's level).
            var cfg = Row("SkillupcfgTbl", c => (int)c["id"] == skillId && (int)c["level"] == lv + 1);
            var replies = new List<Reply>();
            if (cfg == null || (cfg["condition"] as JArray ?? new JArray()).Any(c => (string)c["key"] == "lv" && s.role.level < (int)c["value"])
                || !Charge(s.role, GoodsCost(cfg["costGoods"]), MoneyCost(cfg["costCur"], "type", "value"), replies))
                return Refuse(replies, R(14003, new JObject(), REFUSED));
            skills.level[skillId] = lv + 1;
            replies.AddRange(SkillChanged(s.role, GrowthOf(s.role), skillId));
            return replies;
        }

        IEnumerable<Reply> SkillSlot(Session s, int type, int src, int dest)
        {
            // type 1 puts the skill in slot src onto dest (moving what was there back), type 0 takes it off.
            var skills = SkillsOf(s.role);
            int skill = skills.slot.FirstOrDefault(p => p.Value == src).Key;
            if (skill == 0 || (type == 1 && dest < 1))
                return new[] { R(14004, new JObject(), REFUSED) };
            int other = skills.slot.FirstOrDefault(p => p.Value == dest && dest > 0).Key;
            if (other != 0)
                skills.slot[other] = (byte)src;
            skills.slot[skill] = (byte)(type == 1 ? dest : 0);
            return new[] { R(14000, SkillList(s.role, GrowthOf(s.role))) };
        }

        // A rune belongs to the skill its level-up condition names; level 0 is not learned yet.
        static int RuneSkill(JObject c) => (int?)c["levelUpConditon"]?["skillId"] ?? 0;

        // A rune opens at level 1 once its skill reaches the level its first row asks; further levels are bought (14009).
        int RuneLevel(Role r, Growth g, JObject first)
        {
            if (g.runes.TryGetValue((int)first["id"], out int lv))
                return lv;
            SkillsOf(r).level.TryGetValue(RuneSkill(first), out int skillLv);
            return skillLv > 0 && skillLv >= ((int?)first["levelUpConditon"]?["level"] ?? 0) ? 1 : 0;
        }

        JArray RunesOf(Role r, Growth g, int skillId) => new JArray(Table("DataFuwenTbl").Where(c => (int)c["level"] == 1 && (skillId == 0 || RuneSkill(c) == skillId)).Select(c =>
        {
            int id = (int)c["id"];
            g.wornRunes.TryGetValue(RuneSkill(c), out int worn);
            return new JObject { ["id"] = id, ["load"] = worn == id ? 1 : 0, ["level"] = RuneLevel(r, g, c) };
        }));

        JObject Runes(Role r, Growth g) => new JObject { ["info"] = RunesOf(r, g, 0) };

        /// <summary>The world part's skill list with each skill's runes.</summary>
        JObject SkillList(Role r, Growth g)
        {
            var body = SkillListBody(r);
            foreach (var skill in body["skills"] as JArray ?? new JArray())
                skill["fuwen_info"] = RunesOf(r, g, (int)skill["skill_id"]);
            return body;
        }

        /// <summary>The changed skill as the client takes it (14002 SkillRefreshResp), after the full list (14000).</summary>
        IEnumerable<Reply> SkillChanged(Role r, Growth g, int skillId)
        {
            var list = SkillList(r, g);
            yield return R(14000, list);
            var skill = (list["skills"] as JArray ?? new JArray()).FirstOrDefault(x => (int)x["skill_id"] == skillId);
            if (skill != null)
                yield return R(14002, new JObject { ["skill_info"] = skill });
        }

        IEnumerable<Reply> RuneUp(Session s, Growth g, int id)
        {
            var first = Row("DataFuwenTbl", c => (int)c["id"] == id && (int)c["level"] == 1);
            int lv = first == null ? 0 : RuneLevel(s.role, g, first);
            var cfg = lv == 0 ? null : Row("DataFuwenTbl", c => (int)c["id"] == id && (int)c["level"] == lv + 1);
            var replies = new List<Reply>();
            int skillLv = 0;
            if (cfg != null) SkillsOf(s.role).level.TryGetValue(RuneSkill(cfg), out skillLv);
            if (cfg == null || skillLv < ((int?)cfg["levelUpConditon"]?["level"] ?? 0)
                || !Charge(s.role, GoodsCost(cfg["levelUpGoodsCost"]), MoneyCost(cfg["levelUpCurCost"]), replies))
                return Refuse(replies, R(14009, new JObject(), REFUSED));
            g.runes[id] = lv + 1;
            replies.Add(R(14008, Runes(s.role, g)));
            replies.AddRange(SkillChanged(s.role, g, RuneSkill(cfg)));
            return replies;
        }

        IEnumerable<Reply> RuneWear(Session s, Growth g, int skillId, int runeId)
        {
            var cfg = Row("DataFuwenTbl", c => (int)c["id"] == runeId && (int)c["level"] == 1);
            if (cfg == null || RuneSkill(cfg) != skillId || RuneLevel(s.role, g, cfg) == 0)
                return new[] { R(14010, new JObject(), REFUSED) };
            g.wornRunes[skillId] = runeId;
            return new[] { R(14008, Runes(s.role, g)) }.Concat(SkillChanged(s.role, g, skillId));
        }

        // ---- nobility (13333-13336) ----

        Reply DukeTimes(Growth g) => R(13336, new JObject { ["times"] = g.rewardTimes, ["refresh_sec"] = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 + 1) * 86400 });

        IEnumerable<Reply> DukeLevelUp(Session s, Growth g)
        {
            var cfg = Row("DataDukeTbl", c => (int)c["level"] == g.dukeLv + 1);
            var replies = new List<Reply>();
            if (cfg == null || s.role.level < (int)cfg["needPlayerLv"]
                || !Charge(s.role, GoodsCost(cfg["costGoods"], "goodsId", "number"), MoneyCost(cfg["costCurrency"], "currency", "value"), replies))
                return Refuse(replies, R(13334, new JObject(), REFUSED));
            g.dukeLv++;
            // A new rank brings that day's pay.
            g.rewardTimes = 1;
            replies.Add(R(13018, new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = DUKE_LV, ["data"] = g.dukeLv }) }));
            replies.Add(DukeTimes(g));
            return replies;
        }

        IEnumerable<Reply> DukeReward(Session s, Growth g)
        {
            var cfg = Row("DataDukeTbl", c => (int)c["level"] == g.dukeLv);
            if (cfg == null || g.rewardTimes <= 0)
                return new[] { R(13333, new JObject(), REFUSED), DukeTimes(g) };
            g.rewardTimes--;
            var h = Of(s.role);
            foreach (var c in cfg["rewardCurrency"] as JArray ?? new JArray())
                Earn(h, (string)c["currency"], (long)c["value"]);
            var added = (cfg["rewardGoods"] as JArray ?? new JArray()).Select(c => Add(h, BAG, (long)c["goodsId"], (int)c["number"], (int?)c["bind"] ?? 0, 0)).ToArray();
            return new[] { Money(s.role, h), Changed(BAG, added), DukeTimes(g) };
        }

        static void Earn(Holdings h, string currency, long amount)
        {
            if (currency == "coin") h.coin += amount;
            else if (currency == "gold") h.gold += amount;
            else if (currency == "bind_gold") h.bindGold += amount;
        }

        IEnumerable<Reply> DukeBuff(Growth g, int buffId)
        {
            var cfg = Row("DataDukeTbl", c => (int)c["level"] == g.dukeLv);
            if (cfg == null || !(cfg["buffids"] as JArray ?? new JArray()).Any(b => (int)b == buffId))
                return new[] { R(13335, new JObject(), REFUSED) };
            return new[] { R(13335, new JObject { ["buff_id"] = buffId, ["cd"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (int)cfg["switchInterval"] }) };
        }

        // ---- medals (15700/15701): the medal is a goods whose id is its MedalUpgradeTbl row ----

        IEnumerable<Reply> MedalClaim(Session s)
        {
            var rows = Table("MedalUpgradeTbl");
            var h = Of(s.role);
            var first = rows.FirstOrDefault(c => !rows.Any(o => (int)o["nextId"] == (int)c["id"]));
            if (first == null || h.goods.Any(x => rows.Any(c => (long)c["id"] == x.goodsId)))
                return new[] { R(15700, new JObject { ["status"] = REFUSED }) };
            return new[] { Changed(BAG, Add(h, BAG, (int)first["id"], 1, 1, 0)), R(15700, new JObject { ["status"] = 0 }) };
        }

        IEnumerable<Reply> MedalUpgrade(Session s, long medalId)
        {
            var h = Of(s.role);
            var medal = h.goods.FirstOrDefault(x => x.id == medalId);
            var cfg = medal == null ? null : Row("MedalUpgradeTbl", c => (long)c["id"] == medal.goodsId);
            var replies = new List<Reply>();
            // The guild contribution the medal view shows and checks is taken from the member's standing; other costs from the purse.
            var money = cfg == null ? new List<(string, long)>() : MoneyCost(cfg["upCurrency"]).ToList();
            long donate = money.Where(c => c.Item1 == "donate").Sum(c => c.Item2);
            var st = SocialOf(s.role.id);
            if (cfg == null || (int)cfg["nextId"] == 0 || s.role.level < (int)cfg["upLv"] || st.donate < donate
                || !Charge(s.role, GoodsCost(cfg["upGoods"], "id", "num"), money.Where(c => c.Item1 != "donate"), replies))
                return Refuse(replies, R(15701, new JObject { ["status"] = REFUSED }));
            st.donate -= (int)donate;
            medal.goodsId = (int)cfg["nextId"];
            replies.Add(Contribution(s.role));
            replies.Add(R(40013, new JObject { ["info"] = GuildMember(s.role.id, false) }));   // the member record the view reads the contribution from
            replies.Add(Changed(medal.location, medal));
            replies.Add(R(15701, new JObject { ["status"] = 0 }));
            return replies;
        }

        // ---- cards (25001-25004; the card info also goes out at login, 13001) ----

        static JObject CardInfo(Card c) => new JObject { ["card_id"] = c.id, ["star"] = c.star, ["num"] = c.num };

        JObject Cards(Role r, Growth g) => new JObject
        {
            ["cards_info"] = new JArray(g.cards.Values.Select(CardInfo)), ["obtain_attr"] = CombosAttr(r, g), ["combination_ids"] = new JArray(g.combos),
        };

        /// <summary>The activated sets' attributes for the character's career (DataPlayerCardCombinationTbl effectAttr).</summary>
        IEnumerable<JToken> ComboAttrs(Role r, Growth g) => g.combos.SelectMany(id => Row("DataPlayerCardCombinationTbl", c => (int)c["combinationId"] == id)["effectAttr"]
            .Where(e => (int)e["career"] == r.career).SelectMany(e => e["addAttr"]?["add"] ?? new JArray()));

        JArray CombosAttr(Role r, Growth g) => new JArray(ComboAttrs(r, g).GroupBy(a => (string)a["propertyType"])
            .Select(k => new JObject { ["index"] = PropertyIndex[k.Key], ["data"] = k.Sum(a => (int)a["propertyValue"]) }));

        /// <summary>A set is activated once every card in it has its star (25003).</summary>
        IEnumerable<Reply> CardCombine(Role r, Growth g, int id)
        {
            var cfg = Row("DataPlayerCardCombinationTbl", c => (int)c["combinationId"] == id);
            if (cfg == null || g.combos.Contains(id) || cfg["combination"].Any(c => !g.cards.TryGetValue((int)c["cardId"], out var card) || card.star < (int)c["star"]))
                return new[] { R(25003, new JObject(), REFUSED) };
            g.combos.Add(id);
            return new[] { R(25003, new JObject { ["obtain_attr"] = CombosAttr(r, g), ["combination_ids"] = new JArray(g.combos) }) };
        }

        IEnumerable<Reply> CardCollect(Session s, Growth g, int cardId)
        {
            // CardItem's level-up button: the card goods in the bag go into the collection (each copy adds one to its
            // count), then the star goes up when the count covers the next star's cost, as the button offers both.
            var cfg = Row("DataPlayerCardTbl", c => (int)c["cardId"] == cardId);
            var h = Of(s.role);
            int copies = h.goods.Where(x => x.location == BAG && x.goodsId == cardId).Sum(x => x.total);
            g.cards.TryGetValue(cardId, out var card);
            if (cfg == null || copies == 0 && card == null)
                return new[] { R(25002, new JObject(), REFUSED) };
            if (card == null)
                g.cards[cardId] = card = new Card { id = cardId, star = (int)cfg["initStar"] };
            card.num += copies;
            var raised = CardStar(s, g, cardId).ToList();
            if (copies == 0)
                return raised;
            // Copies taken without a star: the reply tells the new count.
            return raised.Last().err == 0 ? raised.Prepend(TakeAll(h, cardId, copies))
                : new[] { TakeAll(h, cardId, copies), R(25002, new JObject { ["card_info_list"] = CardInfo(card) }) };
        }

        IEnumerable<Reply> CardStar(Session s, Growth g, int cardId)
        {
            g.cards.TryGetValue(cardId, out var card);
            var cost = card == null ? null : Row("DataPlayerCardCostTbl", c => (int)c["cardId"] == cardId && (int)c["star"] == card.star + 1);
            var max = Row("DataPlayerCardTbl", c => (int)c["cardId"] == cardId);
            var replies = new List<Reply>();
            if (cost == null || card.star >= (int)max["maxStar"] || card.num < (int)cost["cost"]
                || !Charge(s.role, GoodsCost(cost["goodsCost"]), MoneyCost(cost["currencyCost"]), replies))
                return Refuse(replies, R(25002, new JObject(), REFUSED));
            card.num -= (int)cost["cost"];
            card.star++;
            replies.Add(R(25002, new JObject { ["card_info_list"] = CardInfo(card) }));
            return replies;
        }

        // ---- achievements (13337-13340; 13337 goes out at login, 13001) and titles (13104-13107, 13369) ----

        /// <summary>The character reached a level: its level event goes out (13339); call after a level change.</summary>
        IEnumerable<Reply> LevelReached(Session s)
        {
            yield return EventCount(GrowthOf(s.role), EVENT_LEVEL, s.role.level);
            foreach (var q in QuestLevelReached(s))
                yield return q;
        }

        /// <summary>A monster fell to the character: its kill count goes out (13339).</summary>
        Reply MonsterKilled(Role r) => EventCount(GrowthOf(r), EVENT_KILL, GrowthOf(r).events.TryGetValue(EVENT_KILL, out int kills) ? kills + 1 : 1);

        Reply EventCount(Growth g, int key, int value)
        {
            g.events[key] = value;
            return R(13339, new JObject { ["event_count"] = new JArray(new JObject { ["key"] = key, ["subkey"] = 0, ["value"] = value }) });
        }

        IEnumerable<Reply> AchievementClaim(Session s, Growth g, int id)
        {
            var cfg = Row("DataAchievementTbl", c => (int)c["id"] == id && (int)c["career"] == s.role.career);
            g.events.TryGetValue(cfg == null ? 0 : (int)cfg["conditionKey"], out int count);
            if (cfg == null || g.finished.ContainsKey(id) || count < (int)cfg["condition2"])
                return new[] { R(13340, new JObject(), REFUSED) };
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            g.finished[id] = now;
            var h = Of(s.role);
            foreach (var c in cfg["rewardCurrency"] as JArray ?? new JArray())
                Earn(h, (string)c["currency"], (long)c["value"]);
            var added = (cfg["rewardGoods"] as JArray ?? new JArray()).Select(c => Add(h, BAG, (long)c["goodsId"], (int)c["number"], (int?)c["bind"] ?? 1, 0)).ToArray();
            var replies = new List<Reply>
            {
                R(13338, new JObject { ["obtain_power"] = Weigh(s.role, AchievementAttrs(g)), ["finished"] = new JObject { ["key"] = id, ["value"] = now }, ["obtain_attr"] = Indexed(AchievementAttrs(g)) }),
                Money(s.role, h), Changed(BAG, added),
            };
            int title = (int?)cfg["rewardTitle"] ?? 0;
            if (title > 0 && g.titles.Add(title))
                replies.Add(Titles(g));
            return replies;
        }

        /// <summary>The achievements at login (13337): the finished ones, the event counts, and what the finished give.</summary>
        JObject Achievements(Role r, Growth g) => new JObject
        {
            ["obtain_power"] = Weigh(r, AchievementAttrs(g)), ["obtain_attr"] = Indexed(AchievementAttrs(g)),
            ["finished"] = new JArray(g.finished.Select(f => new JObject { ["key"] = f.Key, ["value"] = f.Value })),
            ["event_count"] = new JArray(g.events.Select(e => new JObject { ["key"] = e.Key, ["subkey"] = 0, ["value"] = e.Value })),
        };

        Reply Titles(Growth g) => R(13106, new JObject
        {
            ["owned"] = new JArray(g.titles.Select(t => new JObject { ["id"] = t, ["time"] = 0 })),
            ["current"] = new JArray(g.worn.Values),
        });

        IEnumerable<Reply> TitleAcquire(Session s, Growth g, int id)
        {
            var cfg = Row("TitlecfgTbl", c => (int)c["id"] == id);
            var replies = new List<Reply>();
            if (cfg == null || g.titles.Contains(id) || s.role.level < (int)cfg["level"]
                || !Charge(s.role, GoodsCost(cfg["costGoods"], "goodsId", "num"), new (string, long)[0], replies))
                return Refuse(replies, R(13104, new JObject(), REFUSED));
            g.titles.Add(id);
            replies.Add(Titles(g));
            return replies;
        }

        IEnumerable<Reply> TitleWear(Session s, Growth g, int id)
        {
            // One title of each type is worn; the avatar's header shows the worn ones (outlook TITLE, their ids in extra_data).
            var cfg = Row("TitlecfgTbl", c => (int)c["id"] == id);
            if (cfg == null || !g.titles.Contains(id))
                return new[] { R(13105, new JObject(), REFUSED) };
            g.worn[(int)cfg["type"]] = id;
            return new[] { Titles(g), TitleOutlook(s.role, g) };
        }

        static Reply TitleOutlook(Role r, Growth g) => R(12106, new JObject
        {
            ["player_id"] = r.id,
            ["outlook_property"] = new JArray(new JObject { ["property_id"] = TITLE, ["cfg_id"] = g.worn.Values.FirstOrDefault(), ["fashion_id"] = 0, ["extra_data"] = new JArray(g.worn.Values) }),
        });
    }
}
