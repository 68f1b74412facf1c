// Stand-in for the game's servers: the camp siege war (joining, the jump to the siege field and back, the flag and the
// war's stage, times and guild scores). Each reply is computed from the request, the characters that joined and
// the stand-in's clock.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // The war runs in ten-minute rounds by the clock: the first five minutes gather the camp (stage 1, ready),
        // the last five fight (stage 2, start). Function 23 (camp war) gives the level to join.
        const int CampWarFunction = 23, CampWarScene = 2004, CampRoundSeconds = 600, CampReadySeconds = 300;
        const byte CAMP_OK = 1, CAMP_REPEAT = 4, STAGE_READY = 1, STAGE_START = 2;

        readonly Dictionary<long, long> campJoined = new Dictionary<long, long>();   // role id -> unix seconds it joined
        long flagHolder, flagSince;

        IEnumerable<Reply> CampWarJob(Session s, int code, JObject req)
        {
            switch (code)
            {
                case 18000: return ApplyCampWar(s);
                case 18001: return RobFlag(s);
                case 18002: return EnterCampWar(s);
                case 18003: return new[] { R(code, FlagStatus()) };
                // Leaving the siege field (the overlay's quit asks for the main city's scene).
                case 12802 when InCampWar(s.role) && (int?)req["scene_id"] == (int)settings.startSceneId:
                    return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
            }
            return null;
        }

        static long CampNow() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        static byte CampStage() => CampNow() % CampRoundSeconds < CampReadySeconds ? STAGE_READY : STAGE_START;

        // Seconds to the next stage change (CampStageResp.next_time is that moment in server seconds).
        static int CampNextTime()
        {
            long into = CampNow() % CampRoundSeconds;
            return (int)(into < CampReadySeconds ? CampReadySeconds - into : CampRoundSeconds - into);
        }

        // Joining the camp: once per character, from the function's level; those who join are told the war is on (18004).
        IEnumerable<Reply> ApplyCampWar(Session s)
        {
            if (s.role.level < FunctionLevel(CampWarFunction))
                return new[] { R(18000, new JObject { ["status"] = 0 }, REFUSED) };
            if (campJoined.ContainsKey(s.role.id))
                return new[] { R(18000, new JObject { ["status"] = CAMP_REPEAT }) };
            campJoined[s.role.id] = CampNow();
            return new[] { R(18000, new JObject { ["status"] = CAMP_OK }), R(18004, new JObject { ["status"] = CampStage() }) };
        }

        // The jump to the siege field, for those who joined: the stage, the character's entry and the guilds' scores.
        IEnumerable<Reply> EnterCampWar(Session s)
        {
            if (!campJoined.TryGetValue(s.role.id, out long joined) || SceneRow(CampWarScene) == null)
                return new[] { R(18002, new JObject(), REFUSED) };
            var at = (SceneRow(CampWarScene)["initPositions"] as JArray)?.FirstOrDefault();
            int x = (int?)at?["x"] ?? settings.startX, y = (int?)at?["y"] ?? settings.startY;
            var moved = MoveTo(s, CampWarScene, x, y);
            var ranks = GuildRanks();
            foreach (var other in sessions.Where(o => o != s && o.role != null && InCampWar(o.role)).ToList())
                Push(other, 18010, ranks);
            return new[]
            {
                moved,
                R(18013, new JObject { ["stage"] = CampStage(), ["next_time"] = (int)(CampNow() + CampNextTime()), ["can_reward"] = 0 }),
                R(18007, new JObject { ["acc_time"] = (int)(CampNow() - joined), ["join_time"] = (int)joined, ["x"] = x, ["y"] = y }),
                R(18010, ranks),
            };
        }

        bool InCampWar(Role r) => campJoined.ContainsKey(r.id) && PlaceOf(r).scene == CampWarScene;

        // Guild scores: the guilds of the players now in the siege field, by how many of their members stand there.
        JObject GuildRanks()
        {
            var guilds = sessions.Where(o => o.role != null && InCampWar(o.role))
                .Select(o => GuildOf(o.role.id)).Where(g => g != null)
                .GroupBy(g => g.id).Select(g => new { guild = g.First(), score = g.Count() })
                .OrderByDescending(g => g.score).ToList();
            return new JObject
            {
                ["guilds"] = new JArray(guilds.Select((g, i) => new JObject
                {
                    ["id"] = g.guild.id, ["rank"] = i + 1, ["damage"] = g.score, ["name"] = g.guild.name,
                })),
            };
        }

        // Taking the flag: only in the siege field while the fight is on.
        IEnumerable<Reply> RobFlag(Session s)
        {
            if (!InCampWar(s.role) || CampStage() != STAGE_START)
                return new[] { R(18001, new JObject { ["status"] = 0 }) };
            flagHolder = s.role.id;
            flagSince = CampNow();
            return new[] { R(18001, new JObject { ["status"] = 1 }) };
        }

        JObject FlagStatus()
        {
            var holder = sessions.FirstOrDefault(o => o.role != null && o.role.id == flagHolder)?.role;
            var place = holder != null ? PlaceOf(holder) : null;
            var guild = holder != null ? GuildOf(holder.id) : null;
            return new JObject
            {
                ["flag_own_gid"] = guild?.id ?? 0, ["flag_own_gname"] = guild?.name ?? "",
                ["flag_invoke_player"] = holder?.id ?? 0, ["flag_invoke_player_name"] = holder?.name ?? "",
                ["flag_invoke_player_career"] = holder?.career ?? 0, ["flag_invoke_player_sex"] = holder?.sex ?? 0,
                ["flag_invoke_player_lv"] = holder?.level ?? 0, ["flag_invoke_player_x"] = place?.x ?? 0, ["flag_invoke_player_y"] = place?.y ?? 0,
                ["flag_invoke_time"] = holder != null ? flagSince : 0, ["flag_own_time"] = holder != null ? (int)(CampNow() - flagSince) : 0,
                ["battle_remain_time"] = CampStage() == STAGE_START ? CampNextTime() : 0,
            };
        }
    }
}
