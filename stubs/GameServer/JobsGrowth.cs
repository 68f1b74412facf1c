// Stand-in for the game's servers: growth: god weapons and armour, costumes, mounts, wings, skills and runes, nobility, medals, cards, achievements and titles.
// Each reply is computed from the request and the character's state kept for the run.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> GrowthJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                default: return null;
            }
        }
    }
}
