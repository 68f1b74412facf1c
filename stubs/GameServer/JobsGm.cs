// Stand-in for the game's servers: the stand-in's own GM commands (chat text starting with "!", sent as 61002): set level, add goods, add money. They are the stand-in's, not the client's.
// Each reply is computed from the request and the character's state kept for the run.
//   !level <n>                      sets the level (1..255); pushes the level (13018, to those near too) and the open functions (31001)
//   !goods <goodsId> <count>        adds goods (a GoodscfgTbl id) to the bag; pushes the bag update (15140)
//   !money <coin|gold|bind_gold> <n> adds money of that type; pushes the money (13018)
//   !mail <goodsId> <count>         puts a system mail with those goods attached in the mailbox (JobsSocial MailTo; pushes 44004)
//   !mail <text>                    puts a plain system mail (no goods) with that text in the mailbox
//   !cdkey <code>                   gives out a gift code that 13085 redeems once (JobsActivities IssueCdkey; a tip says so)
//   !manor <stage>                  moves the guild manor war to that stage (1 sign-up .. 4 fight, 5 over, 6 rest) for an hour (JobsGuildActs SetManorStage; pushes 40045)
//   !campwar <stage>                moves the camp war's clock to the start of that stage (1 gathering, 2 fight) (JobsCampWar SetCampStage; pushes 18013)
//   !worldboss                      opens the world boss for its half hour from now (JobsQuests OpenWorldBoss; pushes 12801 state 2)
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // PlayerProperty.IntPropertyUpdateType index of the level.
        const byte LEVEL = 15, VIP = 60;

        IEnumerable<Reply> GmJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                case 61002: return Gm(s, ((string)req["content"] ?? "").Trim().TrimStart('!').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                default: return null;
            }
        }

        IEnumerable<Reply> Gm(Session s, string[] words)
        {
            var h = Of(s.role);
            long n = 0, m = 0;
            switch (words.Length > 0 ? words[0].ToLowerInvariant() : "")
            {
                case "level" when words.Length == 2 && long.TryParse(words[1], out n) && n >= 1 && n <= byte.MaxValue:
                    s.role.level = (byte)n;
                    var level = new JObject { ["obj_id"] = s.role.id, ["change_list"] = new JArray(new JObject { ["index"] = LEVEL, ["data"] = n }) };
                    ToNear(s, 13018, level);   // those near read another player's level from it too
                    return new[]
                    {
                        R(13018, level),
                        R(31001, OpenFunctions(s.role)), PowerPush(s.role, h),
                    }.Concat(LevelReached(s));
                case "goods" when words.Length == 3 && long.TryParse(words[1], out n) && long.TryParse(words[2], out m) && m > 0 && m <= int.MaxValue
                    && Table("GoodscfgTbl").Any(g => (long?)g["id"] == n):
                    var added = Add(h, BAG, n, (int)m, 0, 0);
                    return added == null ? new Reply[0] : new[] { Changed(BAG, added) };
                case "mail" when words.Length == 3 && long.TryParse(words[1], out n) && long.TryParse(words[2], out m) && m > 0 && m <= int.MaxValue
                    && Table("GoodscfgTbl").Any(g => (long?)g["id"] == n):
                    MailTo(s.role.id, "GM mail", "Goods from the GM.", n, (int)m);
                    return new Reply[0];
                case "mail" when words.Length >= 2 && !long.TryParse(words[1], out n):
                    MailTo(s.role.id, "GM mail", string.Join(" ", words.Skip(1)));
                    return new Reply[0];
                case "manor" when words.Length == 2 && byte.TryParse(words[1], out byte stage) && stage >= 1 && stage <= 6:
                    return SetManorStage(s, stage);
                case "campwar" when words.Length == 2 && byte.TryParse(words[1], out byte campStage) && campStage >= 1 && campStage <= 2:
                    return SetCampStage(s, campStage);
                case "worldboss" when words.Length == 1:
                    return OpenWorldBoss(s);
                case "cdkey" when words.Length == 2:
                    IssueCdkey(words[1]);
                    return new[] { R(61002, new JObject { ["tips_id"] = 1, ["text_list"] = new JArray("Gift code " + words[1] + " issued") }) };
                case "money" when words.Length == 3 && long.TryParse(words[2], out n) && n > 0:
                    switch (words[1].ToLowerInvariant())
                    {
                        case "coin": h.coin += n; break;
                        case "gold": h.gold += n; break;
                        case "bind_gold": h.bindGold += n; break;
                        default: return new Reply[0];
                    }
                    return new[] { Money(s.role, h) };
                default:
                    return new Reply[0];
            }
        }
    }
}
