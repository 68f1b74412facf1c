// Stand-in for the game's servers: bag (and its cells), equipment, warehouse, NPC shops, mall and level
// sales, auction, trade, forging, gems, rename, reincarnation, grow fund, VIP gifts and recharge replies, each computed from the
// request and the player's goods and money kept here per character for the run, with prices and
// costs from the client's own tables. A new character owns nothing but its starting coin; payment
// is never made (a recharge order is answered unpaid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Store locations (the client's EquipLocation): equipment, gems, bag, warehouse, mount equipment.
        const int EQUIPMENT = 1, STONES = 3, BAG = 4, WAREHOUSE = 5, MOUNT_EQUIP = 6;
        const int BAG_CELLS = 40, WAREHOUSE_CELLS = 40;
        const int START_COIN = 1000;
        // PlayerProperty.IntPropertyUpdateType indices sent in 13018.
        const byte COIN = 4, GOLD = 5, BIND_GOLD = 7;
        const int REFUSED = 1;
        const int HP_POTION = 301;  // GoodscfgTbl subtype of HP potions (the client's GOODS_SUBTYPE_POTION_TIMELY_HP)
        const int MP_POTION = 302;  // and of MP potions (GOODS_SUBTYPE_POTION_TIMELY_MP)

        class Goods
        {
            public long id, goodsId;
            public int total, bind, location, strengthen, price;
            public int spirit;  // spirit infusion level (GoodsInfo.spirit_lv)
            public JArray rand = new JArray();  // random properties (GoodsInfo.rand_property_list)
            public JArray effects = new JArray(), effectsTemp = new JArray();  // special effects, and a recast's candidates (special_effect, effect_temp)
            public int cell;  // the goods' place in its store (1-based; for equipment its slot), sent as GoodsInfo.location
            public Goods[] more = new Goods[0];  // the other entries the Add that returned this one filled, sent with it in the next update
        }

        class Holdings
        {
            public long coin = START_COIN, gold, bindGold;
            public readonly List<Goods> goods = new List<Goods>();
            public readonly Dictionary<(int column, int cell), long> gems = new Dictionary<(int, int), long>();
            public readonly List<int> funds = new List<int>();
            public readonly HashSet<int> fundRewards = new HashSet<int>();       // grow fund rewards claimed (DataGrowFundRewardTbl ids)
            public readonly List<JObject> auctionLogs = new List<JObject>();  // AuctionLog: op_type 1 bought, 2 sold
            public bool logsUnread;                                            // a sale since the log was last read (41029)
            public int vip;
            public readonly Dictionary<int, (DateTime day, int count)> shopBought = new Dictionary<int, (DateTime, int)>();  // NPC shop buys (46025), by shop goods id
            public readonly HashSet<long> levelSalesBought = new HashSet<long>();  // level sale ids bought (46011)
            public readonly HashSet<int> vipRewardsTaken = new HashSet<int>();      // VIP levels whose gift was taken
            public int bagCells = BAG_CELLS, vipCells;  // the bag's size and the cell tiers bought (15200, CellbuycfgTbl)
            public int innerLv, innerValue, innerExchanges;
            public readonly Dictionary<int, int> parts = new Dictionary<int, int>();  // part strengthening levels (the sheet's strengthen tab), by equipment place
            public byte showLocation;       // the head page's location privacy (13388; PlayerAllInfo.is_show_location, 0 hidden)
            public string iconUrl = "";     // the head image uploaded (13332; PlayerAllInfo.icon_url)
            public readonly Dictionary<DateTime, long> goldSpent = new Dictionary<DateTime, long>();  // diamonds (gold) paid, by day (the spending rebate)
        }

        class Listing
        {
            public long id, seller;
            public Goods goods;
            public int unitPrice;
        }

        readonly Dictionary<long, Holdings> holdings = new Dictionary<long, Holdings>();
        readonly List<Listing> auction = new List<Listing>();
        long nextGoodsId = 1, nextListingId = 1;

        Holdings Of(Role r)
        {
            if (!holdings.TryGetValue(r.id, out var h))
                holdings[r.id] = h = new Holdings();
            return h;
        }

        IEnumerable<Reply> ItemJob(Session s, int code, JObject req)
        {
            var h = Of(s.role);
            switch (code)
            {
                case 15510: return StoreList(s, h, (int?)req["location"] ?? BAG).Concat(((int?)req["location"] ?? BAG) == BAG ? new[] { R(13432, InnerInfo(s.role, h)), R(15811, GemInfo(h)), R(15000, PartsInfo(h)), R(46024, NewShops(h, Table("DataNewShopTbl").Select(r => (int)r["id"]))) } : new Reply[0]);
                case 15200: return BuyCells(s, h, (int?)req["vip_cell"] ?? 0);
                case 15142: return new[] { R(code, new JObject { ["cell_num"] = h.goods.Count(g => g.location == STONES) }) };
                case 15532: return Sort(s, h, (int?)req["location"] ?? BAG);
                case 15550: return Use(s, h, (long?)req["id"] ?? 0, (int?)req["num"] ?? 1);
                case 15551: return Destroy(h, (long?)req["id"] ?? 0);
                case 15521: return Sell(s, h, req["sell_goods_list"] as JArray ?? new JArray());
                case 15900: return new[] { Changed(BAG, Add(h, BAG, (long?)req["goods_id"] ?? 0, 1, 0, 0)) };
                case 15151: return Move(h, req["ids"] as JArray, BAG, WAREHOUSE, 15144);
                case 15152: return Move(h, req["ids"] as JArray, WAREHOUSE, BAG, 15140);
                case 15600: return NpcBuy(s, h, (int?)req["shop_id"] ?? 0, (long?)req["shop_item_id"] ?? 0);
                case 15554: return Strengthen(s, h, (long?)req["id"] ?? 0);
                case 15001: return StrengthenPart(s, h, (int?)req["loc"] ?? 0);
                case 15573: return RefreshReplace(s, h, (long?)req["equip_id"] ?? 0, (int?)req["index"] ?? 0, (long?)req["equip_rep_id"] ?? 0, (int?)req["index_rep"] ?? 0);
                case 15575: return RefreshExtend(s, h, (long?)req["equip_id"] ?? 0, (long?)req["child_equip_id"] ?? 0);
                case 15805: return Graduale(s, h, (long?)req["dest_id"] ?? 0);
                case 15576: return RecastEffects(s, h, (long?)req["id"] ?? 0);
                case 15577: return ChangeEffect(h, (long?)req["id"] ?? 0, (int?)req["pos"] ?? 0);
                case 15570: return StrengthenExtend(s, h, (long?)req["extend_equip_id"] ?? 0, (long?)req["equip_id"] ?? 0, (int?)req["type"] ?? 0);
                case 15558: return ComposeRecipe(s, h, (long?)req["compose_id"] ?? 0, Math.Max(1, (int?)req["compose_num"] ?? 1));
                case 15579: return SpiritUse(s, h, (long?)req["id"] ?? 0);
                case 15555: return BuyStrengthenChance(s, h, (long?)req["id"] ?? 0, (int?)req["type"] ?? 0);
                case 15530: return Equip(s, h, (long?)req["id"] ?? 0);
                case 15531: return Unequip(s, h, (long?)req["id"] ?? 0);
                case 13329: return Rename(s, h, ((string)req["new_name"] ?? "").Trim());
                case 13388: h.showLocation = (byte)((int?)req["is_show"] == 1 ? 1 : 0); return new[] { R(13018, new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = 80, ["data"] = h.showLocation }) }) };
                case 13332: h.iconUrl = (string)req["icon_url"] ?? ""; return new Reply[0];
                case 15808: return Inlay(s, h, (int?)req["column"] ?? 0, (int?)req["cell"] ?? 0, (long?)req["goodsid"] ?? 0);
                case 15809: return TearDown(s, h, (int?)req["column"] ?? 0, (int?)req["cell"] ?? 0);
                case 15812: return GemLevelUp(s, h, (int?)req["column"] ?? 0, (int?)req["cell"] ?? 0);
                case 46000: return new[] { R(code, new JObject { ["type"] = (int?)req["type"] ?? 0, ["time"] = 0, ["list"] = new JArray(MallRows.Where(m => m.type == ((int?)req["type"] ?? 0)).OrderBy(m => !WhereFromMall(m)).Select(MallInfo)) }) };
                case 46025: return NewShopBuy(s, h, (int?)req["shop_goods_id"] ?? 0, (int?)req["num"] ?? 0, (string)req["cost_type"] ?? "");
                case 46001: return MallBuy(s, h, (long?)req["shopid"] ?? 0, (int?)req["currency_no"] ?? 0, Math.Max(1, (int?)req["number"] ?? 1));
                case 41028: return new[] { R(41020, AuctionPage(req, SellHallQuery(req))) };  // the sell hall's page request, answered with the page
                case 41022: return AuctionBuy(s, h, (long?)req["auction_item_id"] ?? 0);
                case 41023: return PutOffShelves(s, h, (long?)req["auction_item_id"] ?? 0);
                case 41000: return TradeRequest(s, (long?)req["player_id"] ?? 0);
                case 41001: return TradeRespond(s, (long?)req["player_id"] ?? 0, (int?)req["response"] ?? 0);
                case 41002: return TradeOffer(s, h, req["goods"] as JObject);
                case 41010: return TradeWithdraw(s, (int?)req["postion"] ?? 0);
                case 41003: return TradeState(s, (int?)req["state"] ?? 0);
                case 41004: return TradeCancel(s);
                case 13351: return GrowFundBuy(s, h, (int?)req["id"] ?? 0);
                case 13352: return GrowFundReward(s, h, (int?)req["id"] ?? 0);
                case 15800: return Decompose(s, h, req["id"] as JArray ?? new JArray());
                case 13430: return InnerExchange(s, h);
                case 13431: return InnerLevelUp(s, h);
                case 46010: return new[] { R(code, new JObject { ["list"] = new JArray(LevelSales.Select(l => LevelSaleInfo(l, h))) }) };
                case 46011: return LevelSaleBuy(s, h, (long?)req["shopid"] ?? 0, (int?)req["no"] ?? 0);
                case 13071: return new[] { R(code, VipRewards(h)) };
                case 13070: return VipRewardTake(s, h, (int?)req["level"] ?? 0);
                // The order is placed (status 1, so the client asks the billing address, Http.cs, to pay it, which answers unpaid).
                case 13005: return new[] { R(code, new JObject { ["recharge_order"] = new JObject { ["recharge_type"] = (int?)req["recharge_type"] ?? 0, ["index"] = (int?)req["index"] ?? 0, ["amount"] = (int?)req["money"] ?? 0, ["status"] = 1 } }) };
                case 46003: return new[] { R(code, new JObject { ["id"] = (int?)req["id"] ?? 0, ["result"] = REFUSED }) };  // nothing recharged, so no recharge gift
                case 41020: return new[] { R(code, AuctionPage(req)) };
                case 41021: return PutOnShelves(s, h, (long?)req["item_id"] ?? 0, (int?)req["item_num"] ?? 0, (int?)req["unit_price"] ?? 0);
                case 41024: return new[] { R(code, new JObject { ["self_sale_info_list"] = new JArray(auction.Where(l => l.seller == s.role.id).Select(ListingInfo)) }) };
                case 41026: return new[] { R(code, AuctionLogs(h)) };
                case 41029: h.logsUnread = false; return new Reply[0];
                default: return null;
            }
        }

        static JObject Info(Goods g) => new JObject
        {
            ["id"] = g.id, ["goods_id"] = g.goodsId, ["total"] = g.total, ["bind"] = g.bind, ["location"] = g.cell,
            ["strengthen"] = g.strengthen, ["spirit_lv"] = g.spirit, ["lucky"] = 0, ["recommended_price"] = g.price,
            ["rand_property_list"] = new JArray(g.rand), ["special_effect"] = new JArray(g.effects), ["effect_temp"] = new JArray(g.effectsTemp),
        };

        static Reply Changed(int location, params Goods[] changed)
        {
            var list = new JArray(changed.Where(g => g != null).SelectMany(g => { var all = g.more.Prepend(g).ToArray(); g.more = new Goods[0]; return all; }).Select(Info));
            int code = location == EQUIPMENT ? 15141 : location == WAREHOUSE ? 15144 : location == MOUNT_EQUIP ? 15145 : location == STONES ? 15803 : 15140;
            return R(code, location == BAG ? new JObject { ["flag"] = 1, ["goods_list"] = list } : new JObject { ["goods_list"] = list });
        }

        Reply Money(Role r, Holdings h) => R(13018, new JObject
        {
            ["obj_id"] = r.id,
            ["change_list"] = new JArray(
                new JObject { ["index"] = COIN, ["data"] = h.coin },
                new JObject { ["index"] = GOLD, ["data"] = h.gold },
                new JObject { ["index"] = BIND_GOLD, ["data"] = h.bindGold }),
        });

        IEnumerable<Reply> StoreList(Session s, Holdings h, int location)
        {
            var inStore = h.goods.Where(g => g.location == location).ToList();
            int max = location == BAG ? h.bagCells : location == WAREHOUSE ? WAREHOUSE_CELLS : inStore.Count;
            var reply = R(15510, new JObject
            {
                ["location"] = location, ["use_cell"] = inStore.Count, ["max_cell"] = max, ["vip_cell"] = location == BAG ? h.vipCells : 0,
                ["goods_list"] = new JArray(inStore.Select(Info)),
            });
            return new[] { reply };
        }

        Goods Add(Holdings h, int location, long goodsId, int count, int bind, int price)
        {
            if (goodsId <= 0 || count <= 0)
                return null;
            // Goods fill the room left in stacks of the same id and binding, then new entries of at most GoodscfgTbl's maxOverlap
            // each (goods that don't stack, one a piece); without cells for them all nothing is added. The other entries filled
            // ride on the returned one (more) to the next bag update.
            int overlap = Math.Max(1, (int?)GoodsRow(goodsId)?["maxOverlap"] ?? 1);
            var filled = h.goods.Where(g => g.location == location && g.goodsId == goodsId && g.bind == bind && g.total < overlap).ToList();
            if (h.goods.Count(g => g.location == location) + (Math.Max(0, count - filled.Sum(g => overlap - g.total)) + overlap - 1) / overlap > (location == BAG ? h.bagCells : BAG_CELLS))
                return null;
            foreach (var g in filled.ToList())
                if (count == 0) filled.Remove(g); else { int n = Math.Min(count, overlap - g.total); g.total += n; count -= n; }
            for (int n; count > 0; count -= n)
            {
                var g = new Goods { id = nextGoodsId++, goodsId = goodsId, total = n = Math.Min(count, overlap), bind = bind, location = location, price = price, rand = RandProperties(goodsId) };
                g.cell = FreeCell(h, location);
                h.goods.Add(g);
                filled.Add(g);
            }
            filled[0].more = filled.Skip(1).ToArray();
            return filled[0];
        }

        /// <summary>The random properties a new piece rolls: as many as GoodscfgTbl's maxRandNum gives (weighed by ratio), each one of
        /// the character's attributes (its 13018 index) with 1..5 a piece level; the refresh page moves them between pieces.</summary>
        JArray RandProperties(long goodsId)
        {
            var counts = (GoodsRow(goodsId)?["maxRandNum"] as JArray ?? new JArray()).ToList();
            int n = counts.Count == 0 ? 0 : (int?)counts[Weighted(luck, counts.Select(c => (int?)c["ratio"] ?? 0).ToList())]["num"] ?? 0;
            int level = Math.Max(1, (int?)GoodsRow(goodsId)?["level"] ?? 1);
            return new JArray(Enumerable.Range(0, n).Select(_ => new JObject { ["type"] = 0, ["key"] = Attrs[luck.Next(Attrs.Length)].index, ["value"] = luck.Next(1, 6) * level, ["is_best"] = 0 }));
        }

        /// <summary>The lowest free place (1-based) in a store.</summary>
        static int FreeCell(Holdings h, int location)
        {
            var used = new HashSet<int>(h.goods.Where(x => x.location == location).Select(x => x.cell));
            int cell = 1;
            while (used.Contains(cell))
                cell++;
            return cell;
        }

        /// <summary>Takes a cost in one currency ("coin", "gold", "bind_gold"); false, and nothing taken, when the purse is short.</summary>
        bool Pay(Holdings h, string currency, long amount)
        {
            long have = currency == "gold" ? h.gold : currency == "bind_gold" ? h.bindGold : h.coin;
            if (amount < 0 || amount > have)
                return false;
            if (currency == "gold") { h.gold -= amount; h.goldSpent[DateTime.UtcNow.Date] = (h.goldSpent.TryGetValue(DateTime.UtcNow.Date, out var day) ? day : 0) + amount; }
            else if (currency == "bind_gold") h.bindGold -= amount;
            else h.coin -= amount;
            return true;
        }

        /// <summary>Takes count of one goods id from the bag (spread over its stacks); null, and nothing taken, when the bag holds fewer.
        /// Returns the last stack touched (total 0 when used up) for Changed(BAG, ...).</summary>
        Goods Take(Holdings h, long goodsId, int count)
        {
            var stacks = h.goods.Where(g => g.location == BAG && g.goodsId == goodsId).ToList();
            if (count <= 0 || stacks.Sum(g => g.total) < count)
                return null;
            Goods last = null;
            foreach (var g in stacks)
            {
                if (count == 0)
                    break;
                int n = Math.Min(count, g.total);
                g.total -= n;
                count -= n;
                if (g.total == 0)
                    h.goods.Remove(g);
                last = g;
            }
            return last;
        }

        // Bag cells: tier n of CellbuycfgTbl (vipLv n, bought in order) needs VIP level n; its cost is taken in bound
        // gold, or in gold when the bound gold is short (the cost the client's dialog shows); the bag grows to the
        // row's totalCell, and the client asks for the bag (15510) again on status 1.
        IEnumerable<Reply> BuyCells(Session s, Holdings h, int tier)
        {
            var row = Table("CellbuycfgTbl").FirstOrDefault(r => (int?)r["vipLv"] == tier);
            int Cost(string type) => (int?)(row?["buyGold"] as JArray)?.FirstOrDefault(c => (string)c["type"] == type)?["num"] ?? 0;
            bool paid = row != null && tier == h.vipCells + 1 && h.vip >= tier
                && (h.bindGold >= Cost("bind_gold") ? Pay(h, "bind_gold", Cost("bind_gold")) : Pay(h, "gold", Cost("gold")));
            if (paid)
            {
                h.vipCells = tier;
                h.bagCells = (int?)row["totalCell"] ?? h.bagCells;
            }
            var body = new JObject
            {
                ["vip_cell"] = h.vipCells, ["status"] = paid ? 1 : 0,
                ["total_num"] = Table("CellbuycfgTbl").Count(r => (int?)r["vipLv"] > h.vipCells),  // tiers still to buy
            };
            return paid ? new[] { R(15200, body), Money(s.role, h) } : new[] { R(15200, body, REFUSED) };
        }

        IEnumerable<Reply> Sort(Session s, Holdings h, int location)
        {
            var sorted = h.goods.Where(g => g.location == location).OrderBy(g => g.goodsId).ThenBy(g => g.id).ToList();
            h.goods.RemoveAll(g => g.location == location);
            for (int i = 0; i < sorted.Count; i++)
                sorted[i].cell = i + 1;
            h.goods.AddRange(sorted);
            return StoreList(s, h, location);
        }

        IEnumerable<Reply> Use(Session s, Holdings h, long id, int num)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            var p = PlaceOf(s.role);
            int subtype = (int?)GoodsRow(g?.goodsId ?? 0)?["subtype"] ?? 0;
            var fruit = Row("FruitAttrGoodsDataTbl", c => (long)c["goodsId"] == (g?.goodsId ?? 0));
            // A potion whose HP (or MP) is full, or fruit past its limit, is refused and kept; a full HP is told as the potion button tells it (TipsDataTbl 3241).
            if (g == null || num <= 0 || num > g.total || subtype == HP_POTION && p.hp >= p.hpMax || subtype == MP_POTION && p.mp >= p.mpMax || fruit != null && num > FruitRoom(s.role, (string)fruit["attr"]))
                return new[] { R(15550, new JObject { ["goods_id"] = id, ["status"] = 0 }, REFUSED) }.Concat(subtype == HP_POTION && p.hp >= p.hpMax ? new[] { Tip(3241) } : new Reply[0]);
            g.total -= num;
            if (g.total == 0)
                h.goods.Remove(g);
            var replies = new List<Reply> { R(15550, new JObject { ["goods_id"] = g.goodsId, ["status"] = 1 }), Changed(BAG, g) };
            // An HP potion (GoodscfgTbl subtype 301) gives back its otherValue in HP a use, up to the limit, as the hero and those near see HP regained (12004).
            if (subtype == HP_POTION && p.hp > 0)
            {
                p.hp = Math.Min(p.hpMax, p.hp + ((int?)GoodsRow(g.goodsId)["otherValue"] ?? 0) * num);
                TeamHp(s.role);
                var regain = new JObject { ["obj_type"] = T_PLAYER, ["obj_id"] = s.role.id, ["obj_cur_hp"] = p.hp, ["obj_max_hp"] = p.hpMax, ["from_type"] = T_PLAYER, ["from_id"] = s.role.id };
                ToNear(s, 12004, regain);
                replies.Add(R(12004, regain));
                replies.Add(R(13018, new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = P_HP, ["data"] = p.hp }) }));
            }
            // An MP potion (302) gives back its otherValue in MP likewise; only the hero reads its MP (13018).
            if (subtype == MP_POTION && p.hp > 0)
            {
                p.mp = Math.Min(p.mpMax, p.mp + ((int?)GoodsRow(g.goodsId)["otherValue"] ?? 0) * num);
                replies.Add(R(13018, new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = P_MP, ["data"] = p.mp }) }));
            }
            if (fruit != null)
                replies.AddRange(EatFruit(s, (string)fruit["attr"], num));
            return replies;
        }

        IEnumerable<Reply> Destroy(Holdings h, long id)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            if (g == null)
                return new[] { R(15551, new JObject(), REFUSED) };
            h.goods.Remove(g);
            g.total = 0;
            return new[] { Changed(BAG, g) };
        }

        IEnumerable<Reply> Sell(Session s, Holdings h, JArray list)
        {
            var changed = new List<Goods>();
            long earned = 0;
            foreach (var item in list)
            {
                var g = h.goods.FirstOrDefault(x => x.id == ((long?)item["id"] ?? 0) && x.location == BAG);
                int num = (int?)item["num"] ?? 0;
                if (g == null || num <= 0 || num > g.total)
                    continue;
                g.total -= num;
                earned += (long)g.price * num;
                if (g.total == 0)
                    h.goods.Remove(g);
                changed.Add(g);
            }
            h.coin += earned;
            var status = changed.Count > 0 ? 1 : 0;
            var replies = new List<Reply> { R(15521, new JObject { ["status"] = status, ["sell_coin"] = earned, ["cur_coin"] = h.coin }) };
            if (changed.Count > 0)
                replies.AddRange(new[] { Changed(BAG, changed.ToArray()), Money(s.role, h) });
            return replies;
        }

        IEnumerable<Reply> Move(Holdings h, JArray ids, int from, int to, int changeCode)
        {
            var moved = new List<Goods>();
            var gone = new List<Goods>();
            foreach (var id in ids ?? new JArray())
            {
                var g = h.goods.FirstOrDefault(x => x.id == (long)id && x.location == from);
                if (g == null || h.goods.Count(x => x.location == to) >= (to == BAG ? h.bagCells : WAREHOUSE_CELLS))
                    continue;
                var left = new Goods { id = g.id, goodsId = g.goodsId, total = 0, location = from, cell = g.cell };
                g.location = to;
                g.cell = FreeCell(h, to);
                moved.Add(g);
                gone.Add(left);
            }
            return new[] { Changed(from, gone.ToArray()), Changed(to, moved.ToArray()) };
        }

        IEnumerable<Reply> NpcBuy(Session s, Holdings h, int shopId, long shopItemId)
        {
            var row = Table("NpcShopTbl").FirstOrDefault(r => (int?)r["shopId"] == shopId && (long?)r["shopItemId"] == shopItemId);
            if (row == null)
                return new[] { R(15600, new JObject(), REFUSED) };
            long price = (long?)row["saleCurrency"]?["count"] ?? 0;
            string currency = (string)row["saleCurrency"]?["currentcy"] ?? "coin";
            long have = currency == "gold" ? h.gold : currency == "bind_gold" ? h.bindGold : h.coin;
            if (price > have)
                return new[] { R(15600, new JObject(), REFUSED) };
            var good = row["buyGood"] ?? row["saleGoods"];
            long goodsId = (long?)good?["goodId"] ?? 0;
            var g = Add(h, BAG, goodsId, (int?)good?["count"] ?? 1, (int?)good?["bind"] ?? 0, SellPrice(goodsId));
            if (g == null)
                return new[] { R(15600, new JObject(), REFUSED) };
            Pay(h, currency, price);
            return new[] { Changed(BAG, g), Money(s.role, h) };
        }

        static JObject GoodsRow(long goodsId) => Table("GoodscfgTbl").FirstOrDefault(r => (long?)r["id"] == goodsId);

        static int SellPrice(long goodsId) => (int?)GoodsRow(goodsId)?["sellPrice"] ?? 0;

        /// <summary>The character's power: each worn piece's properties (and +10% a strengthening level, and its place's part strengthening rate) weighed by PowercfgTbl, plus inlaid gems, learnt guild skills and the growth parts.</summary>
        long Power(Role r, Holdings h) => EquipPower(r, h) + Weigh(r, GuildSkillAttrs(r).Concat(GrowthAttrs(r)));

        /// <summary>The worn pieces' and inlaid gems' part of the power (the equipment board ranks by it).</summary>
        long EquipPower(Role r, Holdings h)
        {
            var weights = Weights(r);
            long power = 0;
            foreach (var g in h.goods.Where(x => x.location == EQUIPMENT))
                foreach (var p in GoodsRow(g.goodsId)?["equipAttr"]?["addProperty"] ?? new JArray())
                    power += (weights.TryGetValue((string)p["propertyType"] ?? "", out int w) ? w : 0) * ((int?)p["propertyValue"] ?? 0) * (100 + 10 * g.strengthen + PartRate(h, g)) / 10000;
            foreach (var gem in h.gems.Values)
                foreach (var p in GoodsRow(gem)?["otherProperty"] ?? new JArray())
                    power += (weights.TryGetValue((string)p["propertyName"] ?? "", out int w) ? w : 0) * ((int?)p["num"] ?? 0) / 100;
            return power;
        }

        static Dictionary<string, int> Weights(Role r) => Table("PowercfgTbl").Where(w => (int?)w["career"] == r.career).ToDictionary(w => (string)w["propertyname"], w => (int?)w["propertyvalue"] ?? 0);

        /// <summary>The power attributes (propertyType, propertyValue) give, weighed as the character's power weighs them; the growth panels show it.</summary>
        static long Weigh(Role r, IEnumerable<JToken> attrs)
        {
            var weights = Weights(r);
            return attrs.Sum(p => (long)(weights.TryGetValue((string)p["propertyType"] ?? "", out int w) ? w : 0) * ((int?)p["propertyValue"] ?? 0) / 100);
        }

        // PlayerAllInfo's attributes, their PlayerlvcfgTbl columns and their 13018 indices.
        static readonly (string name, string column, int index)[] Attrs =
        {
            ("attack", "attack", 29), ("armor", "armor", 30), ("magic_attack", "magicAttack", 31), ("magic_resist", "magicResist", 32),
            ("critical", "critical", 48), ("critical_resist", "criticalResist", 49), ("hit", "hit", 50), ("dodge", "dodge", 51),
        };

        /// <summary>The character's attributes: its career's PlayerlvcfgTbl row at its level (the last row below it) plus each worn piece's properties, +10% a strengthening level and its place's part strengthening rate, and what the growth parts give.</summary>
        JObject Attributes(Role r, Holdings h)
        {
            var lv = Table("PlayerlvcfgTbl").Where(x => (int?)x["career"] == r.career && (int?)x["level"] <= r.level).OrderBy(x => (int?)x["level"]).LastOrDefault();
            var a = new JObject();
            foreach (var at in Attrs)
                a[at.name] = (long?)lv?[at.column] ?? 0;
            foreach (var g in h.goods.Where(x => x.location == EQUIPMENT))
                foreach (var p in GoodsRow(g.goodsId)?["equipAttr"]?["addProperty"] ?? new JArray())
                    if (a[(string)p["propertyType"] ?? ""] is JToken v)
                        a[(string)p["propertyType"]] = (long)v + ((int?)p["propertyValue"] ?? 0) * (100 + 10 * g.strengthen + PartRate(h, g)) / 100;
            foreach (var p in GrowthAttrs(r))
                if (a[(string)p["propertyType"] ?? ""] is JToken v)
                    a[(string)p["propertyType"]] = (long)v + ((int?)p["propertyValue"] ?? 0);
            return a;
        }

        Reply PowerPush(Role r, Holdings h)
        {
            var a = Attributes(r, h);
            return R(13018, new JObject
            {
                ["obj_id"] = r.id, ["change_list"] = new JArray(Attrs.Select(at => new JObject { ["index"] = at.index, ["data"] = a[at.name] }).Append(new JObject { ["index"] = 42, ["data"] = Power(r, h) })),
            });
        }

        IEnumerable<Reply> Equip(Session s, Holdings h, long id)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            var row = g == null ? null : GoodsRow(g.goodsId);
            int career = (int?)row?["career"] ?? 0;
            if (row == null || (int?)row["type"] != 1 || (career != 0 && career != s.role.career) || ((int?)row["level"] ?? 0) > s.role.level)
                return new[] { R(15530, new JObject { ["status"] = REFUSED }) };
            int slot = (int?)row["subtype"] ?? 0;
            var old = h.goods.FirstOrDefault(x => x.location == EQUIPMENT && (int?)GoodsRow(x.goodsId)?["subtype"] == slot);
            var leftBag = new Goods { id = g.id, goodsId = g.goodsId, total = 0, location = BAG, cell = g.cell };
            g.location = EQUIPMENT;
            g.cell = slot - 100;
            var replies = new List<Reply>
            {
                R(15530, new JObject
                {
                    ["status"] = 0, ["old_equip_id"] = old?.id ?? 0, ["old_equip_cfg_id"] = old?.goodsId ?? 0, ["old_equip_cell"] = slot - 100,
                    ["new_equip_id"] = g.id, ["new_equip_cfg_id"] = g.goodsId, ["new_equip_cell"] = slot - 100,
                }),
            };
            if (old != null)
            {
                old.location = BAG;
                old.cell = leftBag.cell;
                replies.Add(Changed(EQUIPMENT, new Goods { id = old.id, goodsId = old.goodsId, total = 0, location = EQUIPMENT, cell = g.cell }, g));
                replies.Add(Changed(BAG, leftBag, old));
            }
            else
            {
                replies.Add(Changed(EQUIPMENT, g));
                replies.Add(Changed(BAG, leftBag));
            }
            replies.Add(PowerPush(s.role, h));
            return replies;
        }

        IEnumerable<Reply> Unequip(Session s, Holdings h, long id)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == EQUIPMENT);
            if (g == null || h.goods.Count(x => x.location == BAG) >= h.bagCells)
                return new[] { R(15531, new JObject { ["status"] = g == null ? 1 : 2, ["equip_id"] = id }) };
            int slot = g.cell;
            g.location = BAG;
            g.cell = FreeCell(h, BAG);
            return new[]
            {
                R(15531, new JObject { ["status"] = 0, ["equip_id"] = id, ["goods_id"] = g.id, ["cell"] = g.cell, ["old_cell"] = slot }),
                Changed(EQUIPMENT, new Goods { id = g.id, goodsId = g.goodsId, total = 0, location = EQUIPMENT, cell = slot }),
                Changed(BAG, g),
                PowerPush(s.role, h),
            };
        }

        // PlayerChangeNameResp.result: 0 renamed, 1 name taken, 2 not a valid name; the rename goods
        // (RenameDataTbl) are taken first, gold when none is held; the new name is pushed as the string property 1 (13017).
        IEnumerable<Reply> Rename(Session s, Holdings h, string name)
        {
            var cost = Table("RenameDataTbl").FirstOrDefault();
            if (name.Length == 0 || name.Length > 12 || cost == null)
                return new[] { R(13329, new JObject { ["result"] = 2, ["name"] = s.role.name }) };
            if (NameTaken(name))
                return new[] { R(13329, new JObject { ["result"] = 1, ["name"] = s.role.name }) };
            var card = Take(h, (long?)cost["goods"]?["type"] ?? 0, (int?)cost["goods"]?["num"] ?? 1);
            if (card == null && !Pay(h, "gold", (int?)cost["gold"] ?? 0))
                return new[] { R(13329, new JObject { ["result"] = 2, ["name"] = s.role.name }) };
            s.role.name = name;
            return new[] { R(13329, new JObject { ["result"] = 0, ["name"] = name }), card != null ? Changed(BAG, card) : Money(s.role, h),
                R(13017, new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = 1, ["data"] = name }) }) };
        }

        // Strengthening to level n+1 takes StrengthenTbl's row n+1: its successBase currency and its
        // stone goods (what the forging page shows); a short purse or bag is refused (status 0) and nothing is taken,
        // as is a piece at the limit StrenLvLimitDataTbl gives its item level.
        IEnumerable<Reply> Strengthen(Session s, Holdings h, long id)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && (x.location == EQUIPMENT || x.location == BAG));
            int level = (int?)GoodsRow(g?.goodsId ?? 0)?["level"] ?? 0;
            var limit = Table("StrenLvLimitDataTbl").FirstOrDefault(r => (int?)r["min"] <= level && level <= (int?)r["max"]);
            var row = g == null || (int?)GoodsRow(g.goodsId)?["canStrengthen"] != 1 || g.strengthen >= ((int?)limit?["lv"] ?? 0) ? null
                : Table("StrengthenTbl").FirstOrDefault(r => (int?)r["strengthenLevel"] == g.strengthen + 1);
            JObject Result(int status) => new JObject { ["status"] = status, ["id"] = id, ["strengthen_level"] = g?.strengthen ?? 0, ["remain_strengthen_num"] = 0, ["property_list"] = new JArray() };
            if (row == null)
                return new[] { R(15554, Result(0)) };
            string currency = (string)row["successBase"]?["type"] ?? "coin";
            long price = (long?)row["successBase"]?["value"] ?? 0;
            var materials = (row["stone"] as JArray ?? new JArray()).Select(m => ((long?)m["goodsId"] ?? 0, (int?)m["num"] ?? 0)).ToList();
            long have = currency == "gold" ? h.gold : currency == "bind_gold" ? h.bindGold : h.coin;
            if (price > have || materials.Any(m => h.goods.Where(x => x.location == BAG && x.goodsId == m.Item1).Sum(x => x.total) < m.Item2))
                return new[] { R(15554, Result(0)) };
            Pay(h, currency, price);
            var used = materials.Select(m => Take(h, m.Item1, m.Item2)).ToArray();
            g.strengthen++;
            return new[] { Changed(g.location, g), Changed(BAG, used), Money(s.role, h), PowerPush(s.role, h), R(15554, Result(1)) };  // the page refreshes from the bag on 15554
        }

        // Part strengthening (the character sheet's strengthen tab): each equipment place (1..10) has its own level,
        // which the piece worn there takes. Level n+1 takes NewStrengthenTbl's row n+1: its costCurs and costGoods,
        // and succeeds by its upChance (of 10000), else drops a level by its downChance (res 2) or keeps it (res 0).
        // A place with nothing worn, at the table's last level, or a short purse or bag is refused and nothing is taken.
        const int PARTS = 10;

        static JObject PartsInfo(Holdings h) => new JObject
        {
            ["stren"] = new JArray(Enumerable.Range(1, PARTS).Select(loc => new JObject { ["loc"] = loc, ["lv"] = h.parts.TryGetValue(loc, out int lv) ? lv : 0 })),
        };

        /// <summary>The propertyRate (percent) of the part strengthening level of the place a worn piece is in.</summary>
        static int PartRate(Holdings h, Goods g) => (int?)Table("NewStrengthenTbl").FirstOrDefault(r => h.parts.TryGetValue(g.cell, out int lv) && (int?)r["strengthenLevel"] == lv)?["propertyRate"] ?? 0;

        IEnumerable<Reply> StrengthenPart(Session s, Holdings h, int loc)
        {
            int lv = h.parts.TryGetValue(loc, out int had) ? had : 0;
            var row = h.goods.Any(x => x.location == EQUIPMENT && x.cell == loc) ? Table("NewStrengthenTbl").FirstOrDefault(r => (int?)r["strengthenLevel"] == lv + 1) : null;
            var materials = (row?["costGoods"] as JArray ?? new JArray()).Select(m => ((long?)m["goodsId"] ?? 0, (int?)m["num"] ?? 0)).ToList();
            if (row == null || materials.Any(m => h.goods.Where(x => x.location == BAG && x.goodsId == m.Item1).Sum(x => x.total) < m.Item2) || !PayAll(h, row["costCurs"]))
                return new[] { R(15001, new JObject { ["loc"] = loc, ["res"] = 0, ["lv"] = lv }, REFUSED) };
            var used = materials.Select(m => Take(h, m.Item1, m.Item2)).ToArray();
            int res = luck.Next(10000) < ((int?)row["upChance"] ?? 0) ? 1 : lv > 0 && luck.Next(10000) < ((int?)row["downChance"] ?? 0) ? 2 : 0;
            h.parts[loc] = lv = res == 1 ? lv + 1 : res == 2 ? lv - 1 : lv;
            return new[] { Changed(BAG, used), Money(s.role, h), R(15001, new JObject { ["loc"] = loc, ["res"] = res, ["lv"] = lv }), PowerPush(s.role, h) };
        }

        // Buying a strengthen chance (15555) buys the stones of the piece's next level (StrengthenTbl's row n+1): type 0 pays
        // its buyBase money, type 1 its first buyBaseMaterial goods, each scaled as the page shows it (StrengthenRatioTbl by the
        // piece's subtype, DataStrengthenLvRatioTbl by its level and colour, in thousandths); a short purse or bag is refused
        // (status 0) and nothing is taken. The piece goes out again with the stones, so the page, which shows the piece anew on
        // status 1, reads the new stone count.
        IEnumerable<Reply> BuyStrengthenChance(Session s, Holdings h, long id, int type)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && (x.location == EQUIPMENT || x.location == BAG));
            var cfg = GoodsRow(g?.goodsId ?? 0);
            var row = g == null ? null : Table("StrengthenTbl").FirstOrDefault(r => (int?)r["strengthenLevel"] == g.strengthen + 1);
            int ratio = (int?)Table("StrengthenRatioTbl").FirstOrDefault(r => (int?)r["position"] == (int?)cfg?["subtype"])?["ratio"] ?? 1;
            int lvRatio = (int?)Table("DataStrengthenLvRatioTbl").FirstOrDefault(r => (int?)r["level"] == (int?)cfg?["level"] && (int?)r["color"] == (int?)cfg?["color"])?["ratio"] ?? 1000;
            var material = (row?["buyBaseMaterial"] as JArray)?.FirstOrDefault();
            var cost = type == 1 ? material : row?["buyBase"];
            long price = (long)Math.Ceiling(((int?)(type == 1 ? cost?["num"] : cost?["value"]) ?? 0) * ratio * lvRatio * 0.001 - 0.01);
            Goods used = null;
            bool paid = cost != null && (type == 1 ? (used = Take(h, (long?)cost["goodsId"] ?? 0, (int)price)) != null : Pay(h, (string)cost["type"] ?? "gold", price));
            if (!paid)
                return new[] { R(15555, new JObject { ["id"] = id, ["status"] = 0 }, REFUSED) };
            var bought = (row["stone"] as JArray ?? new JArray()).Select(m => Add(h, BAG, (long?)m["goodsId"] ?? 0, (int?)m["num"] ?? 0, 0, SellPrice((long?)m["goodsId"] ?? 0))).ToArray();
            return new[] { Changed(BAG, bought.Append(used).ToArray()), Money(s.role, h), Changed(g.location, g), R(15555, new JObject { ["id"] = id, ["status"] = 1 }) };
        }

        // The refresh page's cost (DataReplaceTbl's row for the piece's level and innerLevel): the first money entry the purse
        // covers and the first goods entry the bag covers, as the page shows them; false, and nothing taken, when none does.
        bool PayRefresh(Holdings h, JToken row, string money, string goods, List<Goods> used)
        {
            var cur = (row?[money] as JArray ?? new JArray()).ToList();
            var mats = (row?[goods] as JArray ?? new JArray()).ToList();
            var payCur = cur.FirstOrDefault(c => Have(h, (string)c["type"] ?? "coin") >= ((int?)c["value"] ?? 0));
            var payMat = mats.FirstOrDefault(c => GoodsCount(h, (long?)c["goodsId"] ?? 0) >= ((int?)c["value"] ?? 0));
            if (row == null || (cur.Count > 0 && payCur == null) || (mats.Count > 0 && payMat == null))
                return false;
            if (payCur != null)
                Pay(h, (string)payCur["type"] ?? "coin", (int?)payCur["value"] ?? 0);
            if (payMat != null)
                used.Add(Take(h, (long?)payMat["goodsId"] ?? 0, (int?)payMat["value"] ?? 0));
            return true;
        }

        JToken RefreshRow(Goods g) => g == null ? null : Table("DataReplaceTbl").FirstOrDefault(r =>
            (int?)r["lv"] == (int?)GoodsRow(g.goodsId)?["level"] && (int?)r["innerLevel"] == ((int?)GoodsRow(g.goodsId)?["innerLevel"] ?? 0));

        Goods Piece(Holdings h, long id) => h.goods.FirstOrDefault(x => x.id == id && (x.location == EQUIPMENT || x.location == BAG));

        // Refresh (15573): the donor's random property index_rep (1-based) takes the place of the piece's property index (a
        // place past its properties, up to the row's maxNum, is added), for the row's replace cost; the donor, of the same
        // part, is used up where DataConstantTbl's isReplaceCost is 1 (the page's confirm says so), else keeps its own. The
        // pieces' change goes before the reply, which has the page read them at once.
        IEnumerable<Reply> RefreshReplace(Session s, Holdings h, long id, int index, long donorId, int donorIndex)
        {
            Goods g = Piece(h, id), d = Piece(h, donorId);
            var row = RefreshRow(g);
            var used = new List<Goods>();
            if (g == null || d == null || g == d || (int?)GoodsRow(g.goodsId)?["subtype"] != (int?)GoodsRow(d.goodsId)?["subtype"]
                || index < 1 || index > Math.Min(g.rand.Count + 1, (int?)row?["maxNum"] ?? 0) || donorIndex < 1 || donorIndex > d.rand.Count
                || !PayRefresh(h, row, "replaceCurrencyCost", "replaceGoodsCost", used))
                return new[] { R(15573, new JObject { ["equip_id"] = id, ["index"] = index }, REFUSED) };
            var old = index <= g.rand.Count ? g.rand[index - 1] : null;
            var taken = d.rand[donorIndex - 1].DeepClone();
            if (old != null)
                g.rand[index - 1] = taken;
            else
                g.rand.Add(taken);
            if ((int?)Table("DataConstantTbl").FirstOrDefault()?["isReplaceCost"] == 1)
            {
                h.goods.Remove(d);
                d.total = 0;
                used.Add(d);
            }
            var changes = new[] { g }.Concat(used).Where(x => x != null).GroupBy(x => x.location).Select(c => Changed(c.Key, c.ToArray()));
            return changes.Concat(new[] { Money(s.role, h), R(15573, new JObject { ["equip_id"] = id, ["index"] = index, ["old_attr"] = old?.DeepClone(), ["new_attr"] = taken.DeepClone() }) });
        }

        // Property transfer (15575): the donor's random properties replace the target's (child_equip_id), for the target's
        // row's extend cost. The cost goes before the reply and the target after it, as the page shows the pieces and the cost
        // at the goods' change after the reply.
        IEnumerable<Reply> RefreshExtend(Session s, Holdings h, long donorId, long id)
        {
            Goods g = Piece(h, id), d = Piece(h, donorId);
            var row = RefreshRow(g);
            var used = new List<Goods>();
            if (g == null || d == null || g == d || (int?)GoodsRow(g.goodsId)?["subtype"] != (int?)GoodsRow(d.goodsId)?["subtype"] || d.rand.Count == 0
                || !PayRefresh(h, row, "extendCurrencyCost", "extendGoodsCost", used))
                return new[] { R(15575, new JObject { ["result"] = 1 }, REFUSED) };
            g.rand = (JArray)d.rand.DeepClone();
            return new[] { Changed(BAG, used.ToArray()), Money(s.role, h), R(15575, new JObject { ["result"] = 0 }), Changed(g.location, g) };
        }

        // Evolution (15805): a piece with a GradualecfgTbl row (its id the piece's goods id) pays the row's goods and money and
        // becomes the row's output, keeping its strengthening, spirit and properties; GoodsGradualeGoodsResp.result 0 done,
        // 1 refused (a short purse or bag, nothing taken). The pieces go before the reply, on which the page shows them anew.
        IEnumerable<Reply> Graduale(Session s, Holdings h, long id)
        {
            var g = Piece(h, id);
            var row = g == null ? null : Table("GradualecfgTbl").FirstOrDefault(r => (long?)r["id"] == g.goodsId);
            var goods = (row?["costGoods"] as JArray ?? new JArray()).ToList();
            string cur = (string)row?["costCurrency"]?["type"] ?? "coin";
            int money = (int?)row?["costCurrency"]?["value"] ?? 0;
            if (row == null || goods.Any(c => GoodsCount(h, (long?)c["cfgId"] ?? 0) < ((int?)c["num"] ?? 0)) || Have(h, cur) < money)
                return new[] { R(15805, new JObject { ["result"] = 1, ["dest_id"] = id }, REFUSED) };
            Pay(h, cur, money);
            var used = goods.Select(c => Take(h, (long?)c["cfgId"] ?? 0, (int?)c["num"] ?? 0)).ToArray();
            g.goodsId = (long?)row["output"] ?? g.goodsId;
            return new[] { Changed(BAG, used), Money(s.role, h), Changed(g.location, g), PowerPush(s.role, h), R(15805, new JObject { ["result"] = 0, ["dest_id"] = id }) };
        }

        // Recasting special effects (15576): a piece whose GoodscfgTbl otherValue names effects ("{1},{2}") pays the goods and
        // money of SpecialEffectChangeDataTbl's row for its part and level and gets a candidate of each named effect, its
        // argument rolled in the effect's randArgs (SpecialEffectDataTbl); the piece goes out with the candidates (effect_temp),
        // which the page offers, after the cost. A short purse or bag is refused and nothing is taken.
        IEnumerable<Reply> RecastEffects(Session s, Holdings h, long id)
        {
            var g = Piece(h, id);
            var cfg = GoodsRow(g?.goodsId ?? 0);
            var ids = System.Text.RegularExpressions.Regex.Matches((string)cfg?["otherValue"] ?? "", @"\{(\d+)\}").Select(m => int.Parse(m.Groups[1].Value)).ToList();
            var row = ids.Count == 0 ? null : Table("SpecialEffectChangeDataTbl").FirstOrDefault(r => (int?)r["type"] == (int?)cfg["subtype"] && (int?)r["level"] == (int?)cfg["level"]);
            var goods = (row?["costGoods"] as JArray ?? new JArray()).ToList();
            var money = (row?["costCurrency"] as JArray ?? new JArray()).ToList();
            if (row == null || goods.Any(c => GoodsCount(h, (long?)c["cfgId"] ?? 0) < ((int?)c["num"] ?? 0))
                || money.GroupBy(c => (string)c["type"] ?? "coin").Any(m => Have(h, m.Key) < m.Sum(c => (int?)c["value"] ?? 0)))
                return new[] { R(15576, new JObject(), REFUSED) };
            foreach (var c in money)
                Pay(h, (string)c["type"] ?? "coin", (int?)c["value"] ?? 0);
            var used = goods.Select(c => Take(h, (long?)c["cfgId"] ?? 0, (int?)c["num"] ?? 0)).ToArray();
            g.effectsTemp = new JArray(ids.Select(e =>
            {
                var range = (Table("SpecialEffectDataTbl").FirstOrDefault(r => (int?)r["id"] == e)?["randArgs"] as JArray ?? new JArray()).Select(a => int.Parse((string)a)).ToList();
                return new JObject { ["id"] = e, ["args"] = new JArray(range.Count < 2 ? 0 : luck.Next(range[0], range[1] + 1)) };
            }));
            return new[] { Changed(BAG, used), Money(s.role, h), Changed(g.location, g) };
        }

        // Keeping a recast candidate (15577): the candidate at pos (1-based) becomes the piece's special effect and the
        // candidates go; the piece goes out again.
        IEnumerable<Reply> ChangeEffect(Holdings h, long id, int pos)
        {
            var g = Piece(h, id);
            if (g == null || pos < 1 || pos > g.effectsTemp.Count)
                return new[] { R(15577, new JObject(), REFUSED) };
            g.effects = new JArray(g.effectsTemp[pos - 1].DeepClone());
            g.effectsTemp = new JArray();
            return new[] { Changed(g.location, g) };
        }

        // Strengthen transfer (15570): the source piece's strengthening passes to a target with less, for the goods of
        // DataStrengthenExtendTbl's row (source level, target level, source strengthening) and, paid (type 1, sure to pass),
        // its success money; a normal transfer passes by the row's ratio (in 10000ths), its goods taken either way. Status 1
        // passed (the source back to +0), 0 failed; a short purse or bag is refused and nothing is taken. The reply goes before
        // the pieces, as the page waits for the goods' change after a pass.
        IEnumerable<Reply> StrengthenExtend(Session s, Holdings h, long sourceId, long targetId, int type)
        {
            var src = h.goods.FirstOrDefault(x => x.id == sourceId && (x.location == EQUIPMENT || x.location == BAG));
            var dst = h.goods.FirstOrDefault(x => x.id == targetId && x.id != sourceId && (x.location == EQUIPMENT || x.location == BAG));
            var row = src == null || dst == null || dst.strengthen >= src.strengthen ? null : Table("DataStrengthenExtendTbl").FirstOrDefault(r =>
                (int?)r["equipLv"] == (int?)GoodsRow(src.goodsId)?["level"] && (int?)r["extendEquipLv"] == (int?)GoodsRow(dst.goodsId)?["level"] && (int?)r["strengthenLv"] == src.strengthen);
            var goods = (row?["generalGoodsCost"] as JArray ?? new JArray()).ToList();
            var money = (row?["generalCurrencyCost"] as JArray ?? new JArray()).Concat(type == 1 ? row?["successCurrencyCost"] as JArray ?? new JArray() : new JArray()).ToList();
            if (row == null || goods.Any(c => GoodsCount(h, (long?)c["goodsId"] ?? 0) < ((int?)c["value"] ?? 0))
                || money.GroupBy(c => (string)c["type"] ?? "coin").Any(m => Have(h, m.Key) < m.Sum(c => (int?)c["value"] ?? 0)))
                return new[] { R(15570, new JObject { ["status"] = 2 }, REFUSED) };
            foreach (var c in money)
                Pay(h, (string)c["type"] ?? "coin", (int?)c["value"] ?? 0);
            var used = goods.Select(c => Take(h, (long?)c["goodsId"] ?? 0, (int?)c["value"] ?? 0)).ToArray();
            bool passed = type == 1 || luck.Next(10000) < ((int?)row["ratio"] ?? 0);
            if (passed)
            {
                dst.strengthen = src.strengthen;
                src.strengthen = 0;
            }
            // One change a store, the target's first: the page shows the target as the first change after the reply finds it.
            var changes = new[] { dst, src }.Concat(used).Where(x => x != null).GroupBy(x => x.location).Select(c => Changed(c.Key, c.ToArray()));
            return new[] { R(15570, new JObject { ["status"] = passed ? 1 : 0 }) }.Concat(changes).Concat(new[] { Money(s.role, h), PowerPush(s.role, h) });
        }

        // Forging compose (15558): a ComposecfgTbl recipe the character may use (career, sex, level) takes its costGoods and
        // costMoney num times and gives one goods of each composeGoods package by its chances; GoodsComposeGoodsResp.status
        // is 0 for done, 1 for refused (a short purse or bag), nothing taken.
        IEnumerable<Reply> ComposeRecipe(Session s, Holdings h, long id, int num)
        {
            var row = Table("ComposecfgTbl").FirstOrDefault(r => (long?)r["id"] == id);
            var costs = (row?["costGoods"] as JArray ?? new JArray()).ToList();
            string cur = (string)row?["costMoney"]?["type"] ?? "coin";
            long money = ((long?)row?["costMoney"]?["value"] ?? 0) * num;
            int career = (int?)row?["career"] ?? 0, sex = (int?)row?["sex"] ?? 0;
            if (row == null || (career != 0 && career != s.role.career) || (sex != 0 && sex != s.role.sex) || ((int?)row["lv"] ?? 0) > s.role.level
                || costs.Any(c => GoodsCount(h, (int)c["cfgId"]) < (int)c["num"] * num) || Have(h, cur) < money)
                return new[] { R(15558, new JObject { ["status"] = 1 }, REFUSED) };
            var changed = ComposeGoods(h, row, cur, money, num, 0, true);
            return new[] { Changed(BAG, changed.ToArray()), Money(s.role, h), R(15558, new JObject { ["status"] = 0 }) };
        }

        // Spirit infusion (15579): a piece below its GoodscfgTbl maxSpiritNum takes the goods and money of its next level
        // (SpiritCostDataTbl's row for the piece's innerLevel, level and colour, the entries of index n+1); a short purse or bag
        // is refused and nothing is taken.
        IEnumerable<Reply> SpiritUse(Session s, Holdings h, long id)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && (x.location == EQUIPMENT || x.location == BAG));
            var cfg = GoodsRow(g?.goodsId ?? 0);
            var row = g == null || g.spirit >= ((int?)cfg?["maxSpiritNum"] ?? 0) ? null : Table("SpiritCostDataTbl").FirstOrDefault(r =>
                (int?)r["innerLevel"] == ((int?)cfg["innerLevel"] ?? 0) && (int?)r["level"] == (int?)cfg["level"] && (int?)r["color"] == (int?)cfg["color"]);
            var goods = (row?["costGoods"] as JArray)?.FirstOrDefault(c => (int?)c["index"] == g.spirit + 1)?["spiritCostGoods"] as JArray ?? new JArray();
            var money = (row?["costCurrency"] as JArray)?.FirstOrDefault(c => (int?)c["index"] == g.spirit + 1)?["spiritCostCurrency"] as JArray ?? new JArray();
            if (row == null || goods.Any(c => GoodsCount(h, (long?)c["cfgId"] ?? 0) < ((int?)c["num"] ?? 0)) || money.Any(c => Have(h, (string)c["currency"] ?? "coin") < ((int?)c["num"] ?? 0)))
                return new[] { R(15579, new JObject { ["id"] = id, ["spirit_lv"] = g?.spirit ?? 0, ["spirit_attr"] = new JArray() }, REFUSED) };
            foreach (var c in money)
                Pay(h, (string)c["currency"] ?? "coin", (int?)c["num"] ?? 0);
            var used = goods.Select(c => Take(h, (long?)c["cfgId"] ?? 0, (int?)c["num"] ?? 0)).ToArray();
            g.spirit++;
            return new[] { Changed(g.location, g), Changed(BAG, used), Money(s.role, h), R(15579, new JObject { ["id"] = id, ["spirit_lv"] = g.spirit, ["spirit_attr"] = new JArray() }) };
        }

        // Recycling (decompose) equipment from the bag: each piece goes, and its GoodscfgTbl sell price
        // comes back as coin.
        IEnumerable<Reply> Decompose(Session s, Holdings h, JArray ids)
        {
            var gone = new List<Goods>();
            foreach (var id in ids)
            {
                var g = h.goods.FirstOrDefault(x => x.id == ((long?)id ?? 0) && x.location == BAG);
                if (g == null || (int?)GoodsRow(g.goodsId)?["canDecompose"] != 1)
                    continue;
                h.goods.Remove(g);
                h.coin += (long)SellPrice(g.goodsId) * g.total;
                g.total = 0;
                gone.Add(g);
            }
            if (gone.Count == 0)
                return new[] { R(15800, new JObject(), REFUSED) };
            return new[] { Changed(BAG, gone.ToArray()), Money(s.role, h) };
        }

        // Gem sockets: CfgGemstoneColumnTbl names the (column, cell) sockets, CfgGemstoneCellMosaicTbl
        // their inlay/removal costs; the socket state goes out as 15811 (GemstoneInfoResp).
        JObject GemInfo(Holdings h) => new JObject
        {
            ["show_sign"] = 0,
            ["gemstone_column_info"] = new JArray(Table("CfgGemstoneColumnTbl").GroupBy(c => (int?)c["column"] ?? 0).Select(col => new JObject
            {
                ["column"] = col.Key, ["is_valid"] = 1,
                ["cells"] = new JArray(col.Select(c => new JObject
                {
                    ["goods_id"] = h.gems.TryGetValue((col.Key, (int?)c["cell"] ?? 0), out long gem) ? gem : 0,
                    ["cell"] = (int?)c["cell"] ?? 0, ["is_open"] = 1, ["is_valid"] = 1, ["is_bind"] = 0,
                })),
            })),
        };

        bool PayAll(Holdings h, JToken costs)
        {
            var list = (costs as JArray ?? new JArray()).Select(c => ((string)c["type"] ?? "coin", (long?)c["value"] ?? 0)).ToList();
            foreach (var cur in list.GroupBy(c => c.Item1))
                if (cur.Sum(c => c.Item2) > (cur.Key == "gold" ? h.gold : cur.Key == "bind_gold" ? h.bindGold : h.coin))
                    return false;
            foreach (var c in list)
                Pay(h, c.Item1, c.Item2);
            return true;
        }

        IEnumerable<Reply> Inlay(Session s, Holdings h, int column, int cell, long id)
        {
            var socket = Table("CfgGemstoneCellMosaicTbl").FirstOrDefault(r => (int?)r["column"] == column && (int?)r["cell"] == cell);
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            if (socket == null || g == null || (int?)GoodsRow(g.goodsId)?["type"] != 31 || h.gems.ContainsKey((column, cell)) || !PayAll(h, socket["mosaicCost"]))
                return new[] { R(15811, GemInfo(h), REFUSED) };
            var used = Take(h, g.goodsId, 1);
            h.gems[(column, cell)] = g.goodsId;
            return new[] { Changed(BAG, used), R(15811, GemInfo(h)), Money(s.role, h), PowerPush(s.role, h) };
        }

        IEnumerable<Reply> TearDown(Session s, Holdings h, int column, int cell)
        {
            var socket = Table("CfgGemstoneCellMosaicTbl").FirstOrDefault(r => (int?)r["column"] == column && (int?)r["cell"] == cell);
            if (socket == null || !h.gems.TryGetValue((column, cell), out long gem) || h.goods.Count(x => x.location == BAG) >= h.bagCells || !PayAll(h, socket["tearDownCost"]))
                return new[] { R(15811, GemInfo(h), REFUSED) };
            h.gems.Remove((column, cell));
            return new[] { Changed(BAG, Add(h, BAG, gem, 1, 0, SellPrice(gem))), R(15811, GemInfo(h)), Money(s.role, h), PowerPush(s.role, h) };
        }

        /// <summary>Gem combine: the inlaid gem's levelUpMaterials (GoodscfgTbl) leave the bag and it becomes the next gem of its kind (the next id of its subtype).</summary>
        IEnumerable<Reply> GemLevelUp(Session s, Holdings h, int column, int cell)
        {
            var row = h.gems.TryGetValue((column, cell), out long gem) ? GoodsRow(gem) : null;
            var next = GoodsRow(gem + 1);
            var needs = (row?["levelUpMaterials"] as JArray ?? new JArray()).Select(m => ((long)m["goodsId"], (int)m["number"])).ToList();
            if (needs.Count == 0 || next == null || (int?)next["subtype"] != (int?)row["subtype"] || needs.Any(m => h.goods.Where(x => x.goodsId == m.Item1 && x.location == BAG).Sum(x => x.total) < m.Item2))
                return new[] { R(15811, GemInfo(h), REFUSED) };
            var used = needs.Select(m => Take(h, m.Item1, m.Item2)).ToArray();
            h.gems[(column, cell)] = gem + 1;
            return new[] { Changed(BAG, used), R(15811, GemInfo(h)), PowerPush(s.role, h) };
        }

        // The cash mall's goods (the server's own list, 46000 by page type): id, page, goods, price.
        class MallRow { public long id, goodsId; public int type, price; public string currency; }

        const int UNLIMITED = 99;  // a remaining count the mall shows as no limit

        static readonly MallRow[] MallRows =
        {
            new MallRow { id = 1, type = 5, goodsId = 400002, price = 10, currency = "gold" },
            new MallRow { id = 2, type = 5, goodsId = 420001, price = 20, currency = "gold" },
            new MallRow { id = 3, type = 5, goodsId = 291001, price = 100, currency = "gold" },
            new MallRow { id = 4, type = 6, goodsId = 400001, price = 5, currency = "bind_gold" },
            new MallRow { id = 5, type = 6, goodsId = 410001, price = 50, currency = "bind_gold" },
            new MallRow { id = 6, type = 5, goodsId = 900001, price = 10, currency = "gold" },       // slot token (the slot machine's where-from)
            new MallRow { id = 7, type = 6, goodsId = 800001, price = 20, currency = "bind_gold" },  // god ore (the refine's where-from)
            new MallRow { id = 8, type = 5, goodsId = 900021, price = 10, currency = "gold" },       // treasure map (the treasure hunt's where-from)
            new MallRow { id = 9, type = 5, goodsId = 800002, price = 10, currency = "gold" },       // mount feed (the mount's where-from)
            new MallRow { id = 10, type = 5, goodsId = 800003, price = 10, currency = "gold" },      // wing feather (the wing's where-from)
        };

        // A page lists first the goods a where-from sends to it (MaterialOutPutWayCfgTbl's mall ways; the mall's tab 1 is type 5, tab 2 type 6),
        // so the where-from's go-to, which opens the tab at its first page, shows them.
        static bool WhereFromMall(MallRow m) => Table("MaterialOutPutWayCfgTbl").Any(w => (long)w["id"] == m.goodsId
            && (w["getWayInfo"] as JArray ?? new JArray()).Any(g => (string)g["panelPath"] == "UI/Prefab/Mall/ShopPanel" && (string)g["panelIndex"] == (m.type == 5 ? "1" : "2")));

        static JObject MallInfo(MallRow m) => new JObject
        {
            ["id"] = m.id, ["index"] = m.id, ["goods_id"] = m.goodsId, ["max_count"] = 1, ["new_time"] = 0, ["hot_time"] = 0,
            ["person_rules"] = new JObject { ["rule_type"] = 1, ["buycount"] = 0, ["remaincount"] = UNLIMITED },
            ["shop_rules"] = new JObject { ["rule_type"] = 1, ["buycount"] = 0, ["remaincount"] = UNLIMITED },
            ["which_currencys"] = new JArray(new JObject { ["no"] = 1, ["currency_value"] = m.price, ["currency_discount"] = 100, ["currency_type"] = m.currency }),
            ["buy_conds"] = new JArray(),
        };

        // NPC shops (ShopComPanel, MallManager.allShopData): each DataNewShopTbl shop with its DataNewShopGoodsTbl goods,
        // pushed as 46024 with the bag list and again after a buy. A buy (46025) must meet the goods' buyCond (key 4 level,
        // 1 VIP level; the client shows the first as "Lv n") and its numberLimit (key 1 a day, 2 in all), and pays the price in the chosen currency
        // at the goods' discount (the guild shop's in guild contribution). can_buy is 1 once the limit is reached (the client shows it sold and disables buying).
        JObject NewShops(Holdings h, IEnumerable<int> shopIds) => new JObject
        {
            ["shop_info"] = new JArray(shopIds.Select(shopId => new JObject
            {
                ["shop_id"] = shopId, ["refresh_times"] = 0, ["next_refresh_time"] = 0,
                ["shop_goods_info"] = new JArray(Table("DataNewShopGoodsTbl").Where(g => (int?)g["shopId"] == shopId).OrderBy(g => (int?)g["position"] ?? 0).Select(g =>
                {
                    int id = (int)g["shopGoodsId"], bought = ShopBought(h, g), limit = (int?)g["numberLimit"]?["number"] ?? 1;
                    return new JObject
                    {
                        ["shop_goods_id"] = id, ["goods_id"] = (long?)g["goods"]?["goodsId"] ?? 0, ["number"] = (int?)g["goods"]?["number"] ?? 1,
                        ["bind"] = (int?)g["goods"]?["bind"] ?? 1, ["discount"] = (int?)g["discount"] ?? 100, ["buy_times"] = bought, ["can_buy"] = bought >= limit ? 1 : 0,
                        ["number_limit"] = new JObject { ["type"] = (int?)g["numberLimit"]?["key"] ?? 2, ["number"] = limit },
                        ["shop_goods_name"] = (string)g["name"] ?? "",
                        ["price"] = new JArray((g["price"] as JArray ?? new JArray()).Select(p => new JObject { ["type"] = (string)p["type"], ["value"] = (int?)p["price"] ?? 0 })),
                        ["buy_conds"] = new JArray((g["buyCond"] as JArray ?? new JArray()).Select(c => new JObject { ["type"] = (int?)c["key"] ?? 0, ["opear"] = (int?)c["opear"] ?? 0, ["value"] = long.TryParse((string)c["value"], out long v) ? v : 0 })),
                    };
                })),
            })),
        };

        /// <summary>The buys of a shop goods row that count against its numberLimit: key 1 counts today's only, key 2 all.</summary>
        static int ShopBought(Holdings h, JToken row) =>
            !h.shopBought.TryGetValue((int)row["shopGoodsId"], out var b) ? 0 : (int?)row["numberLimit"]?["key"] == 1 && b.day != DateTime.UtcNow.Date ? 0 : b.count;

        IEnumerable<Reply> NewShopBuy(Session s, Holdings h, int shopGoodsId, int num, string costType)
        {
            var row = Table("DataNewShopGoodsTbl").FirstOrDefault(r => (int?)r["shopGoodsId"] == shopGoodsId);
            var price = (row?["price"] as JArray)?.FirstOrDefault(p => (string)p["type"] == costType);
            int bought = row == null ? 0 : ShopBought(h, row);
            bool condsMet = row != null && (row["buyCond"] as JArray ?? new JArray()).All(c =>
            {
                long need = long.TryParse((string)c["value"], out long v) ? v : 0;
                return (int?)c["key"] == 4 ? s.role.level >= need : (int?)c["key"] == 1 ? h.vip >= need : false;
            });
            long cost = (long)((int?)price?["price"] ?? 0) * num * ((int?)row?["discount"] ?? 100) / 100;
            if (price == null || num < 1 || bought + num > ((int?)row["numberLimit"]?["number"] ?? 1))
                return new[] { R(46025, new JObject(), REFUSED) };
            // The refusals the client shows come as tips (61002): the level short (3302), the bag full (201), the purse short (259).
            int tip = !condsMet ? 3302 : h.goods.Count(x => x.location == BAG) >= h.bagCells ? 201 : !(costType == "donate" ? PayDonate(s.role, cost) : Pay(h, costType, cost)) ? 259 : 0;
            if (tip != 0)
                return new[] { R(46025, new JObject(), REFUSED), Tip(tip) };
            long goodsId = (long?)row["goods"]?["goodsId"] ?? 0;
            var g = Add(h, BAG, goodsId, ((int?)row["goods"]?["number"] ?? 1) * num, (int?)row["goods"]?["bind"] ?? 1, SellPrice(goodsId));
            h.shopBought[shopGoodsId] = (DateTime.UtcNow.Date, bought + num);
            return new[] { R(46025, new JObject()), Changed(BAG, g), costType == "donate" ? Contribution(s.role) : Money(s.role, h), R(46024, NewShops(h, new[] { (int)row["shopId"] })) };
        }

        // Level sales (the mall's first tab, MallShopView.LimitLevelUpdate): the client has no table of them, so, as the
        // mall's rows, they are the stand-in's own. Each is bought once (46011), from its level, for value * discount / 100
        // of its currency (the price the client shows).
        class LevelSale
        {
            public long id, goodsId;
            public int level, discount, count, value;
            public string currency;
        }

        static readonly LevelSale[] LevelSales =
        {
            new LevelSale { id = 1, level = 1, discount = 50, goodsId = 400002, count = 5, currency = "gold", value = 40 },
            new LevelSale { id = 2, level = 1, discount = 50, goodsId = 420001, count = 10, currency = "gold", value = 20 },
            new LevelSale { id = 3, level = 10, discount = 60, goodsId = 410001, count = 1, currency = "gold", value = 100 },
            new LevelSale { id = 4, level = 10, discount = 60, goodsId = 420002, count = 5, currency = "gold", value = 50 },
        };

        static JObject LevelSaleInfo(LevelSale l, Holdings h) => new JObject
        {
            ["shopid"] = l.id, ["level"] = l.level, ["discount"] = l.discount, ["is_buy"] = h.levelSalesBought.Contains(l.id) ? 1 : 0,
            ["goods"] = new JObject { ["g"] = l.goodsId, ["n"] = l.count, ["b"] = 0 },
            ["currency"] = new JArray(new JObject { ["no"] = 1, ["value"] = l.value, ["type"] = l.currency }),
        };

        IEnumerable<Reply> LevelSaleBuy(Session s, Holdings h, long id, int no)
        {
            var l = LevelSales.FirstOrDefault(x => x.id == id);
            if (l == null || no != 1 || h.levelSalesBought.Contains(id) || s.role.level < l.level || h.goods.Count(x => x.location == BAG) >= h.bagCells
                || !Pay(h, l.currency, (long)l.value * l.discount / 100))
                return new[] { R(46011, new JObject { ["result"] = REFUSED, ["shopid"] = id }, REFUSED) };
            h.levelSalesBought.Add(id);
            return new[] { R(46011, new JObject { ["result"] = 0, ["shopid"] = id }), Changed(BAG, Add(h, BAG, l.goodsId, l.count, 0, SellPrice(l.goodsId))), Money(s.role, h) };
        }

        /// <summary>
        /// The VIP level a paid recharge would give. Nothing here is ever paid, so only a test sets it; the level (13018)
        /// and the VIP gifts (13071) are pushed to the character's session.
        /// </summary>
        public void SetVipForTest(string roleName, int level)
        {
            Session s;
            lock (sessions) s = sessions.First(x => x.role?.name == roleName);
            Holdings h = Of(s.role);
            h.vip = level;
            Push(s, 13018, new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = VIP, ["data"] = level }) });
            Push(s, 13071, VipRewards(h));
        }

        // VIP gifts (13071, VipManager.rewardList): one entry per VipDataTbl level with a reward, 1 (to take) once the
        // character's VIP level reaches it, 2 when taken, 0 before.
        JObject VipRewards(Holdings h) => new JObject
        {
            ["way"] = 0,
            ["list"] = new JArray(Table("VipDataTbl").Where(v => (v["reward"] as JArray)?.Count > 0).Select(v =>
            {
                int level = (int)v["level"];
                return new JObject { ["level"] = level, ["state"] = h.vipRewardsTaken.Contains(level) ? 2 : level <= h.vip ? 1 : 0 };
            })),
        };

        // Taking a VIP level's gift (VipView's award button): the row's reward for the character's career goes to the bag,
        // and the list (13071) says it is taken; a level not reached, taken or without a reward changes nothing.
        IEnumerable<Reply> VipRewardTake(Session s, Holdings h, int level)
        {
            var row = Table("VipDataTbl").FirstOrDefault(v => (int?)v["level"] == level);
            var reward = (row?["reward"] as JArray)?.FirstOrDefault(c => (int?)c["career"] == 0 || (int?)c["career"] == s.role.career);
            if (reward == null || level > h.vip || h.vipRewardsTaken.Contains(level))
                return new[] { R(13071, VipRewards(h), REFUSED) };
            h.vipRewardsTaken.Add(level);
            var added = (reward["reward"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (long?)g["gid"] ?? 0, (int?)g["number"] ?? 1, (int?)g["bind"] ?? 1, SellPrice((long?)g["gid"] ?? 0))).ToArray();
            return new[] { R(13071, VipRewards(h)), Changed(BAG, added) };
        }

        IEnumerable<Reply> MallBuy(Session s, Holdings h, long shopId, int currencyNo, int number)
        {
            var m = MallRows.FirstOrDefault(x => x.id == shopId);
            JObject Result(int result) => new JObject
            {
                ["result"] = result, ["shopid"] = shopId, ["currency_no"] = currencyNo, ["number"] = number,
                ["type"] = m?.type ?? 0, ["shopinfo"] = m == null ? new JObject { ["id"] = shopId } : MallInfo(m),
            };
            if (m == null || h.goods.Count(x => x.location == BAG) >= h.bagCells || !Pay(h, m.currency, (long)m.price * number))
                return new[] { R(46001, Result(REFUSED), REFUSED) };
            return new[] { R(46001, Result(0)), Changed(BAG, Add(h, BAG, m.goodsId, number, m.currency == "gold" ? 0 : 1, SellPrice(m.goodsId))), Money(s.role, h) };
        }

        IEnumerable<Reply> AuctionBuy(Session s, Holdings h, long listingId)
        {
            var l = auction.FirstOrDefault(x => x.id == listingId);
            long price = l == null ? 0 : (long)l.unitPrice * l.goods.total;
            if (l == null || l.seller == s.role.id || h.goods.Count(x => x.location == BAG) >= h.bagCells || !Pay(h, "gold", price))
                return new[] { R(41022, new JObject(), REFUSED) };
            auction.Remove(l);
            var seller = holdings[l.seller];
            seller.gold += price;
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            h.auctionLogs.Add(AuctionLog(l, price, 1, RoleById(l.seller)?.name, now));
            seller.auctionLogs.Add(AuctionLog(l, price, 2, s.role.name, now));
            h.logsUnread = seller.logsUnread = true;
            var sellerSession = Online(l.seller);
            if (sellerSession != null)
            {
                var sellerRole = sellerSession.role;
                Push(sellerSession, 13018, Money(sellerRole, seller).body);
                Push(sellerSession, 41024, new JObject { ["self_sale_info_list"] = new JArray(auction.Where(x => x.seller == l.seller).Select(ListingInfo)) });
                Push(sellerSession, 41026, AuctionLogs(seller));
                Push(sellerSession, 41027, new JObject());
            }
            return new[] { R(41022, new JObject()), Changed(BAG, Add(h, BAG, l.goods.goodsId, l.goods.total, 0, l.goods.price)), Money(s.role, h), R(41020, AuctionPage(new JObject())),
                R(41026, AuctionLogs(h)) };
        }

        static JObject AuctionLogs(Holdings h) => new JObject { ["is_read"] = h.logsUnread ? 0 : 1, ["auction_self_logs"] = new JArray(h.auctionLogs) };

        static JObject AuctionLog(Listing l, long price, byte opType, string with, int time) => new JObject
        {
            ["item_type"] = l.goods.goodsId, ["num"] = l.goods.total, ["price"] = price, ["op_type"] = opType, ["player_name"] = with ?? "", ["op_time"] = time,
        };

        IEnumerable<Reply> PutOffShelves(Session s, Holdings h, long listingId)
        {
            var l = auction.FirstOrDefault(x => x.id == listingId && x.seller == s.role.id);
            if (l == null || h.goods.Count(x => x.location == BAG) >= h.bagCells)
                return new[] { R(41023, new JObject(), REFUSED) };
            auction.Remove(l);
            return new[]
            {
                R(41023, new JObject()),
                Changed(BAG, Add(h, BAG, l.goods.goodsId, l.goods.total, 0, l.goods.price)),
                R(41024, new JObject { ["self_sale_info_list"] = new JArray(auction.Where(x => x.seller == s.role.id).Select(ListingInfo)) }),
            };
        }

        // Player trade: a request is relayed to the other player (41006); on accept both get the link
        // (41005); each offer, withdrawal and lock state goes to the partner (41002/41003); when both
        // have confirmed (state 2) the offered goods change owners (41011 and bag pushes to both).
        const int TRADE_LEVEL = 40;

        class Trade
        {
            public long a, b;
            public readonly Dictionary<long, List<(long id, int num, int position)>> offers = new Dictionary<long, List<(long, int, int)>>();
            public readonly Dictionary<long, int> state = new Dictionary<long, int>();
            public long Other(long me) => me == a ? b : a;
        }

        readonly Dictionary<long, long> tradeRequests = new Dictionary<long, long>();  // invitee -> inviter
        readonly List<Trade> trades = new List<Trade>();

        Trade TradeOf(long roleId) => trades.FirstOrDefault(t => t.a == roleId || t.b == roleId);

        IEnumerable<Reply> TradeRequest(Session s, long otherId)
        {
            var other = Online(otherId);
            if (other == null || otherId == s.role.id || s.role.level < TRADE_LEVEL || other.role.level < TRADE_LEVEL || TradeOf(otherId) != null || TradeOf(s.role.id) != null)
                return new[] { R(41000, new JObject { ["result"] = REFUSED }) };
            tradeRequests[otherId] = s.role.id;
            Push(other, 41006, new JObject { ["invoter_id"] = s.role.id, ["invoter_name"] = s.role.name });
            return new[] { R(41000, new JObject { ["result"] = 0 }) };
        }

        IEnumerable<Reply> TradeRespond(Session s, long inviterId, int response)
        {
            var inviter = Online(inviterId);
            if (!tradeRequests.TryGetValue(s.role.id, out long asked) || asked != inviterId || inviter == null)
                return new Reply[0];
            tradeRequests.Remove(s.role.id);
            if (response != 1)
            {
                Push(inviter, 41000, new JObject { ["result"] = 2 });
                return new Reply[0];
            }
            var t = new Trade { a = inviterId, b = s.role.id };
            t.offers[t.a] = new List<(long, int, int)>(); t.offers[t.b] = new List<(long, int, int)>();
            t.state[t.a] = 0; t.state[t.b] = 0;
            trades.Add(t);
            Push(inviter, 41005, new JObject { ["id2"] = s.role.id, ["name2"] = s.role.name });
            return new[] { R(41005, new JObject { ["id2"] = inviterId, ["name2"] = inviter.role.name }) };
        }

        JObject OfferBody(Trade t, long who)
        {
            var h = Of(Online(who)?.role ?? new Role { id = who });
            return new JObject
            {
                ["goods"] = new JArray(t.offers[who].Select(o =>
                {
                    var g = h.goods.First(x => x.id == o.id);
                    return new JObject { ["id"] = o.id, ["gid"] = g.goodsId, ["num"] = o.num, ["position"] = o.position, ["info"] = Info(g) };
                })),
            };
        }

        IEnumerable<Reply> TradeOffer(Session s, Holdings h, JObject goods)
        {
            var t = TradeOf(s.role.id);
            long id = (long?)goods?["id"] ?? 0;
            int num = (int?)goods?["num"] ?? 0;
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            if (t == null || g == null || g.bind != 0 || num <= 0 || num > g.total || t.state[s.role.id] != 0 || t.offers[s.role.id].Count >= 5 || t.offers[s.role.id].Any(o => o.id == id))
                return new Reply[0];
            t.offers[s.role.id].Add((id, num, (int?)goods["position"] ?? 0));
            Push(Online(t.Other(s.role.id)), 41002, OfferBody(t, s.role.id));
            return new Reply[0];
        }

        IEnumerable<Reply> TradeWithdraw(Session s, int position)
        {
            var t = TradeOf(s.role.id);
            if (t == null || t.state[s.role.id] != 0 || t.offers[s.role.id].RemoveAll(o => o.position == position) == 0)
                return new Reply[0];
            Push(Online(t.Other(s.role.id)), 41002, OfferBody(t, s.role.id));
            return new Reply[0];
        }

        IEnumerable<Reply> TradeState(Session s, int state)
        {
            var t = TradeOf(s.role.id);
            long me = s.role.id, them = t?.Other(me) ?? 0;
            if (t == null || state < 0 || state > 2 || (state == 2 && (t.state[me] == 0 || t.state[them] == 0)))
                return new Reply[0];
            t.state[me] = state;
            var partner = Online(them);
            Push(partner, 41003, new JObject { ["state"] = state });
            if (t.state[me] != 2 || t.state[them] != 2)
                return new Reply[0];
            // Both confirmed: each side's offered goods move to the other's bag.
            trades.Remove(t);
            var mine = Of(s.role); var theirs = Of(partner.role);
            var gaveMine = Swap(mine, theirs, t.offers[me], out var toThem);
            var gaveTheirs = Swap(theirs, mine, t.offers[them], out var toMe);
            // The bag changes go first: their "obtained" pop tip would otherwise replace the trade panel's
            // own "trade finished" tip, which 41011 shows as the panel closes.
            Push(partner, 15140, Changed(BAG, gaveTheirs.Concat(toThem).ToArray()).body);
            Push(partner, 41011, new JObject());
            return new[] { Changed(BAG, gaveMine.Concat(toMe).ToArray()), R(41011, new JObject()) };
        }

        /// <summary>Moves offered goods from one holding's bag to another's; returns the giver's changed stacks and, in added, the receiver's new ones.</summary>
        Goods[] Swap(Holdings from, Holdings to, List<(long id, int num, int position)> offer, out Goods[] added)
        {
            var gave = new List<Goods>();
            var got = new List<Goods>();
            foreach (var o in offer)
            {
                var g = from.goods.FirstOrDefault(x => x.id == o.id && x.location == BAG);
                if (g == null || o.num > g.total)
                    continue;
                g.total -= o.num;
                if (g.total == 0)
                    from.goods.Remove(g);
                gave.Add(g);
                var n = Add(to, BAG, g.goodsId, o.num, g.bind, g.price);
                if (n != null)
                {
                    n.strengthen = g.strengthen;
                    got.Add(n);
                }
            }
            added = got.ToArray();
            return gave.ToArray();
        }

        IEnumerable<Reply> TradeCancel(Session s)
        {
            var t = TradeOf(s.role.id);
            if (t == null)
                return new[] { R(41004, new JObject()) };
            trades.Remove(t);
            var partner = Online(t.Other(s.role.id));
            if (partner != null)
                Push(partner, 41004, new JObject());
            return new[] { R(41004, new JObject()) };
        }

        // Grow fund: DataGrowFundTbl's row gives the gold cost and the level from which it can no
        // longer be bought (the client's lvLimit); bought funds go out as 13350 (PlayerGrowFundResp).
        IEnumerable<Reply> GrowFundBuy(Session s, Holdings h, int fundId)
        {
            var row = Table("DataGrowFundTbl").FirstOrDefault(r => (int?)r["id"] == fundId);
            if (row == null || h.funds.Contains(fundId) || s.role.level >= ((int?)row["level"] ?? 0) || !Pay(h, "gold", (int?)row["cost"] ?? 0))
                return new[] { R(13350, FundState(h), REFUSED) };
            h.funds.Add(fundId);
            return new[] { R(13350, FundState(h)), Money(s.role, h) };
        }

        // A bought fund's reward (DataGrowFundRewardTbl) is claimed once, when its conditions (type 1 level, 2 power) are met.
        IEnumerable<Reply> GrowFundReward(Session s, Holdings h, int id)
        {
            var row = Table("DataGrowFundRewardTbl").FirstOrDefault(r => (int?)r["id"] == id);
            if (row == null || !h.funds.Contains((int)row["fundId"]) || h.fundRewards.Contains(id)
                || (row["conds"] as JArray ?? new JArray()).Any(c => ((int)c["type"] == 1 ? s.role.level : Power(s.role, h)) < (int)c["num"]))
                return new[] { R(13350, FundState(h), REFUSED) };
            h.fundRewards.Add(id);
            var got = (row["reward"] as JArray ?? new JArray()).Select(g => Add(h, BAG, (long)g["type"], (int)g["num"], (int?)g["isBind"] ?? 1, 0)).ToArray();
            return new[] { Changed(BAG, got), R(13350, FundState(h)) };
        }

        // Reincarnation (the character sheet's inner tab): exchanging pays InnerExchangeDataTbl's cost
        // for the character's level and adds its inner value (5 a day); levelling up needs DataInnerTbl's
        // reqInnerValue and pays its reqCurs. Inner value and level go out as 13432 and then 13018 (81, 82),
        // on which the sheet's page refreshes (its power from the 13432 before).
        const int INNER_EXCHANGES = 5;

        // The power of the inner level: its DataInnerTbl row's added properties weighed by PowercfgTbl, as Power weighs them.
        JObject InnerInfo(Role r, Holdings h)
        {
            var weights = Table("PowercfgTbl").Where(w => (int?)w["career"] == r.career).ToDictionary(w => (string)w["propertyname"], w => (int?)w["propertyvalue"] ?? 0);
            var row = Table("DataInnerTbl").FirstOrDefault(x => (int?)x["lv"] == h.innerLv && (int?)x["career"] == r.career);
            long power = (row?["attr"]?["add"] as JArray ?? new JArray()).Sum(p => (long)(weights.TryGetValue((string)p["propertyType"] ?? "", out int w) ? w : 0) * ((int?)p["propertyValue"] ?? 0) / 100);
            return new JObject { ["exchange_times"] = h.innerExchanges, ["max_exchange_times"] = INNER_EXCHANGES, ["power"] = power };
        }

        Reply InnerPush(Role r, Holdings h) => R(13018, new JObject
        {
            ["obj_id"] = r.id,
            ["change_list"] = new JArray(new JObject { ["index"] = 81, ["data"] = h.innerValue }, new JObject { ["index"] = 82, ["data"] = h.innerLv }),
        });

        IEnumerable<Reply> InnerExchange(Session s, Holdings h)
        {
            var row = Table("InnerExchangeDataTbl").FirstOrDefault(r => (int?)r["level"] == s.role.level);
            if (row == null || h.innerExchanges >= INNER_EXCHANGES || !Pay(h, (string)row["innerExchangeCost"]?["cur"] ?? "coin", (int?)row["innerExchangeCost"]?["num"] ?? 0))
                return new[] { R(13430, new JObject { ["result"] = 0 }) };
            h.innerExchanges++;
            h.innerValue += (int?)row["innerExp"] ?? 0;
            return new[] { R(13430, new JObject { ["result"] = 1 }), Money(s.role, h), R(13432, InnerInfo(s.role, h)), InnerPush(s.role, h) };
        }

        IEnumerable<Reply> InnerLevelUp(Session s, Holdings h)
        {
            var cur = Table("DataInnerTbl").FirstOrDefault(r => (int?)r["lv"] == h.innerLv && (int?)r["career"] == s.role.career);
            bool hasNext = Table("DataInnerTbl").Any(r => (int?)r["lv"] == h.innerLv + 1 && (int?)r["career"] == s.role.career);
            if (cur == null || !hasNext || h.innerValue < ((int?)cur["reqInnerValue"] ?? 0) || !Pay(h, (string)cur["reqCurs"]?["cur"] ?? "coin", (int?)cur["reqCurs"]?["num"] ?? 0))
                return new[] { R(13431, new JObject { ["result"] = 0 }) };
            h.innerValue -= (int?)cur["reqInnerValue"] ?? 0;
            h.innerLv++;
            return new[] { R(13431, new JObject { ["result"] = 1 }), Money(s.role, h), R(13432, InnerInfo(s.role, h)), InnerPush(s.role, h) };
        }

        static JObject FundState(Holdings h) => new JObject
        {
            ["funds"] = new JArray(h.funds.Select(f => new JObject { ["fund_id"] = f, ["reward"] = new JArray(Table("DataGrowFundRewardTbl").Where(r => (int)r["fundId"] == f && h.fundRewards.Contains((int)r["id"])).Select(r => (int)r["id"])) })),
        };

        // The list's columns (AuctionItemView, SellItem): the goods id, the seller, the goods' level, the price of the lot.
        JObject ListingInfo(Listing l) => new JObject
        {
            ["auction_item_id"] = l.id, ["info"] = Info(l.goods), ["unit_price"] = l.unitPrice,
            ["show_column1"] = l.goods.goodsId.ToString(), ["show_column2"] = RoleById(l.seller)?.name ?? "", ["show_column3"] = ((int?)GoodsRow(l.goods.goodsId)?["level"] ?? 0).ToString(), ["show_column4"] = ((long)l.unitPrice * l.goods.total).ToString(),
        };

        const int AUCTION_PAGE = 8;

        JObject AuctionPage(JObject req, IEnumerable<Listing> listings = null)
        {
            var shown = (listings ?? auction).ToList();
            int page = Math.Max(1, (int?)req["page"] ?? 1);
            int pages = Math.Max(1, (shown.Count + AUCTION_PAGE - 1) / AUCTION_PAGE);
            return new JObject
            {
                ["type"] = (int?)req["type"] ?? 0, ["page"] = page, ["max_page"] = pages, ["param1"] = (int?)req["param1"] ?? 0,
                ["sale_info_list"] = new JArray(shown.Skip((page - 1) * AUCTION_PAGE).Take(AUCTION_PAGE).Select(ListingInfo)),
            };
        }

        /// <summary>The sell hall's query (41028): DataAuctionTbl's category (its goods types and careers), a name part and qualities, sorted by a column (3 level, 4 price; sort_way 1 falling).</summary>
        IEnumerable<Listing> SellHallQuery(JObject req)
        {
            int type = (int?)req["type"] ?? 0, sub = (int?)req["sub_type"] ?? 0, column = (int?)req["sort_type"] ?? 0;
            var cats = Table("DataAuctionTbl").Where(c => type != 0 && (int?)c["type"] == type && (sub == 0 || (int?)c["subType"] == sub)).ToList();
            var colors = (req["color"] as JArray)?.Select(c => (int)c).ToList() ?? new List<int>();
            string name = (string)req["goods_name"] ?? "";
            var found = auction.Where(l =>
            {
                var row = GoodsRow(l.goods.goodsId);
                return (type == 0 || cats.Any(c => (!c["goodsTypeLimit"].Any() || c["goodsTypeLimit"].Any(t => (int)t == (int?)row?["type"]))
                        && (!c["careerLimit"].Any() || c["careerLimit"].Any(t => (int)t == (int?)row?["career"]))))
                    && ((string)row?["goodsName"] ?? "").Contains(name, StringComparison.OrdinalIgnoreCase)
                    && (colors.Count == 0 || colors.Contains(((int?)row?["color"] ?? 0) - 1));   // the search sends a quality less one
            });
            Func<Listing, long> key = l => column == 3 ? (long?)GoodsRow(l.goods.goodsId)?["level"] ?? 0 : column == 4 ? (long)l.unitPrice * l.goods.total : l.id;
            return (int?)req["sort_way"] == 1 ? found.OrderByDescending(key) : found.OrderBy(key);
        }

        IEnumerable<Reply> PutOnShelves(Session s, Holdings h, long itemId, int num, int unitPrice)
        {
            var g = h.goods.FirstOrDefault(x => x.id == itemId && x.location == BAG);
            if (g == null || num <= 0 || num > g.total || unitPrice <= 0 || g.bind != 0)
                return new[] { R(41021, new JObject(), REFUSED) };
            g.total -= num;
            if (g.total == 0)
                h.goods.Remove(g);
            auction.Add(new Listing { id = nextListingId++, seller = s.role.id, unitPrice = unitPrice, goods = new Goods { id = g.id, goodsId = g.goodsId, total = num, location = 0, price = g.price } });
            return new[]
            {
                R(41021, new JObject()),
                Changed(BAG, g),
                R(41024, new JObject { ["self_sale_info_list"] = new JArray(auction.Where(l => l.seller == s.role.id).Select(ListingInfo)) }),
            };
        }
    }
}
