using UnityEngine;
using NetProtocol;

public class PlayerData
{
    /// <summary>Careers by PlayerManager's names; the values are the global Career's (100, 200, 300).</summary>
    public enum Career { WARRIOR = (int)global::Career.WARRIOR, MAGICPOWER = (int)global::Career.MAGICIAN, TAOIST = (int)global::Career.TAOIST }
    //玩家类型
    public enum PlayerType
    {
        none, //无类型
        Player,//玩家
        Monster,//怪物
        Mount,//坐骑
        NPC,//NPC
        SingleEscortCar,//单人押镖车
        // Pos and Orb follow on: no caller shows their numbers.
        Pos,//skill target is a ground cell (obj_id = x * 10000 + y, EffectTargetPosSkillAction)
        Orb,//hurt target whose numbers pop like the hero's (PlayerHurtAction)
        // Casters that count toward the skill-effect cap (user_type 1 and 3, EffectTarget*SkillAction).
        Hero = Player,
        OtherPlayer = Mount,
    };

    /// <summary>playerInfo.pk_color; 3 is a red name (PlayerHeader).</summary>
    public enum PlayerPKColor { PLAYER_PK_RED = 3 }

    /// <summary>MapPlayerWalkResp.mode; the values are MapSceneManager.WalkType's.</summary>
    public enum MoveType { Stop = MapSceneManager.WalkType.MOVE_MOTHOD_STOP }

    /// <summary>MapRefreshObjResp.status of a player (the same field MonsterManager reads as MonsterAction).</summary>
    public enum PlayerState { Alive = 0, Dead = 1 }

    /// <summary>
    /// CfgSingleEscort.type as PlayerView reads it: the letter escort (DailyInfo) only marks the
    /// header; the single and daily escorts bring a cart.
    /// </summary>
    public enum EscortType { tempEscort = TaskData.SingleEscortType.DailyInfo, trueEscort = TaskData.SingleEscortType.Single, followEscort = TaskData.SingleEscortType.Daily }

    /// <summary>Outlook slots the client sets itself (OutlookPopertyList.property_id).</summary>
    public enum OutLookType { Mount = OutlookProperty.OUTLOOK_PROPERTY_MOUNT }

    public static string getPlayerTypeStr(PlayerType type)
    {
        string str = string.Empty;
        switch (type)
        {
            case PlayerType.none:
                str = "none";
                break;
            case PlayerType.Player:
                str = "Player";
                break;
            case PlayerType.Monster:
                str = "Monster";
                break;
            case PlayerType.Mount:
                str = "Mount";
                break;
            case PlayerType.NPC:
                str = "NPC";
                break;
            case PlayerType.SingleEscortCar:
                str = "SingleEscortCar";
                break;
        }
        return str;
    }

    public enum OutlookProperty
    {
        /// <summary>
        /// Values after this one count upward from 45, so any new value must go at the end to keep
        /// the existing numbers.
        /// </summary>
        OUTLOOK_PROPERTY_MOUNT = 45,
        OUTLOOK_PROPERTY_WEAPON, // 武器显示0
        OUTLOOK_PROPERTY_CLOTHES, // 时装显示1
        OUTLOOK_PROPERTY_GUILD_TITLE, // 工会称号显示2
        OUTLOOK_PROPERTY_TITLE, // 称号显示3 
        OUTLOOK_PROPERTY_WING, // 翅膀显示4 
        OUTLOOK_PROPERTY_CARD, // 情侣卡显示7 
        OUTLOOK_PROPERTY_FASHION_CLOTHES,// 时装衣服显示10 
        OUTLOOK_PROPERTY_ESCORT, // 押镖 参考带宠物带玩家
        OUTLOOK_PROPERTY_BADGE, // 徽章
        OUTLOOK_PROPERTY_STRENGTHEN_EFFECT,   //九格强化正在变身的武器图鉴
        // Other names of the slots above, as the views use them (47 is the body, RoleEquipView;
        // 52 the fashion body; 54 the title or badge).
        OUTLOOK_PROPERTY_BODY = OUTLOOK_PROPERTY_CLOTHES,
        OUTLOOK_PROPERTY_DRESS = OUTLOOK_PROPERTY_CLOTHES,
        OUTLOOK_PROPERTY_BODY_1 = OUTLOOK_PROPERTY_FASHION_CLOTHES,
        OUTLOOK_PROPERTY_FASHION = OUTLOOK_PROPERTY_FASHION_CLOTHES,
        OUTLOOK_PROPERTY_TITLE_ACHIEVEMENT = OUTLOOK_PROPERTY_BADGE,
        OUTLOOK_PROPERTY_STRENGTHEN = OUTLOOK_PROPERTY_STRENGTHEN_EFFECT,
    }

