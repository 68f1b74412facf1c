// Stand-in for the game's servers: the guild storage. A member donates goods from the bag into the guild's storage for
// contribution (GoodscfgTbl guildDonateReward per unit), any member takes them out into the bag for contribution
// (donatePrice per unit; a short purse is refused with the tip the client itself shows, 567), the master discards them.
// The storage holds as many goods as the guild level's storageCapacity (GuildUpgradeInfoTbl); every change is pushed to
// the members online as GuildManager reads it (40067: op 1 all, 2 added, 4 taken away). Kept per guild for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        class StoredGoods
        {
            public Goods goods;
            public string donor;
            public int time;                                          // when it was donated
        }

        // The storages by guild id.
        readonly Dictionary<long, List<StoredGoods>> guildStorages = new Dictionary<long, List<StoredGoods>>();

        // PlayerProperty.IntPropertyUpdateType index of the guild contribution.
        const byte DONATE = 63;
        // Tips the client shows (TipsDataTbl): the item can't be taken, contribution short by #1, bag full, storage full.
        const int TIP_CANNOT_EXCHANGE = 565, TIP_SHORT_DONATE = 567, TIP_BAG_FULL = 201, TIP_STORAGE_FULL = 309;

        IEnumerable<Reply> GuildStorageJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                case 40067: return new[] { R(code, StorageInfo(1, StorageOf(GuildOf(s.role.id)))) };
                case 40080: return DonateToStorage(s, (long?)req["id"] ?? 0);
                case 40068: return TakeFromStorage(s, (long?)req["id"] ?? 0);
                case 40069: return DiscardFromStorage(s, (long?)req["id"] ?? 0);
                default: return null;
            }
        }

        List<StoredGoods> StorageOf(Guild g)
        {
            if (g == null)
                return new List<StoredGoods>();
            if (!guildStorages.TryGetValue(g.id, out var list))
                guildStorages[g.id] = list = new List<StoredGoods>();
            return list;
        }

        static JObject StorageInfo(byte op, IEnumerable<StoredGoods> goods) => new JObject
        {
            ["op"] = op,
            ["goods"] = new JArray(goods.Select(x => new JObject { ["time"] = x.time, ["priority"] = new JArray(), ["player_name"] = x.donor, ["goods"] = Info(x.goods) })),
        };

        static Reply Tip(int id, params string[] text) => R(61002, new JObject { ["chat_id"] = 0, ["tips_id"] = id, ["text_list"] = new JArray(text) });

        bool PayDonate(Role r, long cost)
        {
            var st = SocialOf(r.id);
            if (cost < 0 || cost > st.donate)
                return false;
            st.donate -= (int)cost;
            return true;
        }

        Reply Contribution(Role r) => R(13018, new JObject { ["obj_id"] = r.id, ["change_list"] = new JArray(new JObject { ["index"] = DONATE, ["data"] = SocialOf(r.id).donate }) });

        // Tells every member online but the one asking of a storage change; the one asking gets it in the replies.
        void PushStorage(Guild g, long except, JObject body)
        {
            foreach (long m in g.members.Where(m => m != except))
                PushTo(m, 40067, body);
        }

        IEnumerable<Reply> DonateToStorage(Session s, long id)
        {
            var me = s.role;
            var h = Of(me);
            var guild = GuildOf(me.id);
            var g = h.goods.FirstOrDefault(x => x.id == id && x.location == BAG);
            var row = g == null ? null : GoodsRow(g.goodsId);
            bool bindOk = (int?)Table("DataConstantTbl").FirstOrDefault()?["guildDonateCanAccepetBindGoods"] == 1;
            int reward = (int?)row?["guildDonateReward"] ?? 0;
            if (guild == null || g == null || reward <= 0 || (g.bind == 1 && !bindOk))
                return new Reply[0];
            var storage = StorageOf(guild);
            int capacity = (int?)Table("GuildUpgradeInfoTbl").FirstOrDefault(u => (int)u["level"] == guild.level)?["storageCapacity"] ?? 0;
            if (storage.Count >= capacity)
                return new[] { Tip(TIP_STORAGE_FULL) };
            var stored = new StoredGoods
            {
                goods = new Goods { id = g.id, goodsId = g.goodsId, total = g.total, bind = g.bind, strengthen = g.strengthen, price = g.price },
                donor = me.name, time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            };
            storage.Add(stored);
            h.goods.Remove(g);
            g.total = 0;
            SocialOf(me.id).donate += reward * stored.goods.total;
            var added = StorageInfo(2, new[] { stored });
            PushStorage(guild, me.id, added);
            return new[] { Changed(BAG, g), R(40067, added), Contribution(me) };
        }

        IEnumerable<Reply> TakeFromStorage(Session s, long id)
        {
            var me = s.role;
            var h = Of(me);
            var guild = GuildOf(me.id);
            var storage = StorageOf(guild);
            var stored = storage.FirstOrDefault(x => x.goods.id == id);
            if (stored == null)
                return new[] { Tip(TIP_CANNOT_EXCHANGE) };
            var row = GoodsRow(stored.goods.goodsId);
            var st = SocialOf(me.id);
            int price = ((int?)row?["donatePrice"] ?? 0) * stored.goods.total;
            if (price > st.donate)
                return new[] { Tip(TIP_SHORT_DONATE, (price - st.donate).ToString()) };
            if (h.goods.Count(x => x.location == BAG) >= h.bagCells)
                return new[] { Tip(TIP_BAG_FULL) };
            st.donate -= price;
            storage.Remove(stored);
            var g = stored.goods;
            g.location = BAG;
            g.cell = FreeCell(h, BAG);
            h.goods.Add(g);
            var taken = StorageInfo(4, new[] { stored });
            PushStorage(guild, me.id, taken);
            return new[] { Changed(BAG, g), R(40067, taken), Contribution(me) };
        }

        IEnumerable<Reply> DiscardFromStorage(Session s, long id)
        {
            var guild = GuildOf(s.role.id);
            var storage = StorageOf(guild);
            var stored = storage.FirstOrDefault(x => x.goods.id == id);
            if (stored == null || Position(guild, s.role.id) != 1)
                return new Reply[0];
            storage.Remove(stored);
            var gone = StorageInfo(4, new[] { stored });
            PushStorage(guild, s.role.id, gone);
            return new[] { R(40067, gone) };
        }
    }
}
