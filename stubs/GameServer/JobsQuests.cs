// Stand-in for the game's servers: quests, dungeons, field bosses, events, camp war, cross-server battle, escort, arena, daily calendar.
// Each reply is computed from the request and the character's state kept for the run.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> QuestJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                default: return null;
            }
        }
    }
}
