// Stand-in for the game's servers: the camp siege war (joining, the jump to the siege field and back, the flag, the
// city's holder and lord, the gate's HP, the war's stage with its changes told as they come, times and guild scores).
// Each reply is computed from the request, the characters that joined, the siege field's gate and the stand-in's clock.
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
        const int CampWarFunction = 23, CampWarScene = 1050002, CampRoundSeconds = 600, CampReadySeconds = 300;
        const byte CAMP_OK = 1, CAMP_REPEAT = 4, STAGE_READY = 1, STAGE_START = 2;

        // The gate of the siege field: a monster of the field (MonDataTbl row of that monster id) whose HP is the gate's.
        const int CampGateMonster = 1402001, TIP_CAMP_NOT_JOINED = 5801;

        readonly Dictionary<long, long> campJoined = new Dictionary<long, long>();   // role id -> unix seconds it joined
        readonly HashSet<Session> campTold = new HashSet<Session>();
        long flagHolder, flagSince;
        long campShift;        // seconds the war's clock is moved by the GM's !campwar
        int campClock;         // the running stage clock (a newer one stops the older)

        IEnumerable<Reply> CampWarJob(Session s, int code, JObject req)
        {
            // The war's stage is told once the character stands in its scene (12001), on its next request; the clock
            // then tells each change as it comes.
            if (PlaceOf(s.role).inScene && campTold.Add(s))
            {
                Push(s, 18013, CampStageBody());
                if (campClock == 0)
                    CampClock();
            }
            switch (code)
            {
                case 18000: return ApplyCampWar(s);
                case 18001: return RobFlag(s);
                case 18002: return EnterWorldBoss(s) ?? EnterCampWar(s);
                case 18003: return new[] { R(code, FlagStatus()) };
                case 18006: return new[] { R(code, new JObject { ["time"] = CampNextRound() }) };
                case 18009: return new[] { R(code, CampLords()) };
                // Leaving the siege field (the overlay's quit asks for the main city's scene).
                case 12802 when InCampWar(s.role) && (int?)req["scene_id"] == (int)settings.startSceneId:
                    return new[] { MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY) };
            }
            return null;
        }

        // The war's clock: the stand-in's clock moved by the GM's shift (war stages only; the times sent are real).
        long CampNow() => DateTimeOffset.UtcNow.ToUnixTimeSeconds() + campShift;

        byte CampStage() => CampNow() % CampRoundSeconds < CampReadySeconds ? STAGE_READY : STAGE_START;

        // Seconds to the next stage change (CampStageResp.next_time is that moment in server seconds).
        int CampNextTime()
        {
            long into = CampNow() % CampRoundSeconds;
            return (int)(into < CampReadySeconds ? CampReadySeconds - into : CampRoundSeconds - into);
        }

        // The start of the next round (its gathering), in server seconds.
        long CampNextRound() => DateTimeOffset.UtcNow.ToUnixTimeSeconds() + CampRoundSeconds - CampNow() % CampRoundSeconds;

        JObject CampStageBody() => new JObject
        {
            ["stage"] = CampStage(), ["next_time"] = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + CampNextTime()), ["can_reward"] = 0,
        };

        // The stage clock: at each change every character in the world is told the new stage (18013); a new round's
        // gathering calls those who joined (18004), the fight's start tells those in the siege field the gate's HP.
        void CampClock()
        {
            int clock = ++campClock;
            After(CampNextTime() * 1000L + 200, () =>
            {
                if (clock != campClock)
                    return;
                CampStageChanged();
                CampClock();
            });
        }

        void CampStageChanged()
        {
            var stage = CampStageBody();
            foreach (var o in sessions.Where(o => o.role != null && campTold.Contains(o)).ToList())
            {
                Push(o, 18013, stage);
                if (CampStage() == STAGE_READY && campJoined.ContainsKey(o.role.id) && !InCampWar(o.role))
                    Push(o, 18004, new JObject { ["status"] = STAGE_READY });
                if (CampStage() == STAGE_START && InCampWar(o.role))
                    Push(o, 18016, CampGateBody(o.role));
            }
        }

        // The GM's !campwar <stage>: the war's clock is moved to the start of that stage, told at once.
        IEnumerable<Reply> SetCampStage(Session s, byte stage)
        {
            long into = CampNow() % CampRoundSeconds;
            campShift += (stage == STAGE_READY ? CampRoundSeconds : CampRoundSeconds + CampReadySeconds) - into;
            campShift %= CampRoundSeconds;
            campTold.Add(s);
            CampStageChanged();
            CampClock();
            return new[] { R(61002, new JObject { ["tips_id"] = 1, ["text_list"] = new JArray("Camp war stage " + stage) }) };
        }

        // The gate: its HP in percent, from the siege field's gate monster on the character's line (0 once it is down).
        JObject CampGateBody(Role r)
        {
            var gate = WorldOf(CampWarScene, PlaceOf(r).line).mobs.FirstOrDefault(m => (int?)m.row["monid"] == CampGateMonster);
            int percent = gate == null || gate.dead ? 0 : (int)Math.Ceiling(gate.hp * 100.0 / Math.Max(1, gate.maxHp));
            return new JObject { ["percent"] = percent };
        }

        // A hit on a monster of the siege field (JobsWorld.HitMob): a hit on the gate tells everyone in the field its HP.
        IEnumerable<Reply> CampGateHit(Session s, Mob mob)
        {
            if ((int?)mob.row["monid"] != CampGateMonster || PlaceOf(s.role).scene != CampWarScene)
                return new Reply[0];
            var body = CampGateBody(s.role);
            foreach (var o in sessions.Where(o => o != s && o.role != null && InCampWar(o.role)).ToList())
                Push(o, 18016, body);
            return new[] { R(18016, body) };
        }

        // The city's holder (18012): the flag holder's guild, else the holder himself; held until the round's fight ends.
        JObject CampMaster()
        {
            var holder = RoleById(flagHolder);
            var guild = holder != null ? GuildOf(holder.id) : null;
            return new JObject
            {
                ["id"] = guild?.id ?? 0, ["name"] = guild?.name ?? holder?.name ?? "",
                ["time"] = holder != null ? (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + CampNextTime()) : 0,
            };
        }

        // The lords (18009): the flag's holder is the city's lord (place 1), shown with his guild.
        JObject CampLords()
        {
            var holder = RoleById(flagHolder);
            var lords = new JArray();
            if (holder != null)
            {
                var info = PlayerInfo(holder);
                var g = GuildOf(holder.id);
                info["guild_id"] = g?.id ?? 0;
                info["guild_name"] = g?.name ?? "";
                lords.Add(new JObject { ["pos"] = 1, ["info"] = info });
            }
            return new JObject { ["lords"] = lords };
        }

        // Joining the camp: once per character, from the function's level; those who join are told the war is on (18004).
        IEnumerable<Reply> ApplyCampWar(Session s)
        {
            if (s.role.level < FunctionLevel(CampWarFunction))
                return new[] { R(18000, new JObject { ["status"] = 0 }, REFUSED) };
            if (campJoined.ContainsKey(s.role.id))
                return new[] { R(18000, new JObject { ["status"] = CAMP_REPEAT }) };
            campJoined[s.role.id] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return new[] { R(18000, new JObject { ["status"] = CAMP_OK }), R(18004, new JObject { ["status"] = CampStage() }) };
        }

        // The jump to the siege field, for those who joined: the stage, the character's entry and the guilds' scores.
        IEnumerable<Reply> EnterCampWar(Session s)
        {
            if (!campJoined.TryGetValue(s.role.id, out long joined) || SceneRow(CampWarScene) == null)
                return new[] { R(18002, new JObject(), REFUSED), Tip(TIP_CAMP_NOT_JOINED) };
            var at = (SceneRow(CampWarScene)["initPositions"] as JArray)?.FirstOrDefault();
            int x = (int?)at?["x"] ?? settings.startX, y = (int?)at?["y"] ?? settings.startY;
            var moved = MoveTo(s, CampWarScene, x, y);
            var ranks = GuildRanks();
            foreach (var other in sessions.Where(o => o != s && o.role != null && InCampWar(o.role)).ToList())
                Push(other, 18010, ranks);
            return new[]
            {
                moved,
                R(18013, CampStageBody()),
                R(18007, new JObject { ["acc_time"] = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - joined), ["join_time"] = (int)joined, ["x"] = x, ["y"] = y }),
                R(18010, ranks),
                R(18016, CampGateBody(s.role)),
                R(18012, CampMaster()),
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

        // Taking the flag: only in the siege field while the fight is on, once the gate before it is down; the taker holds the city.
        IEnumerable<Reply> RobFlag(Session s)
        {
            if (!InCampWar(s.role) || CampStage() != STAGE_START || (int)CampGateBody(s.role)["percent"] > 0)
                return new[] { R(18001, new JObject { ["status"] = 0 }) };
            flagHolder = s.role.id;
            flagSince = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var master = CampMaster();
            foreach (var o in sessions.Where(o => o != s && o.role != null && InCampWar(o.role)).ToList())
                Push(o, 18012, master);
            return new[] { R(18001, new JObject { ["status"] = 1 }), R(18012, master) };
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
                ["flag_invoke_time"] = holder != null ? flagSince : 0, ["flag_own_time"] = holder != null ? (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - flagSince) : 0,
                ["battle_remain_time"] = CampStage() == STAGE_START ? CampNextTime() : 0,
            };
        }
    }
}
