/// <summary>
/// Resource paths (Resources-relative, without extension) and scene object names used by the
/// map, avatars, effects and a few panels. Panels follow the "UI/Prefab/&lt;Feature&gt;/&lt;Name&gt;"
/// paths used elsewhere; animation folders end with "/" and are joined with a resource id.
/// </summary>
public static class ResConfig
{
    // Objects of the Map scene found by name (GameObject.Find).
    public const string MAP_PATH = "/Map Root/Map";
    /// <summary>
    /// The leading slash makes GameObject.Find start from a root object named Map Root, so renaming
    /// or reparenting that root breaks every such path.
    /// </summary>
    public const string CAMERA_MAIN = "/Map Root/Main Camera";
    /// <summary>
    /// PLAYER_LAYER and PATH_SKILL_LAYER repeat the MAP_PATH prefix as text, so moving Map means
    /// editing all three.
    /// </summary>
    public const string PLAYER_LAYER = "/Map Root/Map/PlayerLayer";
    public const string PATH_SKILL_LAYER = "/Map Root/Map/SkillLayer";
    /// <summary>
    /// With no slash, Find returns any active object named PathGrid, wherever it sits.
    /// </summary>
    public const string PATH_GRID_PATH = "PathGrid";

    // Panels.
    public const string COMMON_TIP_PANEL = "UI/Prefab/Common/TipPanel";
    public const string SELL_HALL_PANEL = "UI/Prefab/SellHall/SellHallPanel";
    /// <summary>
    /// The three SellHall constants share one folder, but two are named differently from their
    /// prefabs, SellSearchPanel and SellSoldPanel.
    /// </summary>
    public const string SELL_BUY_SEARCH_PANEL = "UI/Prefab/SellHall/SellSearchPanel";
    public const string SELL_SOLD_CONFIG_PANEL = "UI/Prefab/SellHall/SellSoldPanel";
    public const string PK_RANKING_PANEL = "UI/Prefab/Dungeons/PkRankingPanel";
    public const string FIGHT_POWER_VIEW = "UI/Prefab/MainPanel/FightPowerView";
    /// <summary>
    /// The path spells FindBackComfirmPanel as the prefab is named; changing only one side would
    /// stop it loading.
    /// </summary>
    public const string FIND_BACK_COMFIRM_PANEL = "UI/Prefab/DailyActivity/FindBackComfirmPanel";
    public const string INVEST_GOLD_DIALOG = "UI/Prefab/ExcitingAct/InvestGoldDialog";
    /// <summary>
    /// NEXT_FUNCTION is the panel and NEXT_FUNCTION_MAIN_VIEW the view, both in MainPanel.
    /// </summary>
    public const string NEXT_FUNCTION = "UI/Prefab/MainPanel/NextFunctionOpenPanel";
    public const string NEXT_FUNCTION_MAIN_VIEW = "UI/Prefab/MainPanel/NextFunctionOpenView";
    /// <summary>
    /// The world map lives under MapNavi, not the Map folder used by the map views.
    /// </summary>
    public const string WORLD_MAP = "UI/Prefab/MapNavi/WorldMapPanel";
    /// <summary>
    /// An item prefab three folders down under Guild, not a panel.
    /// </summary>
    public const string GUILD_LOG_ITEM = "UI/Prefab/Guild/Page/Log/LogItem";

    // Map views and avatar parts.
    public const string MAP_PLAYER_VIEW = "UI/Prefab/Map/PlayerView";
    public const string MAP_MONSTER_VIEW = "UI/Prefab/Map/MonsterView";
    public const string MAP_SINGLE_ESCORT_VIEW = "UI/Prefab/Map/SingleEscortView";
    public const string MAP_TILE_VIEW = "UI/Prefab/Map/MapTileView";
    /// <summary>
    /// Unlike MAP_TILE_VIEW, this tile prefab sits in the treasure map activity folder.
    /// </summary>
    public const string MAP_TILE_UI = "UI/Prefab/DailyActivity/TreasureMap/MapTileUI";
    /// <summary>
    /// Points at PlayerHitedEffect, not a view prefab.
    /// </summary>
    public const string MAP_PLAYER_VIEW_HITED = "UI/Prefab/Map/PlayerHitedEffect";
    public const string TPL_MAP_TRANS_VIEW = "UI/Prefab/Map/TransView";
    public const string TPL_MAP_FIRE_VIEW = "UI/Prefab/Map/FireView";
    public const string TPL_MAP_DIAMOND_VIEW = "UI/Prefab/Map/DiamondView";
    public const string PLAYER_BODY_PART = "UI/Prefab/Map/PlayerBodyPart";
    public const string PLAYER_OTHER_PART = "UI/Prefab/Map/PlayerOtherPart";
    public const string PLAYER_NAME = "UI/Prefab/Map/PlayerName";
    public const string GUILD_NAME = "UI/Prefab/Map/GuildName";
    public const string HP_BAR = "UI/Prefab/Map/HpBar";
    public const string PLAYER_TITLE = "UI/Prefab/Map/PlayerTitle";
    /// <summary>
    /// A separate sprite prefab from PLAYER_TITLE, in the same folder.
    /// </summary>
    public const string PLAYER_TITLE_Sprite = "UI/Prefab/Map/PlayerTitleSprite";
    /// <summary>
    /// The prefab is PKHonor; only the constant is named PKHonore.
    /// </summary>
    public const string PLAYER_PKHonore = "UI/Prefab/Map/PKHonor";
    public const string MONSTER_HONOR_VIEW = "UI/Prefab/Map/MonsterHonorView";
    public const string TEAM_VIEW = "UI/Prefab/Map/TeamView";
    public const string CARD_ICON_VIEW = "UI/Prefab/Map/CardIcon";
    public const string BADGE_ICON_VIEW = "UI/Prefab/Map/BadgeIcon";
    public const string HONOR_ITEM = "UI/Prefab/Map/HonorItem";
    public const string UEFFECT_LAYER = "UI/Prefab/Map/UEffectLayer";

