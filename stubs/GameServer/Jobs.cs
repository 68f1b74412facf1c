// Stand-in for the game's servers: replies to the requests of the in-game features (jobs), each
// computed from the request and the player's state kept for the run. The features are split over
// JobsSocial.cs (chat, mail, friends, quests, guild, activities) and JobsItems.cs (bag, equipment,
// shops, mall, mounts, wings); each answers null for a code it does not serve.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> HandleJob(Session s, int code, JObject req)
        {
            if (s.role == null)
                return new Reply[0];
            return SocialJob(s, code, req) ?? ItemJob(s, code, req) ?? new Reply[0];
        }
    }
}
