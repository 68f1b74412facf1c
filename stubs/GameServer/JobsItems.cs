// Stand-in for the game's servers: bag, equipment, shop, mall, auction, forging, mount, wing, arena,
// skill, VIP and recharge replies, each computed from the request and the player's goods and money
// kept here per character for the run. A new character owns nothing but its starting coin; payment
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

        class Goods
        {
            public long id, goodsId;
            public int total, bind, location, strengthen, price;
        }

        class Holdings
        {
            public long coin = START_COIN, gold, bindGold;
            public readonly List<Goods> goods = new List<Goods>();
        }

        class Listing
        {
            public long id, seller;
            public Goods goods;
            public int unitPrice;
        }

        readonly Dictionary<long, Holdings> holdings = new Dictionary<long, Holdings>();
        readonly List<Listing> auction = new List<Listing>();
        readonly List<long> arenaRanks = new List<long>();
        long nextGoodsId = 1, nextListingId = 1;
        List<JObject> npcShop;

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
                case 15510: return StoreList(s, h, (int?)req["location"] ?? BAG);
                case 15142: return new[] { R(code, new JObject { ["cell_num"] = h.goods.Count(g => g.location == STONES) }) };
                case 15532: return Sort(s, h, (int?)req["location"] ?? BAG);
                case 15550: return Use(s, h, (long?)req["id"] ?? 0, (int?)req["num"] ?? 1);
                case 15551: return Destroy(h, (long?)req["id"] ?? 0);
                case 15521: return Sell(s, h, req["sell_goods_list"] as JArray ?? new JArray());
                case 15900: return new[] { Changed(BAG, Add(h, BAG, (long?)req["goods_id"] ?? 0, 1, 0, 0)) };
                case 15151: return Move(h, req["ids"] as JArray, BAG, WAREHOUSE, 15144);
                case 15152: return Move(h, req["ids"] as JArray, WAREHOUSE, BAG, 15140);
                case 15600: return NpcBuy(s, h, (int?)req["shop_id"] ?? 0, (long?)req["shop_item_id"] ?? 0);
                case 15554: return Strengthen(h, (long?)req["id"] ?? 0);
                case 46000: return new[] { R(code, new JObject { ["type"] = (int?)req["type"] ?? 0, ["time"] = 0, ["list"] = new JArray() }) };
                case 46001: return new[] { R(code, new JObject { ["result"] = REFUSED, ["shopid"] = (long?)req["shopid"] ?? 0, ["currency_no"] = (int?)req["currency_no"] ?? 0, ["number"] = 0, ["type"] = 0, ["shopinfo"] = new JObject { ["id"] = (long?)req["shopid"] ?? 0 } }) };
                case 46010: return new[] { R(code, new JObject { ["list"] = new JArray() }) };
                case 13071: return new[] { R(code, new JObject { ["way"] = 0, ["list"] = new JArray() }) };
                case 13005: return new[] { R(code, new JObject { ["recharge_order"] = new JObject { ["recharge_type"] = (int?)req["recharge_type"] ?? 0, ["index"] = (int?)req["index"] ?? 0, ["amount"] = (int?)req["money"] ?? 0, ["status"] = 0 } }) };
                case 14000: return new[] { R(code, new JObject { ["public_skill_cd"] = 0, ["skills"] = new JArray() }) };
                case 19100: return new[] { R(code, Arena(s.role)) };
                case 26000: return new[] { R(code, new JObject(), REFUSED) };  // no mount owned
                case 26004: return new[] { R(code, new JObject(), REFUSED) };
                case 27000: return new[] { R(code, new JObject(), REFUSED) };  // no wing owned
                case 27001: return new[] { R(code, new JObject(), REFUSED) };
                case 23002: return new[] { R(code, new JObject { ["power"] = 0, ["login_days"] = (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - s.role.createTime) / 86400) + 1, ["attrs"] = new JArray(), ["fashion_info"] = new JArray() }) };
                case 15564: return new[] { R(code, new JObject { ["god_weapons"] = new JArray() }) };  // none unlocked
                case 46003: return new[] { R(code, new JObject { ["id"] = (int?)req["id"] ?? 0, ["result"] = REFUSED }) };  // nothing recharged, so no recharge gift
                case 13340: return new[] { R(13337, new JObject { ["obtain_power"] = 0, ["finished"] = new JArray(), ["event_count"] = new JArray(), ["obtain_attr"] = new JArray() }) };  // nothing finished to claim
                case 41020: return new[] { R(code, AuctionPage(req)) };
                case 41021: return PutOnShelves(s, h, (long?)req["item_id"] ?? 0, (int?)req["item_num"] ?? 0, (int?)req["unit_price"] ?? 0);
                case 41024: return new[] { R(code, new JObject { ["self_sale_info_list"] = new JArray(auction.Where(l => l.seller == s.role.id).Select(ListingInfo)) }) };
                case 41026: return new[] { R(code, new JObject { ["is_read"] = 1, ["auction_self_logs"] = new JArray() }) };
                default: return null;
            }
        }

        static JObject Info(Goods g) => new JObject
        {
            ["id"] = g.id, ["goods_id"] = g.goodsId, ["total"] = g.total, ["bind"] = g.bind, ["location"] = g.location,
            ["strengthen"] = g.strengthen, ["spirit_lv"] = 0, ["lucky"] = 0, ["recommended_price"] = g.price,
            ["rand_property_list"] = new JArray(), ["special_effect"] = new JArray(), ["effect_temp"] = new JArray(),
        };

        static Reply Changed(int location, params Goods[] changed)
        {
            var list = new JArray(changed.Where(g => g != null).Select(Info));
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
            int max = location == BAG ? BAG_CELLS : location == WAREHOUSE ? WAREHOUSE_CELLS : inStore.Count;
            var reply = R(15510, new JObject
            {
                ["location"] = location, ["use_cell"] = inStore.Count, ["max_cell"] = max, ["vip_cell"] = 0,
                ["goods_list"] = new JArray(inStore.Select(Info)),
            });
            return new[] { reply };
        }

        Goods Add(Holdings h, int location, long goodsId, int count, int bind, int price)
        {
            if (goodsId <= 0 || count <= 0 || h.goods.Count(g => g.location == location) >= BAG_CELLS)
                return null;
            var g = new Goods { id = nextGoodsId++, goodsId = goodsId, total = count, bind = bind, location = location, price = price };
            h.goods.Add(g);
            return g;
        }

        IEnumerable<Reply> Sort(Session s, Holdings h, int location)
        {
            var sorted = h.goods.Where(g => g.location == location).OrderBy(g => g.goodsId).ThenBy(g => g.id).ToList();
            h.goods.RemoveAll(g => g.location == location);
            h.goods.AddRange(sorted);
            return StoreList(s, h, location);
        }

        IEnumerable<Reply> Use(Session s, Holdings h, long id, int num)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            if (g == null || num <= 0 || num > g.total)
                return new[] { R(15550, new JObject { ["goods_id"] = id, ["status"] = 0 }, REFUSED) };
            g.total -= num;
            if (g.total == 0)
                h.goods.Remove(g);
            return new[] { R(15550, new JObject { ["goods_id"] = id, ["status"] = 1 }), Changed(BAG, g) };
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
            foreach (var id in ids ?? new JArray())
            {
                var g = h.goods.FirstOrDefault(x => x.id == (long)id && x.location == from);
                if (g == null || h.goods.Count(x => x.location == to) >= (to == BAG ? BAG_CELLS : WAREHOUSE_CELLS))
                    continue;
                g.location = to;
                moved.Add(g);
            }
            var gone = moved.Select(g => new Goods { id = g.id, goodsId = g.goodsId, total = 0, location = from }).ToArray();
            return new[] { Changed(from, gone), Changed(to, moved.ToArray()) };
        }

        // The NPC shops' rows are the client's own table (Resources/NpcShopTbl.json beside the program).
        List<JObject> NpcShop()
        {
            if (npcShop == null)
            {
                var path = Path.Combine(AppContext.BaseDirectory, "Resources", "NpcShopTbl.json");
                npcShop = File.Exists(path) ? (JObject.Parse(File.ReadAllText(path))["data"] as JArray ?? new JArray()).OfType<JObject>().ToList() : new List<JObject>();
            }
            return npcShop;
        }

        IEnumerable<Reply> NpcBuy(Session s, Holdings h, int shopId, long shopItemId)
        {
            var row = NpcShop().FirstOrDefault(r => (int?)r["shopId"] == shopId && (long?)r["shopItemId"] == shopItemId);
            if (row == null)
                return new[] { R(15600, new JObject(), REFUSED) };
            long price = (long?)row["saleCurrency"]?["count"] ?? 0;
            string currency = (string)row["saleCurrency"]?["currentcy"] ?? "coin";
            long have = currency == "gold" ? h.gold : currency == "bind_gold" ? h.bindGold : h.coin;
            if (price > have)
                return new[] { R(15600, new JObject(), REFUSED) };
            var good = row["buyGood"] ?? row["saleGoods"];
            var g = Add(h, BAG, (long?)good?["goodId"] ?? 0, (int?)good?["count"] ?? 1, (int?)good?["bind"] ?? 0, (int)price);  // sells back for what it cost
            if (g == null)
                return new[] { R(15600, new JObject(), REFUSED) };
            if (currency == "gold") h.gold -= price;
            else if (currency == "bind_gold") h.bindGold -= price;
            else h.coin -= price;
            return new[] { Changed(BAG, g), Money(s.role, h) };
        }

        IEnumerable<Reply> Strengthen(Holdings h, long id)
        {
            var g = h.goods.FirstOrDefault(x => x.id == id && (x.location == EQUIPMENT || x.location == BAG));
            if (g == null)
                return new[] { R(15554, new JObject { ["status"] = 0, ["id"] = id, ["strengthen_level"] = 0, ["remain_strengthen_num"] = 0, ["property_list"] = new JArray() }) };
            g.strengthen++;
            return new[]
            {
                R(15554, new JObject { ["status"] = 1, ["id"] = id, ["strengthen_level"] = g.strengthen, ["remain_strengthen_num"] = 0, ["property_list"] = new JArray() }),
                Changed(g.location, g),
            };
        }

        JObject Arena(Role r)
        {
            if (!arenaRanks.Contains(r.id))
                arenaRanks.Add(r.id);
            return new JObject
            {
                ["rank"] = arenaRanks.IndexOf(r.id) + 1, ["remain_count"] = 0, ["max_count"] = 0, ["buy_count"] = 0, ["win_count"] = 0,
                ["rank_reward"] = new JObject { ["get_time"] = 0, ["rank"] = 0, ["reward_list"] = new JArray() },
                ["fight_list"] = new JArray(), ["fight_log"] = new JArray(),
            };
        }

        static JObject ListingInfo(Listing l) => new JObject
        {
            ["auction_item_id"] = l.id, ["info"] = Info(l.goods), ["unit_price"] = l.unitPrice,
            ["show_column1"] = "", ["show_column2"] = "", ["show_column3"] = "", ["show_column4"] = "",
        };

        const int AUCTION_PAGE = 8;

        JObject AuctionPage(JObject req)
        {
            int page = Math.Max(1, (int?)req["page"] ?? 1);
            int pages = Math.Max(1, (auction.Count + AUCTION_PAGE - 1) / AUCTION_PAGE);
            return new JObject
            {
                ["type"] = (int?)req["type"] ?? 0, ["page"] = page, ["max_page"] = pages, ["param1"] = (int?)req["param1"] ?? 0,
                ["sale_info_list"] = new JArray(auction.Skip((page - 1) * AUCTION_PAGE).Take(AUCTION_PAGE).Select(ListingInfo)),
            };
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
