// Stand-in for the game's servers: the stand-in's own GM commands (chat text starting with "!", sent as 61002): set level, add goods, add money. They are the stand-in's, not the client's.
// Each reply is computed from the request and the character's state kept for the run.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> GmJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                default: return null;
            }
        }
    }
}