    // Effects.
    public const string MAP_SKILL_EFFECT = "UI/Prefab/SkillEffect/SkillEffect";
    /// <summary>
    /// The arena variant of MAP_SKILL_EFFECT, in the same SkillEffect folder.
    /// </summary>
    public const string MAP_SKILL_EFFECT_ARENA = "UI/Prefab/SkillEffect/SkillEffectArena";
    /// <summary>
    /// Grouped with the effects but stored in the Map folder, as are the effects below it.
    /// </summary>
    public const string MAP_BODY_BUFF_EFFECT = "UI/Prefab/Map/BodyBuffEffect";
    public const string NUMBER_POP_EFFECT = "UI/Prefab/Map/NumberPopEffect";
    public const string OPEN_CHEST_MARK = "UI/Prefab/Map/OpenChestMark";
    public const string TARGET_EFFECT = "UI/Prefab/Map/TargetEffect";
    public const string FIGHT_MARK = "UI/Prefab/Map/FightMark";
    public const string STRENGTHEN_EFFECT = "UI/Prefab/Map/StrengthenEffect";
    public const string ESCORT_LETTER = "UI/Prefab/Map/EscortLetter";
    public const string BOSS_EFFECT = "UI/Prefab/Map/BossEffect";
    /// <summary>
    /// Kept in the Role folder rather than SkillEffect or Map.
    /// </summary>
    public const string HERO_MODEL_SKILL_EFFECT = "UI/Prefab/Role/HeroModelSkillEffect";

    // Animation folders (joined with a resource id, then "_animation").
    public const string HERO_ANI_PATH = "Animation/hero_new/";
    /// <summary>
    /// hero_man and hero_women sit beside hero_new under Animation.
    /// </summary>
    public const string HERO_MAN_ANI_PATH = "Animation/hero_man/";
    public const string HERO_WOMEN_ANI_PATH = "Animation/hero_women/";
    public const string FASHION_ANI_PATH = "Animation/fashion/";
    public const string WEAPON_ANI_PATH = "Animation/weapon/";
    public const string WING_ANI_PATH = "Animation/wing/";
    /// <summary>
    /// Pet animations come from the ride folder.
    /// </summary>
    public const string PET_ANI_PATH = "Animation/ride/";
    public const string MONSTER_ANI_PATH = "Animation/monster/";
    public const string NPC_ANI_PATH = "Animation/npc/";
    public const string MERCE_ANI_PATH = "Animation/merce/";
    public const string ESCORT_ANI_PATH = "Animation/escort/";
    /// <summary>Folder of the default "s_0000" outfit shown while a character's own art loads.</summary>
    public const string HERO_ANI_DEFAULT_PATH = "Animation/hero_new/s_0000/";
    /// <summary>
    /// Resolves to "Animation/hero_new/s_0000/s_0000_animation": the s_0000 folder inside
    /// HERO_ANI_PATH, then the id and "_animation".
    /// </summary>
    public const string HERO_ANI_DEFAULT = HERO_ANI_DEFAULT_PATH + "s_0000_animation";

    // Icon atlases (Resources) and the asset bundles (version config ids) that hold them.
    public const string ITEM_LOADER_NAME = "AtlasPackICON2";
    public const string ITEM_LOADER_NAME_NoBG = "AtlasPackICON2_NoBG";
    public const string FUNCTION_LOADER_NAME = "FunctionIcon";
    /// <summary>
    /// Each atlas path repeats its folder name as the asset name, as in
    /// AtlasPackItemIcon/AtlasPackItemIcon.
    /// </summary>
    public const string ITEM_ATLAS = "UI/Atlas/AtlasPackItemIcon/AtlasPackItemIcon";
    public const string ITEM_ATLAS_NOBG = "UI/Atlas/AtlasPackItemIconNoBG/AtlasPackItemIconNoBG";
    public const string FUNCTION_ATLAS = "UI/Atlas/FunctionIcon/FunctionIcon";

    // Texture folders (joined with a config texture name).
    public const string DUNGEON_CHALLENGE_BG = "UI/Texture/DungeonChallenge/";
}
