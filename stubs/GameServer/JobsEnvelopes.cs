// Stand-in for the game's servers: recharge red envelopes (抢红包). A paid recharge (RechargeDataTbl row) gives its
// diamonds to the payer and puts out an envelope of that amount; the other players online are told at once (20048), and
// those who enter later at their entering. Each of them may claim one share of it into his diamonds (20047, answered by
// 20049), none of his own envelope, until its shares are gone. Payment is never made here, so only a test sets a recharge paid.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        class RechargeEnvelope
        {
            public long id, sender;
            public string senderName;
            public int amount, sharesLeft = EnvelopeShares;
            public readonly HashSet<long> claimers = new HashSet<long>();
        }

        const int EnvelopeShares = 10;   // an envelope's amount is split into this many equal shares
        readonly List<RechargeEnvelope> rechargeEnvelopes = new List<RechargeEnvelope>();
        readonly Dictionary<object, int> envelopesTold = new Dictionary<object, int>();   // sessions told the open envelopes, with that entering
        long nextRechargeEnvelopeId = 1;

        /// <summary>
        /// A paid recharge of a RechargeDataTbl row (its index) by a character online. Nothing here is ever paid, so only a
        /// test calls this: the diamonds (yuanbao) go to the payer, and his envelope of that amount to the other players online.
        /// </summary>
        public void SetRechargePaidForTest(string roleName, int index)
        {
            lock (gate)
            {
                var s = sessions.First(x => x.role?.name == roleName);
                int yuanbao = (int)Table("RechargeDataTbl").First(r => (int?)r["index"] == index)["yuanbao"];
                var h = Of(s.role);
                h.gold += yuanbao;
                Push(s, 13018, Money(s.role, h).body);
                rechargeEnvelopes.Add(new RechargeEnvelope { id = nextRechargeEnvelopeId++, sender = s.role.id, senderName = s.role.name, amount = yuanbao });
                foreach (var other in sessions.Where(x => x.role != null && x != s))
                    TellEnvelopes(other);
            }
        }

        // The envelopes open to a character (20048): others', with shares left, not yet claimed by him; told only when there are any.
        void TellEnvelopes(Session s)
        {
            var open = rechargeEnvelopes.Where(e => e.sender != s.role.id && e.sharesLeft > 0 && !e.claimers.Contains(s.role.id)).ToList();
            if (open.Count > 0)
                Push(s, 20048, new JObject { ["info"] = new JArray(open.Select(e => new JObject
                {
                    ["id"] = e.id, ["player_id"] = e.sender, ["amount"] = e.amount, ["player_name"] = e.senderName,
                })) });
        }

        IEnumerable<Reply> EnvelopeJob(Session s, int code, JObject req)
        {
            var me = s.role;
            // After the client asked its info (13001) its listeners are up: the envelopes open to it at its entering.
            if ((!envelopesTold.TryGetValue(s, out var told) || told != me.lastLogin) && infoAsked.TryGetValue(s, out var asked) && asked == me.lastLogin)
            {
                envelopesTold[s] = me.lastLogin;
                TellEnvelopes(s);
            }
            return code == 20047 ? ClaimEnvelope(me, (long?)req["id"] ?? 0) : null;
        }

        // A claim (MoneyPanel's button): one share of the envelope into the diamonds (20049 type 1, then the purse); one's own,
        // one claimed before or one whose shares are gone gives nothing (amount 0, type 0: the panel drops it without the coin).
        IEnumerable<Reply> ClaimEnvelope(Role me, long id)
        {
            var e = rechargeEnvelopes.FirstOrDefault(x => x.id == id);
            if (e == null || e.sender == me.id || e.sharesLeft == 0 || e.claimers.Contains(me.id))
                return new[] { R(20049, new JObject { ["amount"] = 0, ["id"] = id, ["type"] = 0 }) };
            int share = e.amount / EnvelopeShares;
            e.sharesLeft--;
            e.claimers.Add(me.id);
            var h = Of(me);
            h.gold += share;
            return new[] { R(20049, new JObject { ["amount"] = share, ["id"] = id, ["type"] = 1 }), Money(me, h) };
        }
    }
}