    /// <summary>
    /// Name and level are filled only when the monster_id is found in the monster table.
    /// </summary>
    public static void MapMonsterInfo(NetProtocol.PlayerAllInfo playerInfo, NetProtocol.MonInfo info)
    {
        playerInfo.id = info.id;
        playerInfo.run_speed = info.speed;
        playerInfo.hp = info.cur_hp;
        playerInfo.hp_lim = info.max_hp;

        Config.MonData monData = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(info.monster_id);

        if (null != monData)
        {
            playerInfo.nick_name = monData.name;
            playerInfo.lv = (short)monData.lv;
        }
    }

    public static void MapPlayerInfo(NetProtocol.PlayerAllInfo playerInfo, NetProtocol.PlayerInfo info)
    {
        playerInfo.id = info.id;
        playerInfo.lv = info.level;
        playerInfo.sex = (byte)info.sex;
        playerInfo.career = info.career;
        playerInfo.run_speed = info.speed;
        playerInfo.team_id = info.team_id;
        playerInfo.hp = info.hp;
        playerInfo.hp_lim = info.hp_lim;
        playerInfo.mp = info.mp;
        playerInfo.mp_lim = info.mp_lim;
        playerInfo.pk_color = info.pk_color;
        playerInfo.vip = info.vip;
        playerInfo.guild_name = info.guild_name;
        playerInfo.guild_id = info.guild_id;
        playerInfo.nick_name = info.name;
        playerInfo.outlook_property = info.outlook_property;
        playerInfo.server_no = info.server_no;
    }

    public static void MapNPCInfo(NetProtocol.PlayerAllInfo playerInfo, NetProtocol.NpcInfo info)
    {
        playerInfo.id = info.npc_id;
        playerInfo.nick_name = info.name;
        // NPCs get fixed display values: level 60 and 9999 health.
        playerInfo.lv = 60;
        playerInfo.hp = 9999;
        playerInfo.hp_lim = 9999;
    }

    public static void MapPetInfo(NetProtocol.PlayerAllInfo playerInfo, NetProtocol.PetInfo info)
    {
        playerInfo.id = info.pet_id;
        playerInfo.run_speed = info.speed;
        playerInfo.hp = info.cur_hp;
        playerInfo.hp_lim = info.max_hp;
        playerInfo.lv = info.lv;
        Config.PetData petData = ManagerTemplate<PetManager>.instance.GetPetData(info.pet_doc_id);
        // Needs the pet's entry in the pet table; the name shows on two lines, the owner first and
        // then the coloured pet name.
        playerInfo.nick_name = info.owner_name + "的\n" + ColorConst.colorString06 + petData.petName;
    }

    /// <summary>
    /// When the escort entry is missing, the owner's name line is still built, with an empty colour
    /// and car name.
    /// </summary>
    public static void MapSingleEscortInfo(NetProtocol.PlayerAllInfo playerInfo, NetProtocol.EscortInfo info, PlayerVO ownerPlayerVO)
    {
        playerInfo.id = info.id;
        playerInfo.hp = 9999;
        playerInfo.hp_lim = 9999;
        string escortName = string.Empty;
        string carColor = string.Empty;
        Config.CfgSingleEscort cfgSingleEscort = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(info.escort_id);
        if(null != cfgSingleEscort)
        {
            escortName = cfgSingleEscort.carName;
            carColor = ManagerTemplate<ItemManager>.instance.GetColorRandomProperty(cfgSingleEscort.color);
        }
        playerInfo.nick_name = ownerPlayerVO.playerInfo.nick_name + "的\n" + carColor + escortName;
    }
}
