// Stand-in for the game's servers: the world: other players in the scene and line, NPCs and their travel, monsters, skills and combat, drops and pick-up, collect points, the sky-chest round of the field, summoned pets, PK modes.
// Each reply is computed from the request and the character's state kept for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        // PlayerData.PlayerType as the client numbers it.
        const byte T_PLAYER = 1, T_MONSTER = 2, T_PET = 3;   // a pet is the client's Mount type (PetManager)
        // FightManager.UseSkillResultType.
        const byte SKILL_OK = 0, SKILL_LESS_MP = 1, SKILL_CD = 2, SKILL_PUB_CD = 3, SKILL_BAD_TARGET = 7, SKILL_UNKNOWN = 8;
        // PlayerProperty.IntPropertyUpdateType indices sent in 13018.
        const byte P_EXP = 13, P_MAX_EXP = 14, P_LV = 15, P_HP = 22, P_HP_LIM = 23, P_MP = 25, P_MP_LIM = 26;
        // A player may be hit only by one in all-PK mode: guild mode needs a guild and good-and-evil a red name, which no character here has.
        // A skill's useEffect of type 16 (the client's ConfigGroup.EFFECT_TYPE_SUMMON) summons the PetDataTbl pet its value names.
        const int SKILL_EFFECT_SUMMON = 16;
        const int PET_SKILL = 160001, PEACE = 1, PK_ALL = 10, PK_CD_SECONDS = 60, RESPAWN_MS = 5000, DROP_OWN_SECONDS = 60;
        static readonly byte[] PkModeList = { 1, 2, 3, 10 };   // PKModeManager.PKMode: peace, guild, good-and-evil, all

        /// <summary>Where a character stands and what it has in the world.</summary>
        class Place
        {
            public int scene, line = 1, x, y, dir;
            public bool inScene;
            public int hp = 100, hpMax = 100, mp = 50, mpMax = 50;
            public long exp;
            public int revives;                                          // in-place revives so far (each costs more)
            public byte pkMode = PEACE;
            public long pkChangeAt;                                      // unix seconds when the mode may change again
            public readonly Dictionary<int, long> cdUntil = new Dictionary<int, long>();   // ms
            public long pubCdUntil;
            public long nextBuffId = 1;
            public int petDoc, petX, petY, petDir;                       // the summoned pet (0: none); its id on the map is the owner's
            public Point collecting;                                     // the collect point being gathered (12901), and since when (ms)
            public long collectAt;
        }

        /// <summary>A character's skills: the level of each learned skill and the slot it sits in.</summary>
        public class WorldSkills
        {
            public readonly Dictionary<int, int> level = new Dictionary<int, int>();
            public readonly Dictionary<int, byte> slot = new Dictionary<int, byte>();
        }

        class Mob
        {
            public long id;
            public JObject row;
            public int x, y, hp, maxHp;
            public bool dead;
        }

        class Drop
        {
            public long id, goodsId, owner;
            public int x, y, count, bind, validTime, ownTime;
        }

        /// <summary>A collect point (a flag on the client): a DataSceneCollectRefreshTbl row's placement of a CollectDataTbl row.</summary>
        class Point
        {
            public long id, holder;
            public JObject refresh, collect;
            public int x, y, left;
            public bool gone;
        }

        /// <summary>A sky chest (SceneChestInfoTbl row cid) and who is opening it.</summary>
        class Chest
        {
            public long id, cid, opener, buffId;
            public int x, y;
        }

        class World
        {
            public int scene, line;
            public readonly List<Chest> chests = new List<Chest>();
            public byte chestStatus = CHEST_KILLING;                    // the sky-chest round: kills counted, then chests out until chestEnd
            public int kills, chestEnd;
            public readonly List<Mob> mobs = new List<Mob>();
            public readonly List<Drop> drops = new List<Drop>();
            public readonly List<Point> points = new List<Point>();
        }

        readonly Dictionary<long, Place> places = new Dictionary<long, Place>();
        readonly Dictionary<long, WorldSkills> skills = new Dictionary<long, WorldSkills>();
        readonly Dictionary<string, World> worlds = new Dictionary<string, World>();
        long nextMobId = 1000001, nextDropId = 1, nextPointId = 2000001, nextChestId = 3000001;
        // The field's sky-chest round (MapContendChestInfoResp.status 1: kills counted up to CHEST_KILLS; 2: a chest of each
        // SceneChestInfoTbl row lies out for CHEST_ROUND_SECONDS, and kills give CHEST_EXP_TIMES the exp); opening one takes
        // CHEST_OPEN_SECONDS under the buff of BuffcfgTbl dataType 52.
        const byte CHEST_KILLING = 1, CHEST_OUT = 2, SCENE_FIELD = 2;
        const int CHEST_EXP_TIMES = 4, CHEST_KILLS = 3, CHEST_ROUND_SECONDS = 300, CHEST_OPEN_SECONDS = 5, CHEST_REACH = 4;
        readonly List<Timer> timers = new List<Timer>();

        static long NowMs => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        static long NowSec => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        static long MaxExp(int level) => 100L * level;

        Place PlaceOf(Role r)
        {
            if (!places.TryGetValue(r.id, out var p))
                places[r.id] = p = new Place { scene = (int)settings.startSceneId, x = settings.startX, y = settings.startY };
            return p;
        }

        /// <summary>The character's skills; a new one has its career's skills (SkillcfgTbl rows of its career, level 1) in slots 1, 2, 3...</summary>
        public WorldSkills SkillsOf(Role r)
        {
            if (!skills.TryGetValue(r.id, out var ws))
            {
                skills[r.id] = ws = new WorldSkills();
                byte slot = 1;
                foreach (var id in Table("SkillcfgTbl").Where(row => (int?)row["career"] == r.career && (int?)row["level"] == 1).Select(row => (int)row["id"]).Distinct().OrderBy(id => id))
                {
                    ws.level[id] = 1;
                    ws.slot[id] = slot++;
                }
            }
            return ws;
        }

        /// <summary>The 14000 body: the character's skills with their level, slot and cooldown.</summary>
        public JObject SkillListBody(Role r)
        {
            var ws = SkillsOf(r);
            var p = PlaceOf(r);
            return new JObject
            {
                ["public_skill_cd"] = p.pubCdUntil,
                ["skills"] = new JArray(ws.level.Select(kv => new JObject
                {
                    ["pos_id"] = ws.slot.TryGetValue(kv.Key, out var slot) ? slot : (byte)0, ["skill_id"] = kv.Key,
                    ["skill_cd"] = p.cdUntil.TryGetValue(kv.Key, out var cd) ? cd : 0, ["skill_level"] = kv.Value,
                    ["status"] = 1, ["distince"] = (int?)SkillRow(kv.Key, kv.Value)?["distance"] ?? 1, ["fuwen_info"] = new JArray(),
                })),
            };
        }

        static JObject SkillRow(int id, int level) => Table("SkillcfgTbl").FirstOrDefault(row => (int?)row["id"] == id && (int?)row["level"] == level);

        static JObject SceneRow(int scene) => Table("SceneTbl").FirstOrDefault(row => (int?)row["sceneId"] == scene);

        IEnumerable<Reply> WorldJob(Session s, int code, JObject req)
        {
            var me = s.role;
            switch (code)
            {
                case 12001: return Enter(s);
                case 12002: return Move(s, (short?)req["pos_x"] ?? 0, (short?)req["pos_y"] ?? 0, (byte?)req["direction"] ?? 0, (byte?)req["mode"] ?? 0);
                case 14000: return new[] { R(code, SkillListBody(me)) };
                case 14001 when ((long?)req["user_id"] ?? 0) != 0: return PetStrike(s, (long)req["user_id"], (int?)req["skill_id"] ?? 0, (byte?)req["use_type"] ?? 0, (long?)req["argv1"] ?? 0);
                case 14001: return UseSkill(s, (int?)req["skill_id"] ?? 0, (byte?)req["use_type"] ?? 0, (long?)req["argv1"] ?? 0);
                case 12501: return NpcTransfer(s, (int?)req["transfer_id"] ?? 0, (int?)req["param"] ?? 0);
                case 12105: return PickUp(s, req["auto_ids"] as JArray ?? new JArray());
                case 12303: return PetWalk(s, (byte?)req["mode"] ?? 0, (short?)req["dir"] ?? 0, (short?)req["pos_x"] ?? 0, (short?)req["pos_y"] ?? 0);
                case 12701: return OpenChest(s, (long?)req["chest_id"] ?? 0);
                case 12702: return CancelChest(s);
                // The cross-server battle's crystals are JobsCross.cs's.
                case 12901: return CrossScene(PlaceOf(me).scene) ? null : Collect(s, (long?)req["collect_id"] ?? 0);
                case 12902: return CrossScene(PlaceOf(me).scene) ? null : CollectCancel(s, (long?)req["collect_id"] ?? 0);
                // The PK mode list (an empty request): result 1 is the full list with the character's mode, which PKModeManager
                // takes in full; 2 is the state update pushed after a change (13012).
                case 13011: return new[] { R(code, new JObject { ["result"] = 1, ["modes"] = ModesOf(PlaceOf(me)) }) };
                case 13012: return ChangePkMode(me, (byte?)req["new_mode"] ?? 0);
                case 13041: return Relive(s, (byte?)req["relive_type"] ?? 0);
                case 32019: return ChangeLine(s, (int?)req["chapter"] ?? 0, (int?)req["line"] ?? 0);
                default: return null;
            }
        }

        // ---- scenes, lines, players ----

        World WorldOf(int scene, int line)
        {
            var key = scene + "/" + line;
            if (!worlds.TryGetValue(key, out var w))
            {
                worlds[key] = w = new World { scene = scene, line = line };
                // The scene's monsters: MonDataTbl rows of the scene, `number` of each, on the row's
                // listed cells or spread over its range.
                foreach (var row in Table("MonDataTbl").Where(m => (int?)m["sceneId"] == scene))
                {
                    var cells = (row["range"]?["poslist"] as JArray ?? new JArray()).Select(c => ((int)c["x"], (int)c["y"])).ToList();
                    int lx = (int?)row["range"]?["lt"]?["x"] ?? 0, ty = (int?)row["range"]?["lt"]?["y"] ?? 0;
                    int rx = (int?)row["range"]?["rd"]?["x"] ?? lx, by = (int?)row["range"]?["rd"]?["y"] ?? ty;
                    int n = (int?)row["number"] ?? 1;
                    for (int i = 0; i < n; i++)
                    {
                        var cell = i < cells.Count ? cells[i]
                            : (Math.Min(lx, rx) + i * 2 % (Math.Abs(rx - lx) + 1), Math.Min(ty, by) + i * 2 / (Math.Abs(rx - lx) + 1) % (Math.Abs(ty - by) + 1));
                        int hp = Math.Max(1, (int?)row["hpPerBar"] ?? 100);
                        w.mobs.Add(new Mob { id = nextMobId++, row = row, x = cell.Item1, y = cell.Item2, hp = hp, maxHp = hp });
                    }
                }
                // The scene's collect points: `num` of each DataSceneCollectRefreshTbl row, on its listed cells or its range's corner.
                foreach (var row in Table("DataSceneCollectRefreshTbl").Where(c => (int?)c["sceneId"] == scene && !CrossScene(scene)))
                {
                    var collect = Table("CollectDataTbl").FirstOrDefault(c => (int?)c["id"] == (int?)row["collectId"]);
                    var cells = (row["position"]?["poslist"] as JArray ?? new JArray()).Select(c => ((int)c["x"], (int)c["y"])).ToList();
                    for (int i = 0; collect != null && i < ((int?)row["num"] ?? 1); i++)
                    {
                        var cell = i < cells.Count ? cells[i] : ((int?)row["position"]?["lt"]?["x"] ?? 0, (int?)row["position"]?["lt"]?["y"] ?? 0);
                        w.points.Add(new Point { id = nextPointId++, refresh = row, collect = collect, x = cell.Item1, y = cell.Item2, left = Math.Max(1, (int?)collect["times"] ?? 1) });
                    }
                }
            }
            return w;
        }

        /// <summary>The other sessions standing in the same scene and line.</summary>
        IEnumerable<Session> Near(Session s)
        {
            var p = PlaceOf(s.role);
            return sessions.Where(o => o != s && o.role != null && o.role.id != s.role.id && places.TryGetValue(o.role.id, out var q) && q.inScene && q.scene == p.scene && q.line == p.line).ToList();
        }

        void ToNear(Session s, int code, JObject body)
        {
            foreach (var o in Near(s))
                Push(o, code, body);
        }

        JObject PlayerEntry(Role r)
        {
            var p = PlaceOf(r);
            return new JObject
            {
                ["id"] = r.id, ["type"] = T_PLAYER, ["pos_x"] = p.x, ["pos_y"] = p.y, ["dir"] = p.dir, ["level"] = r.level, ["sex"] = r.sex,
                ["career"] = r.career, ["force"] = 0, ["speed"] = 150, ["team_id"] = SocialOf(r.id).team, ["hp"] = p.hp, ["hp_lim"] = p.hpMax, ["mp"] = p.mp,
                ["mp_lim"] = p.mpMax, ["pk_color"] = 0, ["vip"] = 0, ["guild_id"] = 0, ["server_no"] = 1, ["mine"] = 0, ["pk_honor"] = 0,
                ["guild_name"] = "", ["name"] = r.name, ["outlook_property"] = new JArray(), ["effects"] = new JArray(),
            };
        }

        static JObject PlayersSyn(IEnumerable<JObject> entering, IEnumerable<long> leaving) =>
            new JObject { ["player_enter_infos"] = new JArray(entering), ["del_player_ids"] = new JArray(leaving) };

        static JObject MobEntry(Mob m) => new JObject
        {
            ["id"] = m.id, ["monster_id"] = (int)m.row["index"], ["speed"] = 150, ["dir"] = 0, ["pos_x"] = m.x, ["pos_y"] = m.y,
            ["cur_hp"] = m.hp, ["max_hp"] = m.maxHp, ["effects"] = new JArray(),
        };

        static JObject PointEntry(Point pt) => new JObject
        {
            ["flag_id"] = pt.id, ["flag_cfg_id"] = (int)pt.collect["id"], ["pos_x"] = pt.x, ["pos_y"] = pt.y, ["owner_type"] = 0, ["owner_id"] = new JArray(),
        };

        static bool CrossScene(int scene) => (int?)SceneRow(scene)?["sceneType"] == 10;

        static JObject DropEntry(Drop d) => new JObject
        {
            ["id"] = d.id, ["goods_id"] = d.goodsId, ["x"] = d.x, ["y"] = d.y, ["valid_time"] = d.validTime, ["owner_type"] = 1,
            ["owner_id"] = new JArray(new JObject { ["time"] = d.ownTime, ["ids"] = new JArray(d.owner) }),
        };

        /// <summary>12001: the character enters its scene and line; it is told who and what is there, and the others see it come.</summary>
        IEnumerable<Reply> Enter(Session s)
        {
            var me = s.role;
            var p = PlaceOf(me);
            p.inScene = true;
            var w = WorldOf(p.scene, p.line);
            var near = Near(s);
            foreach (var o in near)
            {
                Push(o, 12101, PlayersSyn(new[] { PlayerEntry(me) }, new long[0]));
                if (p.petDoc != 0)
                    Push(o, 12502, PetsSyn(new[] { me }, new long[0]));
            }
            var npcs = (SceneRow(p.scene)?["npc"] as JArray ?? new JArray()).Select(n =>
            {
                var row = Table("NpcTbl").FirstOrDefault(t => (int?)t["npcDocId"] == (int?)n["npcDocId"]);
                return new JObject
                {
                    ["npc_id"] = (int)n["npcDocId"], ["npc_doc_id"] = (int)n["npcDocId"], ["pos_x"] = (int?)n["pos"]?["x"] ?? 0,
                    ["pos_y"] = (int?)n["pos"]?["y"] ?? 0, ["name"] = (string)row?["npcName"] ?? "", ["extra"] = new JArray(),
                };
            });
            return new[]
            {
                R(12001, new JObject { ["scene_id"] = p.scene, ["line"] = p.line, ["direction"] = p.dir, ["pos_x"] = p.x, ["pos_y"] = p.y }),
                R(12101, PlayersSyn(near.Select(o => PlayerEntry(o.role)), new long[0])),
                R(12501, new JObject { ["npc_enter_infos"] = new JArray(npcs), ["del_npc_ids"] = new JArray() }),
                R(12102, new JObject { ["mon_enter_info"] = new JArray(w.mobs.Where(m => !m.dead).Select(MobEntry)), ["del_mon_ids"] = new JArray() }),
                R(12104, new JObject { ["add_goods"] = new JArray(w.drops.Select(DropEntry)), ["del_good_ids"] = new JArray() }),
                R(12503, new JObject { ["flag_enter_infos"] = new JArray(w.points.Where(pt => !pt.gone).Select(PointEntry)), ["del_flag_ids"] = new JArray() }),
                R(12502, PetsSyn(new[] { me }.Concat(near.Select(o => o.role)).Where(r => PlaceOf(r).petDoc != 0), new long[0])),
            }.Concat(ChestScene(p.scene) ? new[] { R(12700, ChestRound(w)), R(12505, ChestsSyn(w.chests, new long[0])) } : new Reply[0]).Concat(ManorEnter(s))
                .Concat(Lined(p.scene) ? new[] { R(32020, ChapterLines()) } : new Reply[0]);
        }

        /// <summary>The character leaves its scene (scene change or going offline): the others see it go; it comes to the next on line 1.</summary>
        void Leave(Session s)
        {
            if (s.role == null || !places.TryGetValue(s.role.id, out var p) || !p.inScene)
                return;
            ToNear(s, 12101, PlayersSyn(new JObject[0], new[] { s.role.id }));
            if (p.petDoc != 0)
                ToNear(s, 12502, PetsSyn(new Role[0], new[] { s.role.id }));
            p.inScene = false;
            p.line = 1;
        }

        static byte[] Mask(int scene, out int columns, out int rows)
        {
            columns = rows = 0;
            var maskId = (int?)SceneRow(scene)?["maskId"] ?? 0;
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "MapMaskInfoTpl.json");
            if (!File.Exists(path))
                return null;
            var tpl = (JObject.Parse(File.ReadAllText(path))["tpls"] as JArray ?? new JArray()).FirstOrDefault(t => (int?)t["maskID"] == maskId);
            if (tpl == null)
                return null;
            columns = (int)tpl["column"];
            rows = (int)tpl["row"];
            return Convert.FromBase64String((string)tpl["mask"] ?? "");
        }

        static bool Walkable(int scene, int x, int y)
        {
            var mask = Mask(scene, out int columns, out int rows);
            if (mask == null)
                return true;
            return x >= 0 && y >= 0 && x < columns && y < rows && !(y * columns + x < mask.Length && mask[y * columns + x] != 0);
        }

        static bool Inside(JToken range, int x, int y)
        {
            int x1 = (int)range["lt"]["x"], y1 = (int)range["lt"]["y"], x2 = (int)range["rd"]["x"], y2 = (int)range["rd"]["y"];
            return x >= Math.Min(x1, x2) && x <= Math.Max(x1, x2) && y >= Math.Min(y1, y2) && y <= Math.Max(y1, y2);
        }

        /// <summary>12002: a step. A cell that cannot be walked is answered with the kept position (the client snaps back);
        /// otherwise the others see the move (12301; a stop goes to them as a step to its cell, since their clients pass over stops
        /// and the last step sent is where the last stretch began), and a step into a portal's range moves the character to its destination (12003).</summary>
        IEnumerable<Reply> Move(Session s, int x, int y, byte dir, byte mode)
        {
            var me = s.role;
            var p = PlaceOf(me);
            if (!Walkable(p.scene, x, y))
                return new[] { R(12002, new JObject { ["direction"] = p.dir, ["pos_x"] = p.x, ["pos_y"] = p.y, ["mode"] = mode }) };
            p.x = x; p.y = y; p.dir = dir;
            TeamPos(me);
            ToNear(s, 12301, new JObject { ["player_id"] = me.id, ["mode"] = mode == 0 ? 1 : mode, ["dir"] = dir, ["pos_x"] = x, ["pos_y"] = y });
            foreach (var id in SceneRow(p.scene)?["elem"] as JArray ?? new JArray())
            {
                var portal = Table("TransferTbl").FirstOrDefault(t => (int?)t["transferId"] == (int)id);
                var dest = portal?["destination"];
                if (dest == null || (int?)dest["sceneId"] == 0 || SceneRow((int)dest["sceneId"]) == null || !Inside(portal["currentRange"], x, y))
                    continue;
                return MoveTo(s, dest, dir);
            }
            return new Reply[0];
        }

        /// <summary>12501 (MapNpcTransferReq): an NPC's travel (NpcTransferTbl row of that NPC) to its portal's destination, from the NPC's scene only.</summary>
        IEnumerable<Reply> NpcTransfer(Session s, int transferId, int npcId)
        {
            var p = PlaceOf(s.role);
            var travel = Table("NpcTransferTbl").FirstOrDefault(t => (int?)t["transferId"] == transferId && (int?)t["npcId"] == npcId);
            var dest = Table("TransferTbl").FirstOrDefault(t => (int?)t["transferId"] == transferId)?["destination"];
            var npcHere = (SceneRow(p.scene)?["npc"] as JArray ?? new JArray()).Any(n => (int?)n["npcDocId"] == npcId);
            if (travel == null || dest == null || !npcHere || SceneRow((int?)dest["sceneId"] ?? 0) == null)
                return new Reply[0];
            return MoveTo(s, dest, p.dir);
        }

        /// <summary>Takes the character out of its scene to the middle of a destination range (12003; the client then enters it with 12001).</summary>
        IEnumerable<Reply> MoveTo(Session s, JToken dest, int dir)
        {
            var p = PlaceOf(s.role);
            Leave(s);
            p.scene = (int)dest["sceneId"];
            p.line = Lined(p.scene) ? 0 : p.line;
            p.x = ((int)dest["lt"]["x"] + (int)dest["rd"]["x"]) / 2;
            p.y = ((int)dest["lt"]["y"] + (int)dest["rd"]["y"]) / 2;
            TeamPos(s.role);
            return new[] { R(12003, new JObject { ["scene_id"] = p.scene, ["x"] = p.x, ["y"] = p.y, ["dir"] = dir }) };
        }

        // ---- skills and combat ----

        IEnumerable<Reply> UseSkill(Session s, int skillId, byte useType, long targetId)
        {
            var me = s.role;
            var p = PlaceOf(me);
            var ws = SkillsOf(me);
            long now = NowMs;
            int level = ws.level.TryGetValue(skillId, out var l) ? l : 0;
            var cfg = level == 0 ? null : SkillRow(skillId, level);
            Reply Result(byte result) => R(14001, new JObject
            {
                ["result"] = result, ["public_skill_cd"] = p.pubCdUntil, ["user_id"] = 0, ["skill_id"] = skillId,
                ["skill_cd"] = p.cdUntil.TryGetValue(skillId, out var cd) ? cd : 0,
            });
            if (cfg == null)
                return new[] { Result(SKILL_UNKNOWN) };
            if (p.cdUntil.TryGetValue(skillId, out var until) && until > now)
                return new[] { Result(SKILL_CD) };
            if (p.pubCdUntil > now)
                return new[] { Result(SKILL_PUB_CD) };
            int mpCost = (cfg["useCost"] as JArray ?? new JArray()).Where(c => (string)c["playerAttr"] == "mp").Sum(c => (int?)c["value"] ?? 0);
            if (mpCost > p.mp)
                return new[] { Result(SKILL_LESS_MP) };

            var effects = cfg["useEffect"] as JArray ?? new JArray();
            int damage = effects.Where(e => (int?)e["type"] == 1).Sum(e => int.TryParse((string)e["value"], out var v) ? v : 0);
            var buffs = effects.Where(e => (int?)e["type"] == 2).Select(e => int.TryParse((string)e["value"], out var v) ? v : 0).Where(v => v > 0).ToList();
            int target = (int?)cfg["target"] ?? 0;
            bool onSelf = target == 1 || target == 2;
            Mob mob = null;
            Session victim = null;
            if (!onSelf && damage > 0)
            {
                int reach = ((int?)cfg["distance"] ?? 1) + 2;
                if (useType == T_MONSTER)
                    mob = WorldOf(p.scene, p.line).mobs.FirstOrDefault(m => m.id == targetId && !m.dead && Math.Abs(m.x - p.x) <= reach && Math.Abs(m.y - p.y) <= reach);
                else if (useType == T_PLAYER && p.pkMode == PK_ALL && ((int?)SceneRow(p.scene)?["pkType"] ?? 0) != 0)
                    victim = Near(s).FirstOrDefault(o => o.role.id == targetId && PlaceOf(o.role).hp > 0
                        && Math.Abs(PlaceOf(o.role).x - p.x) <= reach && Math.Abs(PlaceOf(o.role).y - p.y) <= reach);
                if (mob == null && victim == null)
                    return new[] { Result(SKILL_BAD_TARGET) };
            }

            p.cdUntil[skillId] = now + ((int?)cfg["cdTime"] ?? 0);
            p.pubCdUntil = now + ((int?)cfg["pubCdTime"] ?? 0);
            var replies = new List<Reply> { Result(SKILL_OK) };
            if (mpCost > 0)
            {
                p.mp -= mpCost;
                replies.Add(R(13018, new JObject { ["obj_id"] = me.id, ["change_list"] = new JArray(new JObject { ["index"] = P_MP, ["data"] = p.mp }) }));
            }
            byte objType = mob != null ? T_MONSTER : victim != null ? T_PLAYER : T_PLAYER;
            long objId = mob?.id ?? victim?.role.id ?? me.id;
            int tx = mob?.x ?? (victim != null ? PlaceOf(victim.role).x : p.x), ty = mob?.y ?? (victim != null ? PlaceOf(victim.role).y : p.y);
            ToNear(s, 12402, new JObject
            {
                ["user"] = new JObject { ["user_type"] = T_PLAYER, ["user_id"] = me.id, ["pos_x"] = p.x, ["pos_y"] = p.y, ["skill_id"] = skillId, ["obj_type"] = objType, ["obj_id"] = objId },
                ["targets"] = new JArray(new JObject { ["pos_x"] = tx, ["pos_y"] = ty, ["target_type"] = objType, ["target_id"] = objId }),
            });
            var summon = effects.Where(e => (int?)e["type"] == SKILL_EFFECT_SUMMON).Select(e => int.TryParse((string)e["value"], out var v) ? v : 0)
                .FirstOrDefault(v => Table("PetDataTbl").Any(row => (int?)row["petDocId"] == v));
            if (summon != 0)
            {
                // The pet comes beside its owner; a pet already out is replaced.
                p.petDoc = summon;
                p.petX = p.x; p.petY = p.y; p.petDir = p.dir;
                var pet = PetsSyn(new[] { me }, new long[0]);
                ToNear(s, 12502, pet);
                replies.Add(R(12502, pet));
            }
            foreach (var buffId in buffs)
            {
                var buff = Table("BuffcfgTbl").FirstOrDefault(b => (int?)b["id"] == buffId);
                if (buff == null)
                    continue;
                // A timed buff (key 1 = valid type, 1 = time; key 2 = its end in ms), taken off when it ends.
                long buffid = p.nextBuffId++, seconds = (int?)buff["validValue"] ?? 0;
                replies.Add(R(13014, new JObject
                {
                    ["change_cause"] = 1,
                    ["buff_info"] = new JArray(new JObject
                    {
                        ["buffid"] = buffid, ["buffcid"] = buffId, ["time"] = NowSec + seconds,
                        ["key_value"] = new JArray(new JObject { ["key"] = 1, ["value"] = 1 }, new JObject { ["key"] = 2, ["value"] = NowMs + seconds * 1000 }),
                    }),
                }));
                After(seconds * 1000, () =>
                {
                    if (sessions.Contains(s) && s.role == me)
                        Push(s, 13015, new JObject { ["buffid"] = new JArray(buffid) });
                });
            }
            if (mob != null)
                replies.AddRange(HitMob(s, mob, skillId, damage));
            else if (victim != null)
                replies.AddRange(HitPlayer(s, victim, skillId, damage));
            return replies;
        }

        /// <summary>14001 with a user_id: the pet (its id the owner's) strikes a monster with PET_SKILL, from where the pet stands; the
        /// skill row's damage (useEffect type 1) and the pet's level (the lv its 12502 gives) make the hurt. No pet, another skill, a
        /// strike in the skill's cooldown or a target out of reach are refused; the reply names the pet as the striker.</summary>
        IEnumerable<Reply> PetStrike(Session s, long petId, int skillId, byte useType, long targetId)
        {
            var me = s.role;
            var p = PlaceOf(me);
            long now = NowMs;
            var cfg = skillId == PET_SKILL ? SkillRow(skillId, 1) : null;
            Reply Result(byte result) => R(14001, new JObject
            {
                ["result"] = result, ["public_skill_cd"] = p.pubCdUntil, ["user_id"] = petId, ["skill_id"] = skillId,
                ["skill_cd"] = p.cdUntil.TryGetValue(skillId, out var cd) ? cd : 0,
            });
            if (cfg == null || p.petDoc == 0 || petId != me.id)
                return new[] { Result(SKILL_UNKNOWN) };
            if (p.cdUntil.TryGetValue(skillId, out var until) && until > now)
                return new[] { Result(SKILL_CD) };
            int reach = ((int?)cfg["distance"] ?? 1) + 2;
            var mob = useType != T_MONSTER ? null : WorldOf(p.scene, p.line).mobs
                .FirstOrDefault(m => m.id == targetId && !m.dead && Math.Abs(m.x - p.petX) <= reach && Math.Abs(m.y - p.petY) <= reach);
            if (mob == null)
                return new[] { Result(SKILL_BAD_TARGET) };
            p.cdUntil[skillId] = now + ((int?)cfg["cdTime"] ?? 0);
            int damage = (cfg["useEffect"] as JArray ?? new JArray()).Where(e => (int?)e["type"] == 1).Sum(e => int.TryParse((string)e["value"], out var v) ? v : 0) + me.level;
            var used = new JObject
            {
                ["user"] = new JObject { ["user_type"] = T_PET, ["user_id"] = petId, ["pos_x"] = p.petX, ["pos_y"] = p.petY, ["skill_id"] = skillId, ["obj_type"] = T_MONSTER, ["obj_id"] = mob.id },
                ["targets"] = new JArray(new JObject { ["pos_x"] = mob.x, ["pos_y"] = mob.y, ["target_type"] = T_MONSTER, ["target_id"] = mob.id }),
            };
            ToNear(s, 12402, used);
            return new[] { Result(SKILL_OK), R(12402, used) }.Concat(HitMob(s, mob, skillId, damage, T_PET)).ToList();
        }

        JObject Hurt(Role attacker, byte type, long id, int skillId, int value, int before, int max, byte attackType = T_PLAYER) => new JObject
        {
            ["hurt_list"] = new JArray(new JObject
            {
                ["attack_type"] = attackType, ["attack_id"] = attacker.id, ["type"] = type, ["hurted_id"] = id, ["hurted_type"] = type,
                ["skill_id"] = skillId, ["hurt_value"] = value, ["befor_hp"] = before, ["max_hp"] = max, ["owner_id"] = 0, ["owner_name"] = "",
            }),
        };

        IEnumerable<Reply> HitMob(Session s, Mob mob, int skillId, int damage, byte attackType = T_PLAYER)
        {
            var me = s.role;
            var p = PlaceOf(me);
            var w = WorldOf(p.scene, p.line);
            int before = mob.hp;
            int hurt = Math.Min(damage, before);
            mob.hp -= hurt;
            var hurtBody = Hurt(me, T_MONSTER, mob.id, skillId, hurt, before, mob.maxHp, attackType);
            ToNear(s, 12403, hurtBody);
            var replies = new List<Reply> { R(12403, hurtBody) };
            replies.AddRange(GuildActHit(s, mob, hurt));
            replies.AddRange(CampGateHit(s, mob));
            replies.AddRange(WorldBossHit(s, mob, hurt));
            replies.AddRange(TeamDungeonHit(s, mob, hurt));
            if (mob.hp > 0)
                return replies;

            // Death: its state, its leaving, the drops (the killer's for a while, then anyone's), the exp.
            mob.dead = true;
            var state = new JObject { ["obj_type"] = T_MONSTER, ["obj_id"] = mob.id, ["pos_x"] = mob.x, ["pos_y"] = mob.y, ["cur_hp"] = 0, ["max_hp"] = mob.maxHp, ["status"] = 1, ["behaviour"] = 0 };
            var gone = new JObject { ["mon_enter_info"] = new JArray(), ["del_mon_ids"] = new JArray(mob.id) };
            var dropped = new List<Drop>();
            int slot = 0;
            foreach (var reward in mob.row["commonDropGoods"] as JArray ?? new JArray())
                foreach (var dest in reward["rewardInfoDest"] as JArray ?? new JArray())
                    foreach (var good in dest["lists"] as JArray ?? new JArray())
                    {
                        var d = new Drop
                        {
                            id = nextDropId++, goodsId = (long?)good["itemId"] ?? 0, count = Math.Max(1, (int?)good["num"] ?? 1), bind = (int?)good["goodBindType"] ?? 0,
                            owner = me.id, x = mob.x + slot % 2, y = mob.y + slot / 2, ownTime = (int)NowSec - 1, validTime = (int)NowSec + DROP_OWN_SECONDS,
                        };
                        slot++;
                        if (!Walkable(p.scene, d.x, d.y)) { d.x = mob.x; d.y = mob.y; }
                        dropped.Add(d);
                    }
            w.drops.AddRange(dropped);
            var drops = new JObject { ["add_goods"] = new JArray(dropped.Select(DropEntry)), ["del_good_ids"] = new JArray() };
            foreach (var o in Near(s))
            {
                Push(o, 12404, state);
                Push(o, 12102, gone);
                Push(o, 12104, drops);
            }
            replies.Add(R(12404, state));
            replies.Add(R(12102, gone));
            replies.Add(R(12104, drops));
            int exp = (mob.row["rewardValues"] as JArray ?? new JArray()).Where(v => (string)v["valueType"] == "exp").Sum(v => (int?)v["value"] ?? 0);
            if (ChestScene(p.scene) && w.chestStatus == CHEST_OUT)
                exp *= CHEST_EXP_TIMES;   // the chest round's four-fold exp, as ActivityMapChestInfoView tells
            replies.AddRange(GainExp(me, exp));
            replies.Add(MonsterKilled(me));
            if ((int?)mob.row["type"] == 3)   // a boss (MonDataTbl type 3): the boss board (104) counts it
                SocialOf(me.id).bossKills++;
            replies.AddRange(QuestKilled(s, (int?)mob.row["monid"] ?? 0));
            replies.AddRange(ChestKill(s, w));
            replies.AddRange(BossHomeKilled(s, mob));
            if (w.mobs.Contains(mob))   // a summoned manor guardian, taken out at its death, does not come back
                Respawn(p.scene, p.line, mob);
            return replies;
        }

        /// <summary>Adds exp; at the level's max the character levels up (level, max exp, HP limit and full HP pushed, the level and the HP (12004, their HP bars over him) to those near too, the attributes of the new level, the functions it opens, and the level reached).</summary>
        IEnumerable<Reply> GainExp(Role r, long exp)
        {
            if (exp <= 0)
                return new Reply[0];
            var p = PlaceOf(r);
            p.exp += exp;
            var changes = new JArray();
            bool up = false;
            while (p.exp >= MaxExp(r.level) && r.level < byte.MaxValue)
            {
                p.exp -= MaxExp(r.level);
                r.level++;
                p.hpMax += 20;
                p.mpMax += 10;
                up = true;
            }
            if (up)
            {
                p.hp = p.hpMax;
                p.mp = p.mpMax;
                changes.Add(new JObject { ["index"] = P_LV, ["data"] = r.level });
                changes.Add(new JObject { ["index"] = P_MAX_EXP, ["data"] = MaxExp(r.level) });
                changes.Add(new JObject { ["index"] = P_HP_LIM, ["data"] = p.hpMax });
                changes.Add(new JObject { ["index"] = P_HP, ["data"] = p.hp });
                changes.Add(new JObject { ["index"] = P_MP_LIM, ["data"] = p.mpMax });
                changes.Add(new JObject { ["index"] = P_MP, ["data"] = p.mp });
            }
            changes.Add(new JObject { ["index"] = P_EXP, ["data"] = p.exp });
            var replies = new List<Reply> { R(13018, new JObject { ["obj_id"] = r.id, ["change_list"] = changes }) };
            if (up)
            {
                replies.Add(PowerPush(r, Of(r)));
                ToNear(sessions.First(o => o.role == r), 13018, new JObject { ["obj_id"] = r.id, ["change_list"] = new JArray(new JObject { ["index"] = P_LV, ["data"] = r.level }) });
                ToNear(sessions.First(o => o.role == r), 12004, new JObject { ["obj_type"] = T_PLAYER, ["obj_id"] = r.id, ["obj_cur_hp"] = p.hp, ["obj_max_hp"] = p.hpMax, ["from_type"] = T_PLAYER, ["from_id"] = r.id });
                TeamHp(r);
                replies.Add(R(31001, OpenFunctions(r)));
                replies.AddRange(LevelReached(sessions.First(o => o.role == r)));
            }
            return replies;
        }

        /// <summary>A dead monster comes back at full HP after its MonDataTbl reliveTime (seconds; RESPAWN_MS when none), seen by everyone then in its scene.</summary>
        void Respawn(int scene, int line, Mob mob) => After(int.TryParse((string)mob.row["reliveTime"], out int secs) && secs > 0 ? secs * 1000L : RESPAWN_MS, () =>
        {
            mob.dead = false;
            mob.hp = mob.maxHp;
            var body = new JObject { ["mon_enter_info"] = new JArray(MobEntry(mob)), ["del_mon_ids"] = new JArray() };
            foreach (var o in sessions.Where(o => o.role != null && places.TryGetValue(o.role.id, out var q) && q.inScene && q.scene == scene && q.line == line).ToList())
                Push(o, 12102, body);
        });

        /// <summary>Runs <paramref name="act"/> under the server's lock after <paramref name="ms"/> milliseconds.</summary>
        void After(long ms, Action act)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (gate)
                {
                    timers.Remove(timer);
                    act();
                }
                timer.Dispose();
            });
            timers.Add(timer);
            timer.Change(ms, Timeout.Infinite);
        }

        IEnumerable<Reply> HitPlayer(Session s, Session victim, int skillId, int damage)
        {
            var me = s.role;
            var q = PlaceOf(victim.role);
            int before = q.hp;
            int hurt = Math.Min(damage, before);
            q.hp -= hurt;
            TeamHp(victim.role);
            var hurtBody = Hurt(me, T_PLAYER, victim.role.id, skillId, hurt, before, q.hpMax);
            ToNear(s, 12403, hurtBody);
            Push(victim, 13018, new JObject { ["obj_id"] = victim.role.id, ["change_list"] = new JArray(new JObject { ["index"] = P_HP, ["data"] = q.hp }) });
            if (q.hp == 0)
            {
                Push(victim, 13328, ReliveCost(q));
                Push(victim, 12005, new JObject { ["killer_name"] = me.name });
                Foe(victim, me);
            }
            return new[] { R(12403, hurtBody) };
        }

        // ---- lines ----

        // A chapter's outdoor map (scene 9999990 + chapter, the client's DungeonsManager.GetUIFunType; sceneType 8, which the client
        // gives lines) has OUTDOOR_LINES lines, numbered from 0 as the client shows them (line + 1); a portal brings the character to line 0.
        const int CHAPTER_SCENES = 9999990, LINED_TYPE = 8, OUTDOOR_LINES = 2;
        static bool Lined(int scene) => (int?)SceneRow(scene)?["sceneType"] == LINED_TYPE;

        JObject LineEntry(int scene, int line) => new JObject
        {
            ["line"] = line, ["line_info"] = 0,
            ["player_count"] = sessions.Count(o => o.role != null && places.TryGetValue(o.role.id, out var q) && q.inScene && q.scene == scene && q.line == line),
        };

        /// <summary>32019: the character goes over to another line of the chapter's outdoor map it stands in, at the same place (12003; the
        /// client then enters the line with 12001); from elsewhere (the chapter panel's field-map entry) to that line at the map's portal end.</summary>
        IEnumerable<Reply> ChangeLine(Session s, int chapter, int line)
        {
            var p = PlaceOf(s.role);
            var entry = Table("TransferTbl").FirstOrDefault(t => (int?)t["destination"]?["sceneId"] == CHAPTER_SCENES + chapter)?["destination"];
            if (p.scene != CHAPTER_SCENES + chapter && entry != null && Lined(CHAPTER_SCENES + chapter) && line >= 0 && line < OUTDOOR_LINES)
            {
                var moved = MoveTo(s, entry, p.dir);
                p.line = line;
                return moved;
            }
            if (p.scene != CHAPTER_SCENES + chapter || !Lined(p.scene) || line < 0 || line >= OUTDOOR_LINES || line == p.line)
                return new Reply[0];
            Leave(s);
            p.line = line;
            return new[] { R(12003, new JObject { ["scene_id"] = p.scene, ["x"] = p.x, ["y"] = p.y, ["dir"] = p.dir }) };
        }

        // ---- revive ----

        // The price of an in-place revive, told before the death (13328): a rose, else bind diamonds, else diamonds, rising with each revive.
        const long ROSE = 340101;
        static JObject ReliveCost(Place p) => new JObject { ["times"] = p.revives, ["goods"] = 1, ["bind_gold"] = 10 * (p.revives + 1), ["gold"] = 10 * (p.revives + 1) };

        /// <summary>13041: a dead character comes back at full HP, in place (relive_type 1, where the scene's relive allows it) for the
        /// price told, or (2) at the start of the town for nothing.</summary>
        IEnumerable<Reply> Relive(Session s, byte type)
        {
            var me = s.role;
            var p = PlaceOf(me);
            var h = Of(me);
            var cost = ReliveCost(p);
            var replies = new List<Reply>();
            if (p.hp > 0 || type == 1 && (int?)SceneRow(p.scene)?["relive"] != 1)
                return replies;
            if (type == 1)
            {
                var rose = Take(h, ROSE, (int)cost["goods"]);
                if (rose == null && !Pay(h, "bind_gold", (int)cost["bind_gold"]) && !Pay(h, "gold", (int)cost["gold"]))
                    return new[] { Tip(259) };
                replies.Add(rose != null ? Changed(BAG, rose) : Money(me, h));
                p.revives++;
            }
            p.hp = p.hpMax;
            p.mp = p.mpMax;
            TeamHp(me);
            var back = new JObject { ["obj_id"] = me.id, ["change_list"] = new JArray(new JObject { ["index"] = P_HP, ["data"] = p.hp }, new JObject { ["index"] = P_MP, ["data"] = p.mp }) };
            replies.Add(R(13018, back));
            if (type != 1)
                replies.Add(MoveTo(s, (int)settings.startSceneId, settings.startX, settings.startY));
            else
            {
                // Alive again where he fell (behaviour 3): the client's PlayerView.Realive, here and for those near, brings back his header and bar.
                var reborn = new JObject { ["obj_type"] = T_PLAYER, ["obj_id"] = me.id, ["pos_x"] = p.x, ["pos_y"] = p.y, ["cur_hp"] = p.hp, ["max_hp"] = p.hpMax, ["status"] = 0, ["behaviour"] = 3 };
                ToNear(s, 12404, reborn);
                replies.Add(R(12404, reborn));
            }
            return replies;
        }

        // ---- drops ----

        /// <summary>12105: the listed drops that lie in the character's scene and that it may take (its own, or anyone's after their time) go into the bag.</summary>
        IEnumerable<Reply> PickUp(Session s, JArray ids)
        {
            var me = s.role;
            var p = PlaceOf(me);
            var w = WorldOf(p.scene, p.line);
            var h = Of(me);
            var picked = new List<Drop>();
            var goods = new List<Goods>();
            foreach (var id in ids)
            {
                var d = w.drops.FirstOrDefault(x => x.id == (long)id);
                if (d == null || (d.owner != me.id && NowSec < d.validTime))
                    continue;
                var g = Add(h, BAG, d.goodsId, d.count, d.bind, 0);
                if (g == null)
                    break;   // bag full
                goods.Add(g);
                picked.Add(d);
                w.drops.Remove(d);
            }
            if (picked.Count == 0)
                return new[] { R(12105, new JObject { ["status"] = 0, ["goods_ids"] = new JArray() }, REFUSED) };
            var gone = new JObject { ["add_goods"] = new JArray(), ["del_good_ids"] = new JArray(picked.Select(d => d.id)) };
            ToNear(s, 12104, gone);
            return new[] { R(12105, new JObject { ["status"] = 1, ["goods_ids"] = new JArray(picked.Select(d => d.id)) }), Changed(BAG, goods.ToArray()), R(12104, gone) }
                .Concat(QuestGoodsChanged(s));
        }

        // ---- pets ----

        JObject PetsSyn(IEnumerable<Role> owners, IEnumerable<long> leaving) => new JObject
        {
            ["pet_enter_infos"] = new JArray(owners.Select(r =>
            {
                var q = PlaceOf(r);
                return new JObject
                {
                    ["pet_id"] = r.id, ["pet_doc_id"] = q.petDoc, ["lv"] = r.level, ["speed"] = 150, ["dir"] = q.petDir, ["pos_x"] = q.petX, ["pos_y"] = q.petY,
                    ["cur_hp"] = q.hpMax, ["max_hp"] = q.hpMax, ["owner_id"] = r.id, ["owner_name"] = r.name, ["effects"] = new JArray(),
                };
            })),
            ["del_pet_ids"] = new JArray(leaving),
        };

        /// <summary>12303: the character's pet moves (mode 2: it flies to its owner); everyone in the scene sees it, a walk onto a cell that
        /// cannot be walked or with no pet out is refused.</summary>
        IEnumerable<Reply> PetWalk(Session s, byte mode, short dir, short x, short y)
        {
            var p = PlaceOf(s.role);
            if (p.petDoc == 0 || !Walkable(p.scene, x, y))
                return new[] { R(12303, new JObject { ["pet_id"] = s.role.id, ["mode"] = 2, ["dir"] = p.petDir, ["pos_x"] = p.petX, ["pos_y"] = p.petY }, p.petDoc == 0 ? REFUSED : 0) };
            p.petX = x; p.petY = y; p.petDir = dir;
            var walk = new JObject { ["pet_id"] = s.role.id, ["mode"] = mode, ["dir"] = dir, ["pos_x"] = x, ["pos_y"] = y };
            ToNear(s, 12303, walk);
            return new[] { R(12303, walk) };
        }

        // ---- collect points ----

        /// <summary>12901: collect_id names a point to start gathering (answered with the gathering time); 0 ends the gathering
        /// once that time has run: the refresh row's goods go into the bag, and a point gathered its CollectDataTbl `times`
        /// leaves the scene until its `respawn` seconds are over. A refused start also gets 12902, which frees the client's
        /// collecting state.</summary>
        IEnumerable<Reply> Collect(Session s, long collectId)
        {
            var me = s.role;
            var p = PlaceOf(me);
            var w = WorldOf(p.scene, p.line);
            long now = NowMs;
            IEnumerable<Reply> Refused(long id) => new[]
            {
                R(12901, new JObject { ["collect_id"] = id, ["time"] = 0 }, REFUSED), R(12902, new JObject { ["collect_id"] = id, ["reason"] = 1 }),
            };
            bool Near(Point pt) => w.points.Contains(pt) && !pt.gone && Math.Abs(pt.x - p.x) <= 2 && Math.Abs(pt.y - p.y) <= 2;
            int Seconds(Point pt) => (int?)pt.collect["time"] ?? 0;
            if (collectId != 0)
            {
                var pt = w.points.FirstOrDefault(x => x.id == collectId);
                // One gatherer at a time unless the collect row allows more (isConcurrency).
                bool taken = pt != null && pt.holder != 0 && pt.holder != me.id && (int?)pt.collect["isConcurrency"] != 1
                    && places.TryGetValue(pt.holder, out var q) && q.collecting == pt;
                if (pt == null || !Near(pt) || taken)
                    return Refused(collectId);
                p.collecting = pt;
                p.collectAt = now;
                pt.holder = me.id;
                return new[] { R(12901, new JObject { ["collect_id"] = pt.id, ["time"] = Seconds(pt) }) };
            }
            var done = p.collecting;
            if (done == null || !Near(done) || now < p.collectAt + Seconds(done) * 1000L - 500)
                return Refused(done?.id ?? 0);
            p.collecting = null;
            done.holder = 0;
            var h = Of(me);
            var goods = new List<Goods>();
            foreach (var good in RewardGoods(done.refresh["goods"]))
            {
                var g = Add(h, BAG, (long?)good["itemId"] ?? 0, Math.Max(1, (int?)good["num"] ?? 1), (int?)good["goodBindType"] ?? 0, 0);
                if (g == null)
                    return Refused(done.id);   // bag full
                goods.Add(g);
            }
            var replies = new List<Reply> { Changed(BAG, goods.ToArray()) };
            if (--done.left <= 0)
            {
                done.gone = true;
                var gone = new JObject { ["flag_enter_infos"] = new JArray(), ["del_flag_ids"] = new JArray(done.id) };
                ToNear(s, 12503, gone);
                replies.Add(R(12503, gone));
                int scene = p.scene, line = p.line;
                After(Math.Max(1, (int?)done.refresh["respawn"] ?? 1) * 1000L, () =>
                {
                    done.gone = false;
                    done.left = Math.Max(1, (int?)done.collect["times"] ?? 1);
                    var back = new JObject { ["flag_enter_infos"] = new JArray(PointEntry(done)), ["del_flag_ids"] = new JArray() };
                    foreach (var o in sessions.Where(o => o.role != null && places.TryGetValue(o.role.id, out var q) && q.inScene && q.scene == scene && q.line == line).ToList())
                        Push(o, 12503, back);
                });
            }
            replies.AddRange(QuestGoodsChanged(s));
            return replies;
        }

        /// <summary>12902: the character stops gathering.</summary>
        IEnumerable<Reply> CollectCancel(Session s, long collectId)
        {
            var p = PlaceOf(s.role);
            var pt = p.collecting;
            if (pt == null || (collectId != 0 && collectId != pt.id))
                return new[] { R(12902, new JObject { ["collect_id"] = collectId, ["reason"] = 0 }, REFUSED) };
            p.collecting = null;
            pt.holder = 0;
            return new[] { R(12902, new JObject { ["collect_id"] = pt.id, ["reason"] = 0 }) };
        }

        /// <summary>The goods of a RewardInfo list (a table's reward rows): each destination's list entries.</summary>
        static IEnumerable<JToken> RewardGoods(JToken rewards) =>
            (rewards as JArray ?? new JArray()).SelectMany(r => r["rewardInfoDest"] as JArray ?? new JArray()).SelectMany(d => d["lists"] as JArray ?? new JArray());

        // ---- sky chests ----

        static bool ChestScene(int scene) => (int?)SceneRow(scene)?["sceneType"] == SCENE_FIELD && Table("SceneChestInfoTbl").Count > 0;

        static JObject ChestRound(World w) => new JObject
        {
            ["status"] = w.chestStatus, ["begin_time"] = w.chestStatus == CHEST_OUT ? w.chestEnd - CHEST_ROUND_SECONDS : 0, ["end_time"] = w.chestEnd,
            ["parm1"] = w.chestStatus == CHEST_OUT ? w.chests.Count : w.kills, ["parm2"] = CHEST_KILLS,
        };

        static JObject ChestsSyn(IEnumerable<Chest> entering, IEnumerable<long> leaving) => new JObject
        {
            ["chest_box_enter_infos"] = new JArray(entering.Select(c => new JObject { ["id"] = c.id, ["x"] = c.x, ["y"] = c.y, ["cid"] = c.cid })),
            ["del_chest_box_ids"] = new JArray(leaving),
        };

        void ToScene(World w, int code, JObject body)
        {
            foreach (var o in sessions.Where(o => o.role != null && places.TryGetValue(o.role.id, out var q) && q.inScene && q.scene == w.scene && q.line == w.line).ToList())
                Push(o, code, body);
        }

        /// <summary>A kill in a field counts toward its sky chests; the last needed kill drops a chest of each SceneChestInfoTbl row on the
        /// scene's monster ranges, which stay until the round ends and the counting starts again.</summary>
        IEnumerable<Reply> ChestKill(Session s, World w)
        {
            if (!ChestScene(w.scene) || w.chestStatus != CHEST_KILLING)
                return new Reply[0];
            if (++w.kills >= CHEST_KILLS)
            {
                var ranges = Table("MonDataTbl").Where(m => (int?)m["sceneId"] == w.scene).Select(m => m["range"]).ToList();
                int i = 0;
                foreach (var row in Table("SceneChestInfoTbl"))
                {
                    var range = ranges[i % ranges.Count];
                    w.chests.Add(new Chest
                    {
                        id = nextChestId++, cid = (int)row["id"], x = ((int)range["lt"]["x"] + (int)range["rd"]["x"]) / 2 + i / ranges.Count,
                        y = ((int)range["lt"]["y"] + (int)range["rd"]["y"]) / 2,
                    });
                    i++;
                }
                w.chestStatus = CHEST_OUT;
                w.chestEnd = (int)NowSec + CHEST_ROUND_SECONDS;
                ToScene(w, 12505, ChestsSyn(w.chests, new long[0]));
                After(CHEST_ROUND_SECONDS * 1000L, () =>
                {
                    ToScene(w, 12505, ChestsSyn(new Chest[0], w.chests.Select(c => c.id)));
                    w.chests.Clear();
                    w.chestStatus = CHEST_KILLING;
                    w.kills = 0;
                    w.chestEnd = 0;
                    ToScene(w, 12700, ChestRound(w));
                });
            }
            ToScene(w, 12700, ChestRound(w));
            return new Reply[0];
        }

        /// <summary>12701: opening a chest in reach that nobody else is opening: the opening buff (BuffcfgTbl dataType 52) and, after
        /// CHEST_OPEN_SECONDS, the chest opens for everyone in the scene (12703) and its SceneChestInfoTbl goods and coin go to the opener (12704).</summary>
        IEnumerable<Reply> OpenChest(Session s, long chestId)
        {
            var me = s.role;
            var p = PlaceOf(me);
            var w = WorldOf(p.scene, p.line);
            var chest = w.chests.FirstOrDefault(c => c.id == chestId);
            var buff = Table("BuffcfgTbl").FirstOrDefault(b => (int?)b["dataType"] == 52);
            if (chest == null || buff == null || Math.Abs(chest.x - p.x) > CHEST_REACH || Math.Abs(chest.y - p.y) > CHEST_REACH
                || (chest.opener != 0 && chest.opener != me.id) || w.chests.Any(c => c != chest && c.opener == me.id))
                return new[] { R(12701, new JObject { ["chest_id"] = chestId, ["cd"] = 0 }, REFUSED) };
            chest.opener = me.id;
            long finish = NowSec + CHEST_OPEN_SECONDS, buffId = chest.buffId = p.nextBuffId++;
            After(CHEST_OPEN_SECONDS * 1000L, () =>
            {
                if (chest.opener != me.id || chest.buffId != buffId || !w.chests.Contains(chest) || !sessions.Contains(s))
                    return;
                w.chests.Remove(chest);
                Push(s, 13015, new JObject { ["buffid"] = new JArray(buffId) });
                ToScene(w, 12703, new JObject { ["chest_id"] = chest.id, ["reason"] = 2 });
                var row = Table("SceneChestInfoTbl").First(r => (int)r["id"] == chest.cid);
                var h = Of(me);
                var goods = new List<Goods>();
                foreach (var g in row["goods"] as JArray ?? new JArray())
                    goods.Add(Add(h, BAG, (long)g["g"], (int)g["n"], (int?)g["b"] ?? 0, 0));
                h.coin += (row["currency"] as JArray ?? new JArray()).Where(c => (string)c["c"] == "coin").Sum(c => (int?)c["v"] ?? 0);
                Push(s, 12704, new JObject { ["chest_id"] = chest.id, ["gnb"] = row["goods"]?.DeepClone() ?? new JArray() });
                var bag = Changed(BAG, goods.Where(g => g != null).ToArray());
                Push(s, bag.code, bag.body);
                var money = Money(me, h);
                Push(s, money.code, money.body);
                if (ChestScene(w.scene))   // a manor's chests (JobsGuildActs) have no kill-count round
                    ToScene(w, 12700, ChestRound(w));
            });
            return new[]
            {
                R(12701, new JObject { ["chest_id"] = chest.id, ["cd"] = finish }),
                R(13014, new JObject
                {
                    ["change_cause"] = 1,
                    ["buff_info"] = new JArray(new JObject
                    {
                        ["buffid"] = buffId, ["buffcid"] = (int)buff["id"], ["time"] = finish,
                        ["key_value"] = new JArray(new JObject { ["key"] = 1, ["value"] = 1 }, new JObject { ["key"] = 2, ["value"] = finish * 1000 }),
                    }),
                }),
            };
        }

        /// <summary>12702: the opener stops (the count-down view closed early); the chest is free again and the buff goes.</summary>
        IEnumerable<Reply> CancelChest(Session s)
        {
            var p = PlaceOf(s.role);
            var chest = WorldOf(p.scene, p.line).chests.FirstOrDefault(c => c.opener == s.role.id);
            if (chest == null)
                return new[] { R(12702, new JObject { ["chest_id"] = 0, ["reason"] = 0 }, REFUSED) };
            chest.opener = 0;
            return new[] { R(12702, new JObject { ["chest_id"] = chest.id, ["reason"] = 0 }), R(13015, new JObject { ["buffid"] = new JArray(chest.buffId) }) };
        }

        // ---- PK mode ----

        static JArray ModesOf(Place p) => new JArray(PkModeList.Select(no => new JObject { ["no"] = no, ["state"] = no == p.pkMode ? 0 : 1 }));

        /// <summary>13012: a change of PK mode, refused while the last change's cooldown runs; the cooldown end goes out as 13013.</summary>
        IEnumerable<Reply> ChangePkMode(Role r, byte mode)
        {
            var p = PlaceOf(r);
            if (!PkModeList.Contains(mode) || mode == p.pkMode || p.pkChangeAt > NowSec)
                return new[] { R(13012, new JObject { ["result"] = 1, ["new_mode"] = p.pkMode }), R(13013, new JObject { ["time"] = p.pkChangeAt }) };
            p.pkMode = mode;
            p.pkChangeAt = NowSec + PK_CD_SECONDS;
            return new[]
            {
                R(13012, new JObject { ["result"] = 0, ["new_mode"] = mode }),
                R(13011, new JObject { ["result"] = 2, ["modes"] = ModesOf(p) }),
                R(13013, new JObject { ["time"] = p.pkChangeAt }),
            };
        }
    }
}
