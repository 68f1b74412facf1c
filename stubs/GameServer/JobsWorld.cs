// Stand-in for the game's servers: the world: other players in the scene and line, NPCs, monsters, skills and combat, drops and pick-up, collecting, pets.
// Each reply is computed from the request and the character's state kept for the run.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        IEnumerable<Reply> WorldJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                default: return null;
            }
        }
    }
}
