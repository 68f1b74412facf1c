// Stand-in for the game's servers: activities: lucky draw and slot machine, vitality, operational and festival activities, exchange and group buy, wheels and eggs, online and login gifts, sign-in, find-back.
// Each reply is computed from the request and the character's state kept for the run.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> ActivityJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                default: return null;
            }
        }
    }
}
