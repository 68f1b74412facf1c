/*
 * Declares only const int and const string fields inside one internal class, giving names to
 * numeric codes and text keys; there are no methods, no instance state and nothing that runs at
 * startup. Fields come in runs that share a name prefix, and each run keeps its own numbering, so
 * one number can mean different things in different runs, and a few names inside one run share a
 * value. Since every member is const, C# copies each value into the using code at compile time,
 * and any of them can serve as a switch case label or an attribute argument. The internal modifier
 * keeps them visible only inside this assembly.
 */
namespace Config {
	/// <summary>
	/// The class is not static, so new ConfigGroup() compiles, but the object holds nothing: C#
	/// refuses to read a const through an instance, so every use goes through the type name, as in
	/// ConfigGroup.SEX_MAN. A changed value reaches every use site only on the next build, because
	/// const values are copied there rather than read at run time.
	/// </summary>
	internal class ConfigGroup {
		/// <summary>
		/// Fighting stat keys follow, in lower snake case. Matching on them is an exact,
		/// case-sensitive string comparison, so luckly_value has to be spelled exactly this way
		/// wherever it is matched. The curse key has the same text as PLAYER_CURRENCY_CURSE_VALUE,
		/// so a string from either constant is the same value and cannot show which one it came
		/// from.
		/// </summary>
		public const string PLAYER_FIGHT_CURSE_VALUE = "curse_value";
		public const string PLAYER_FIGHT_LUCKLY_VALUE = "luckly_value";
		/// <summary>
		/// Current and limit values come in pairs: hp with hp_lim, mp with mp_lim. The text hp is
		/// also the value of IFTTT_THIS_KEY_HP and IFTTT_THAT_KEY_HP, and mp of both IFTTT mp keys,
		/// so a dictionary keyed by these strings treats all three constants as one key.
		/// </summary>
		public const string PLAYER_FIGHT_HP = "hp";
		public const string PLAYER_FIGHT_HP_LIM = "hp_lim";
		public const string PLAYER_FIGHT_MP = "mp";
		public const string PLAYER_FIGHT_MP_LIM = "mp_lim";
		/// <summary>
		/// Damage keys form a lower and upper pair, min_damage and max_damage, next to the general
		/// attack and armor keys.
		/// </summary>
		public const string PLAYER_FIGHT_MIN_DAMAGE = "min_damage";
		public const string PLAYER_FIGHT_MAX_DAMAGE = "max_damage";
		public const string PLAYER_FIGHT_ATTACK = "attack";
		public const string PLAYER_FIGHT_ARMOR = "armor";
		/// <summary>
		/// Five attack and resist pairs follow in one fixed order, magic, light, ice, fire and
		/// thunder, each written as the kind followed by _attack and then by _resist; for example
		/// "ice" + "_resist" gives exactly the text of PLAYER_FIGHT_ICE_RESIST.
		/// </summary>
		public const string PLAYER_FIGHT_MAGIC_ATTACK = "magic_attack";
		public const string PLAYER_FIGHT_MAGIC_RESIST = "magic_resist";
		public const string PLAYER_FIGHT_LIGHT_ATTACK = "light_attack";
		public const string PLAYER_FIGHT_LIGHT_RESIST = "light_resist";
		public const string PLAYER_FIGHT_ICE_ATTACK = "ice_attack";
		public const string PLAYER_FIGHT_ICE_RESIST = "ice_resist";
		public const string PLAYER_FIGHT_FIRE_ATTACK = "fire_attack";
		public const string PLAYER_FIGHT_FIRE_RESIST = "fire_resist";
		public const string PLAYER_FIGHT_THUNDER_ATTACK = "thunder_attack";
		public const string PLAYER_FIGHT_THUNDER_RESIST = "thunder_resist";
		/// <summary>
		/// Scaling keys: deepen and remission, plus element_deepen and element_remission, which
		/// carry an element_ prefix but no single element name, unlike the five pairs above.
		/// </summary>
		public const string PLAYER_FIGHT_DEEPEN = "deepen";
		public const string PLAYER_FIGHT_REMISSION = "remission";
		public const string PLAYER_FIGHT_ELEMENT_DEEPEN = "element_deepen";
		public const string PLAYER_FIGHT_ELEMENT_REMISSION = "element_remission";
		/// <summary>
		/// critical and critical_resist follow the attack and resist pattern, hit and dodge form a
		/// pair without a shared stem, and anger stands alone.
		/// </summary>
		public const string PLAYER_FIGHT_CRITICAL = "critical";
		public const string PLAYER_FIGHT_CRITICAL_RESIST = "critical_resist";
		public const string PLAYER_FIGHT_HIT = "hit";
		public const string PLAYER_FIGHT_DODGE = "dodge";
		public const string PLAYER_FIGHT_ANGER = "anger";
		/// <summary>
		/// Attribute module codes run from 0 to 19 with no gaps, TOTAL taking 0 and BASE 1. They
		/// are numbered apart from the POWER_MODULE codes below even though most names repeat, so a
		/// value has to be read against the group it came from.
		/// </summary>
		public const int ATTR_MODULE_TOTAL = 0;
		public const int ATTR_MODULE_BASE = 1;
		public const int ATTR_MODULE_CARD = 2;
		public const int ATTR_MODULE_FRUIT = 3;
		public const int ATTR_MODULE_DUKE = 4;
		public const int ATTR_MODULE_ACHIEVEMENT = 5;
		public const int ATTR_MODULE_GOD_WEAPON = 6;
		public const int ATTR_MODULE_GOD_ARMOR = 7;
		/// <summary>
		/// GOD_WEAPON_RAND takes 8 and has no POWER_MODULE counterpart, so every later attribute
		/// module sits one above the power module of the same name: MOUNT is 9 here but
		/// POWER_MODULE_MOUNT is 8.
		/// </summary>
		public const int ATTR_MODULE_GOD_WEAPON_RAND = 8;
		public const int ATTR_MODULE_MOUNT = 9;
		public const int ATTR_MODULE_WING = 10;
		public const int ATTR_MODULE_GEM = 11;
		public const int ATTR_MODULE_EQUIP_BASE = 12;
		public const int ATTR_MODULE_EQUIP_MISC = 13;
		public const int ATTR_MODULE_EQUIP_SUIT = 14;
		public const int ATTR_MODULE_EQUIP_STREN_SUIT = 15;
		/// <summary>
		/// BUFF at 16 and FASHION at 17 appear only in this group; the power group gives 16 to
		/// FUWEN, so the same number names different modules in the two groups.
		/// </summary>
		public const int ATTR_MODULE_BUFF = 16;
		public const int ATTR_MODULE_FASHION = 17;
		public const int ATTR_MODULE_GUILD_SKILL = 18;
		public const int ATTR_MODULE_INNER = 19;
		/// <summary>
		/// Power module codes run 0 to 18. Codes 0 and 2 to 7 carry the same names and numbers as
		/// the attribute group, 1 is ROLE here but BASE there, and from MOUNT on each shared name
		/// is one lower than its attribute code: GUILD_SKILL is 17 here and 18 there, INNER 18 here
		/// and 19 there.
		/// </summary>
		public const int POWER_MODULE_TOTAL = 0;
		public const int POWER_MODULE_ROLE = 1;
		public const int POWER_MODULE_CARD = 2;
		public const int POWER_MODULE_FRUIT = 3;
		public const int POWER_MODULE_DUKE = 4;
		public const int POWER_MODULE_ACHIEVEMENT = 5;
		public const int POWER_MODULE_GOD_WEAPON = 6;
		public const int POWER_MODULE_GOD_ARMOR = 7;
		public const int POWER_MODULE_MOUNT = 8;
		public const int POWER_MODULE_WING = 9;
		public const int POWER_MODULE_GEM = 10;
		public const int POWER_MODULE_EQUIP_BASE = 11;
		public const int POWER_MODULE_EQUIP_MISC = 12;
		public const int POWER_MODULE_EQUIP_SUIT = 13;
		public const int POWER_MODULE_EQUIP_STREN_SUIT = 14;
		/// <summary>
		/// SKILL at 15 and FUWEN at 16 appear only in the power group; the attribute group uses 15
		/// for EQUIP_STREN_SUIT and 16 for BUFF.
		/// </summary>
		public const int POWER_MODULE_SKILL = 15;
		public const int POWER_MODULE_FUWEN = 16;
		public const int POWER_MODULE_GUILD_SKILL = 17;
		public const int POWER_MODULE_INNER = 18;
		
		/// <summary>
		/// Scene object kinds run 1 to 9 with no entry at 0, so an int left at its default of 0
		/// names no kind in this group.
		/// </summary>
		public const int SCENE_OBJ_SP = 1;
		
		public const int SCENE_OBJ_SM = 2;
		
		public const int SCENE_OBJ_PET = 3;
		
		public const int SCENE_OBJ_NPC = 4;
		
		public const int SCENE_OBJ_GOODS = 5;
		
		public const int SCENE_OBJ_EFFECT = 6;
		
		public const int SCENE_OBJ_FLAG = 7;
		
		public const int SCENE_OBJ_TILE = 8;
		
		public const int SCENE_OBJ_CHEST_BOX = 9;
		
		/// <summary>
		/// Sex codes give 0 to UNLIMITED and 1 and 2 to the specific values; CAREER_UNLIMITED uses
		/// the same 0-for-any pattern.
		/// </summary>
		public const int SEX_UNLIMITED = 0;
		
		public const int SEX_MAN = 1;
		
		public const int SEX_WOMAN = 2;
		
		/// <summary>
		/// Career codes step by hundreds, 100, 200 and 300, with 0 for no restriction.
		/// OUTPUT_TYPE_PHYSICS_ATTACK, MAGIC_ATTACK and ELEMENT_ATTACK hold the same three numbers,
		/// and dividing by 100 gives the last digit of the book subtypes in the same order:
		/// CAREER_MAGE is 200, 200 / 100 = 2, and 800 + 2 = 802 is GOODS_SUBTYPE_BOOK_MAGICIAN.
		/// </summary>
		public const int CAREER_UNLIMITED = 0;
		
		public const int CAREER_WARRIOR = 100;
		
		public const int CAREER_MAGE = 200;
		
		public const int CAREER_TAOIST = 300;
		
		/// <summary>
		/// CAREER_MONSTER at 900 lies outside the 100 to 300 span of the three player careers, so a
		/// range test over that span leaves it out.
		/// </summary>
		public const int CAREER_MONSTER = 900;
		
		/// <summary>
		/// The four SPECIAL_PLAYER_CURRENCY strings are the same text as the first four
		/// PLAYER_CURRENCY strings below: coin, gold, bind_gold and exp. Equality tests cannot tell
		/// the groups apart, and a string switch can hold only one constant of each equal pair,
		/// since C# rejects two case labels with the same value.
		/// </summary>
		public const string SPECIAL_PLAYER_CURRENCY_COIN = "coin";
		
		public const string SPECIAL_PLAYER_CURRENCY_GOLD = "gold";
		
		public const string SPECIAL_PLAYER_CURRENCY_BIND_GOLD = "bind_gold";
		
		public const string SPECIAL_PLAYER_CURRENCY_EXP = "exp";
		
		/// <summary>
		/// Thirteen player currency keys follow. VALUE_TYPE holds a number for each of these
		/// thirteen names, while CURRENCY_GOODS_ID and the currency goods subtypes cover only
		/// eleven, with no entry for pk_value or curse_value.
		/// </summary>
		public const string PLAYER_CURRENCY_COIN = "coin";
		
		public const string PLAYER_CURRENCY_GOLD = "gold";
		
		public const string PLAYER_CURRENCY_BIND_GOLD = "bind_gold";
		
		public const string PLAYER_CURRENCY_EXP = "exp";
		
		public const string PLAYER_CURRENCY_INNER_VALUE = "inner_value";
		
		public const string PLAYER_CURRENCY_DONATE = "donate";
		
		public const string PLAYER_CURRENCY_HONOR = "honor";
		
		public const string PLAYER_CURRENCY_CROSS_FIGHT_POINT = "cross_fight_point";
		
		public const string PLAYER_CURRENCY_GOD_ARMOR = "god_armor";
		
		public const string PLAYER_CURRENCY_GOD_WEAPON = "god_weapon";
		
		public const string PLAYER_CURRENCY_PK_HONOR = "pk_honor";
		
		public const string PLAYER_CURRENCY_PK_VALUE = "pk_value";
		
		public const string PLAYER_CURRENCY_CURSE_VALUE = "curse_value";
		
		/// <summary>
		/// Guild-level keys; cur_fund_value is also the text of GUILD_TYPE_CUR_FUND_VALUE and
		/// TASK_REWARD_GUILD_TYPE_CUR_FUND_VALUE, so all three compare equal.
		/// </summary>
		public const string GUILD_CURRENCY_CUR_FUND_VALUE = "cur_fund_value";
		
		public const string GUILD_CURRENCY_LIVENESS = "liveness";
		
		/// <summary>
		/// Condition types take 1, 2, 3 and 6 to 9; no name here takes 4 or 5. LEVEL 1 and POWER 2
		/// have the same numbers as PLAYER_CONDITION_LV and PLAYER_CONDITION_POWER.
		/// </summary>
		public const int CONDITION_TYPE_LEVEL = 1;
		
		public const int CONDITION_TYPE_POWER = 2;
		
		public const int CONDITION_TYPE_VIP_LEVEL = 3;
		
		public const int CONDITION_TYPE_START_TIME = 6;
		
		public const int CONDITION_TYPE_CLOSE_TIME = 7;
		
		public const int CONDITION_TYPE_MAIN_TASK = 8;
		
		public const int CONDITION_TYPE_INNER_LV = 9;
		
		/// <summary>
		/// Integer booleans use 1 for true and 0 for false, the same pair as GOOD_BIND_TYPE_BIND
		/// and UNBIND; RATE_DOUBLE_OFF and ON use 1 and 2 instead, so 0 is not off there.
		/// </summary>
		public const int BOOLEAN_TRUE = 1;
		
		public const int BOOLEAN_FALSE = 0;
		
		/// <summary>
		/// World-side scene types run 1 to 15 here, and UNDERGROUND_PALACE takes 16 further down;
		/// all of them lie below SCENE_TYPE_MIN_DUNGEON.
		/// </summary>
		public const int SCENE_TYPE_WORLD = 1;
		
		public const int SCENE_TYPE_MAIN_CITY = 2;
		
		public const int SCENE_TYPE_NEW_COMMER = 3;
		
		public const int SCENE_TYPE_CAMP_BATTLE = 4;
		
		public const int SCENE_TYPE_GUILD_MANOR = 5;
		
		public const int SCENE_TYPE_MULTI_LINE = 6;
		
		public const int SCENE_TYPE_BOSS = 7;
		
		public const int SCENE_TYPE_OUTDOOR = 8;
		
		public const int SCENE_TYPE_GUILD_DUNGEON = 9;
		
		public const int SCENE_TYPE_CROSS_FIGHT = 10;
		
		public const int SCENE_TYPE_PALACE = 11;
		
		public const int SCENE_TYPE_MINE = 12;
		
		public const int SCENE_TYPE_PK = 13;
		
		public const int SCENE_TYPE_BOSS_HOME = 14;
		
		public const int SCENE_TYPE_ARENA = 15;
		
		/// <summary>
		/// Dungeon scene types start at 1001 and are declared out of order, VIP at 1005 and SINGLE
		/// at 1006 coming after the underground palace entry; the team types take 1501 and 1502.
		/// </summary>
		public const int SCENE_TYPE_DUNGEON_BOSS = 1001;
		
		public const int SCENE_TYPE_DUNGEON_MAINLINE = 1002;
		
		public const int SCENE_TYPE_DUNGEON_CHONGLOU = 1003;
		
		public const int SCENE_TYPE_DUNGEON_GUILD = 1004;
		
		public const int SCENE_TYPE_TEAM_BOSS = 1501;
		
		public const int SCENE_TYPE_TEAM_DEFEND = 1502;
		
		/// <summary>
		/// MIN_DUNGEON and MAX_DUNGEON hold 1000 and 2000. Every other scene type above 16 in this
		/// class, from 1001 to 1999, lies strictly between them, so value &gt; 1000 &amp;&amp;
		/// value &lt; 2000 is true for all of those and false for types 1 to 16.
		/// </summary>
		public const int SCENE_TYPE_MIN_DUNGEON = 1000;
		
		public const int SCENE_TYPE_MAX_DUNGEON = 2000;
		
		/// <summary>
		/// ADVENTURE and WORLD_BOSS take 1999 and 1998, one and two below MAX_DUNGEON, so they fall
		/// inside the same span as the dungeon types.
		/// </summary>
		public const int SCENE_TYPE_ADVENTURE = 1999;
		
		public const int SCENE_TYPE_WORLD_BOSS = 1998;
		
		public const int SCENE_TYPE_UNDERGROUND_PALACE = 16;
		
		public const int SCENE_TYPE_DUNGEON_VIP = 1005;
		
		public const int SCENE_TYPE_DUNGEON_SINGLE = 1006;
		
		/// <summary>
		/// Value type numbers skip 2, 5, 8, 10, 14, 15 and 17, and they keep no fixed offset from
		/// the currency goods subtypes: COIN 1, GOLD 3 and BIND_GOLD 4 line up with 201, 203 and
		/// 204, but EXP is 6 against 205 and DONATE 9 against 213, so converting between them takes
		/// an explicit table.
		/// </summary>
		public const int VALUE_TYPE_COIN = 1;
		
		public const int VALUE_TYPE_GOLD = 3;
		
		public const int VALUE_TYPE_BIND_GOLD = 4;
		
		public const int VALUE_TYPE_EXP = 6;
		
		public const int VALUE_TYPE_INNER_VALUE = 7;
		
		public const int VALUE_TYPE_DONATE = 9;
		
		public const int VALUE_TYPE_HONOR = 11;
		
		public const int VALUE_TYPE_PK_VALUE = 12;
		
		public const int VALUE_TYPE_CURSE_VALUE = 13;
		
		public const int VALUE_TYPE_CROSS_FIGHT_POINT = 16;
		
		public const int VALUE_TYPE_GOD_ARMOR = 18;
		
		public const int VALUE_TYPE_GOD_WEAPON = 19;
		
		public const int VALUE_TYPE_PK_HONOR = 20;
		
		/// <summary>
		/// Goods types 1 to 13 are consecutive, then the numbering jumps to 29 through 34; no name
		/// here takes 14 to 28.
		/// </summary>
		public const int GOODS_TYPE_EQUIP = 1;
		
		public const int GOODS_TYPE_CURRENCY = 2;
		
		public const int GOODS_TYPE_RECOVERY = 3;
		
		public const int GOODS_TYPE_PACKAGE = 4;
		
		public const int GOODS_TYPE_EXP = 5;
		
		public const int GOODS_TYPE_PROPERTY = 6;
		
		public const int GOODS_TYPE_CONVEY = 7;
		
		public const int GOODS_TYPE_BOOK = 8;
		
		public const int GOODS_TYPE_OTHER = 9;
		
		public const int GOODS_TYPE_FASHION = 10;
		
		public const int GOODS_TYPE_STONE = 11;
		
		public const int GOODS_TYPE_GUILD = 12;
		
		public const int GOODS_TYPE_MOUNT_EQUIP = 13;
		
		public const int GOODS_TYPE_SPECIAL_CURRENCY = 29;
		
		public const int GOODS_TYPE_VIP_CARD = 30;
		
		public const int GOODS_TYPE_GEMSTONE = 31;
		
		public const int GOODS_TYPE_FRUIT = 32;
		
		public const int GOODS_TYPE_CARD = 33;
		
		public const int GOODS_TYPE_PLANT = 34;
		
		/// <summary>
		/// Every goods subtype in this class is its goods type times 100 plus a small index, so
		/// integer division by 100 gives the type back: 3104 / 100 = 31, GOODS_TYPE_GEMSTONE, and
		/// 1303 / 100 = 13, GOODS_TYPE_MOUNT_EQUIP.
		/// </summary>
		public const int GOODS_SUBTYPE_EQUIP_WEAPON = 101;
		
		public const int GOODS_SUBTYPE_EQUIP_HAT = 102;
		
		public const int GOODS_SUBTYPE_EQUIP_CLOTHES = 103;
		
		public const int GOODS_SUBTYPE_EQUIP_NECKLACE = 104;
		
		public const int GOODS_SUBTYPE_EQUIP_BRACELET = 105;
		
		public const int GOODS_SUBTYPE_EQUIP_RING = 106;
		
		public const int GOODS_SUBTYPE_EQUIP_PANTS = 107;
		
		public const int GOODS_SUBTYPE_EQUIP_WRIST = 108;
		
		public const int GOODS_SUBTYPE_EQUIP_SHOE = 109;
		
		/// <summary>
		/// BELT, FANGJU and SHOUSHI all hold 110. A comparison against any one of them is true for
		/// the other two, and a switch can list only one of the three as a case label, because C#
		/// rejects duplicate case values.
		/// </summary>
		public const int GOODS_SUBTYPE_EQUIP_BELT = 110;
		
		public const int GOODS_SUBTYPE_EQUIP_FANGJU = 110;
		
		public const int GOODS_SUBTYPE_EQUIP_SHOUSHI = 110;
		
		/// <summary>
		/// Currency subtypes take 201 and 203 to 206, then 209 and 211 to 215; no name here takes
		/// 202, 207, 208 or 210.
		/// </summary>
		public const int GOODS_SUBTYPE_CURRENCY_COIN = 201;
		
		public const int GOODS_SUBTYPE_CURRENCY_GOLD = 203;
		
		public const int GOODS_SUBTYPE_CURRENCY_BIND_GOLD = 204;
		
		public const int GOODS_SUBTYPE_CURRENCY_EXP = 205;
		
		public const int GOODS_SUBTYPE_CURRENCY_INNER_VALUE = 206;
		
		public const int GOODS_SUBTYPE_CROSS_FIGHT_POINT = 209;
		
		public const int GOODS_SUBTYPE_GOD_ARMOR = 211;
		
		public const int GOODS_SUBTYPE_GOD_WEAPON = 212;
		
		public const int GOODS_SUBTYPE_CURRENCY_DONATE = 213;
		
		public const int GOODS_SUBTYPE_CURRENCY_HONOR = 214;
		
		public const int GOODS_SUBTYPE_CURRENCY_PK_HONOR = 215;
		
		/// <summary>
		/// Recovery subtypes run 301 to 310. TIMELY_STA at 309 lacks the POTION word of its
		/// neighbours but still divides to GOODS_TYPE_RECOVERY.
		/// </summary>
		public const int GOODS_SUBTYPE_POTION_TIMELY_HP = 301;
		
		public const int GOODS_SUBTYPE_POTION_TIMELY_MP = 302;
		
		public const int GOODS_SUBTYPE_POTION_TIMELY_HP_MP = 303;
		
		public const int GOODS_SUBTYPE_POTION_CONTINUED_HP = 304;
		
		public const int GOODS_SUBTYPE_POTION_CONTINUED_MP = 305;
		
		public const int GOODS_SUBTYPE_POTION_POOL_HP = 306;
		
		public const int GOODS_SUBTYPE_POTION_POOL_MP = 307;
		
		public const int GOODS_SUBTYPE_POTION_CONTINUED_HP_MP = 308;
		
		public const int GOODS_SUBTYPE_TIMELY_STA = 309;
		
		public const int GOODS_SUBTYPE_POTION_POOL_HP_MP = 310;
		
		public const int GOODS_SUBTYPE_PACKAGE_RANDOM = 401;
		
		public const int GOODS_SUBTYPE_PACKAGE_ORDINARY = 402;
		
		public const int GOODS_SUBTYPE_PACKAGE_POTION = 403;
		
		public const int GOODS_SUBTYPE_EXP_TIMELY = 501;
		
		public const int GOODS_SUBTYPE_EXP_CONTINUED = 502;
		
		public const int GOODS_SUBTYPE_EXP_MULTIPLE = 503;
		
		public const int GOODS_SUBTYPE_EXP_STONE = 504;
		
		public const int GOODS_SUBTYPE_LV_TIMELY = 505;
		
		/// <summary>
		/// Property subtypes take 601 to 603, and OTHER_CURSE_LOW and OTHER_PKPOINT_LOW take 608
		/// and 609, so by division by 100 those two belong to GOODS_TYPE_PROPERTY 6, not
		/// GOODS_TYPE_OTHER 9, despite the OTHER in their names.
		/// </summary>
		public const int GOODS_SUBTYPE_PROPERTY_TIMELY = 601;
		
		public const int GOODS_SUBTYPE_PROPERTY_BUFFER = 602;
		
		public const int GOODS_SUBTYPE_PROPERTY_LUCKY = 603;
		
		public const int GOODS_SUBTYPE_OTHER_CURSE_LOW = 608;
		
		public const int GOODS_SUBTYPE_OTHER_PKPOINT_LOW = 609;
		
		public const int GOODS_SUBTYPE_CONVEY_RANDOM = 701;
		
		public const int GOODS_SUBTYPE_CONVEY_FIXED = 702;
		
		public const int GOODS_SUBTYPE_CONVEY_SHOE = 703;
		
		public const int GOODS_SUBTYPE_BOOK_WARRIOR = 801;
		
		public const int GOODS_SUBTYPE_BOOK_MAGICIAN = 802;
		
		public const int GOODS_SUBTYPE_BOOK_TAOIST = 803;
		
		/// <summary>
		/// Other subtypes run without gaps from 901 to 931, the longest unbroken run in the goods
		/// numbering, and all divide to GOODS_TYPE_OTHER 9.
		/// </summary>
		public const int GOODS_SUBTYPE_OTHER_STRENGTHEN = 901;
		
		public const int GOODS_SUBTYPE_OTHER_TASK = 902;
		
		public const int GOODS_SUBTYPE_OTHER_PILL_MOUNT = 903;
		
		public const int GOODS_SUBTYPE_OTHER_YUHUN = 904;
		
		public const int GOODS_SUBTYPE_OTHER_CHAT = 905;
		
		public const int GOODS_SUBTYPE_OTHER_VARIA = 906;
		
		public const int GOODS_SUBTYPE_OTHER_SKILL_EXP = 907;
		
		public const int GOODS_SUBTYPE_OTHER_STRENG_STOEN = 908;
		
		public const int GOODS_SUBTYPE_OTHER_MATERIAL = 909;
		
		public const int GOODS_SUBTYPE_OTHER_SKILL_UP = 910;
		
		public const int GOODS_SUBTYPE_OTHER_BOSS_TICKET = 911;
		
		public const int GOODS_SUBTYPE_OTHER_BLACK_STONE = 912;
		
		public const int GOODS_SUBTYPE_OTHER_RESIGN = 913;
		
		public const int GOODS_SUBTYPE_OTHER_FINDING = 914;
		
		public const int GOODS_SUBTYPE_OTHER_GUILD = 915;
		
		public const int GOODS_SUBTYPE_DRAWING = 916;
		
		public const int GOODS_SUBTYPE_GOD_WEAPON_WASH = 917;
		
		public const int GOODS_SUBTYPE_GOD_WEAPON_ACTIVE = 918;
		
		public const int GOODS_SUBTYPE_SPECIAL_RING_MATERIAL = 919;
		
		public const int GOODS_SUBTYPE_OTHER_SPIRIT = 920;
		
		public const int GOODS_SUBTYPE_MOUNT_FASHION_MATERIAL = 921;
		
		public const int GOODS_SUBTYPE_WING_FASHION_MATERIAL = 922;
		
		public const int GOODS_SUBTYPE_ESCORT_SIGN = 923;
		
		public const int GOODS_SUBTYPE_TREASURE_MAP_CHIP = 924;
		
		public const int GOODS_SUBTYPE_TREASURE_MAP = 925;
		
		public const int GOODS_SUBTYPE_STONE_CHIP = 926;
		
		public const int GOODS_SUBTYPE_XILIAN_STRENGTHEN = 927;
		
		public const int GOODS_SUBTYPE_SIMPLE_PROPS = 928;
		
		public const int GOODS_SUBTYPE_LUCKY_CARD = 929;
		
		public const int GOODS_SUBTYPE_LUCKY_STAR = 930;
		
		public const int GOODS_SUBTYPE_LOTTERY_DRAW_CARD = 931;
		
		/// <summary>
		/// Fashion subtypes 1001 and 1002 share their numbers with SCENE_TYPE_DUNGEON_BOSS and
		/// SCENE_TYPE_DUNGEON_MAINLINE; only the group a value was taken from tells them apart.
		/// </summary>
		public const int GOODS_SUBTYPE_OTHER_PLAYER_FASHION = 1001;
		
		public const int GOODS_SUBTYPE_OTHER_MOUNT_FASHION = 1002;
		
		/// <summary>
		/// Stone subtypes take 1101 to 1105 and then 1110 for STONE_EXP; no name here takes 1106 to
		/// 1109.
		/// </summary>
		public const int GOODS_SUBTYPE_STONE_VENUS = 1101;
		
		public const int GOODS_SUBTYPE_STONE_JUPITER = 1102;
		
		public const int GOODS_SUBTYPE_STONE_MERCURY = 1103;
		
		public const int GOODS_SUBTYPE_STONE_MARS = 1104;
		
		public const int GOODS_SUBTYPE_STONE_SATURE = 1105;
		
		public const int GOODS_SUBTYPE_STONE_EXP = 1110;
		
		/// <summary>
		/// GUILD_FUND 1201 is the only guild goods subtype. Mount equipment parts take 1301 to
		/// 1304, and the entry spelled MONUT takes 1305.
		/// </summary>
		public const int GOODS_SUBTYPE_GUILD_FUND = 1201;
		
		public const int GOODS_SUBTYPE_MOUNT_EQUIP_HEAD = 1301;
		
		public const int GOODS_SUBTYPE_MOUNT_EQUIP_BODY = 1302;
		
		public const int GOODS_SUBTYPE_MOUNT_EQUIP_FOOT = 1303;
		
		public const int GOODS_SUBTYPE_MOUNT_EQUIP_OTHER = 1304;
		
		public const int GOODS_SUBTYPE_MONUT_EQUIP_DEBRIS = 1305;
		
		/// <summary>
		/// SPECIAL_MONEY 2901 divides to GOODS_TYPE_SPECIAL_CURRENCY 29, and KKSUIBIAN 3001 divides
		/// to 30, which is GOODS_TYPE_VIP_CARD.
		/// </summary>
		public const int GOODS_SUBTYPE_SPECIAL_MONEY = 2901;
		
		public const int GOODS_SUBTYPE_KKSUIBIAN = 3001;
		
		/// <summary>
		/// Gemstone subtypes run 3101 to 3107 in the order red, green, blue, yellow, purple,
		/// colorful, common, and the auction subtypes keep that colour order at 5 to 10 and then
		/// 44. Subtracting 3096 maps the first six onto their auction codes, 3101 - 3096 = 5, but
		/// for common it gives 11, which is AUCTION_SUB_TYPE_STRENG_STONE, not 44.
		/// </summary>
		public const int GOODS_SUBTYPE_RED_GEMSTONE = 3101;
		
		public const int GOODS_SUBTYPE_GREEN_GEMSTONE = 3102;
		
		public const int GOODS_SUBTYPE_BLUE_GEMSTONE = 3103;
		
		public const int GOODS_SUBTYPE_YELLOW_GEMSTONE = 3104;
		
		public const int GOODS_SUBTYPE_PURPLE_GEMSTONE = 3105;
		
		public const int GOODS_SUBTYPE_COLORFUL_GEMSTONE = 3106;
		
		public const int GOODS_SUBTYPE_COMMON_GEMSTONE = 3107;
		
		/// <summary>
		/// Fruit, card debris and seed each have one subtype, 3201, 3301 and 3401, matching goods
		/// types 32, 33 and 34.
		/// </summary>
		public const int GOODS_SUBTYPE_ATTR_FRUIT = 3201;
		
		public const int GOODS_SUBTYPE_CARD_DEBRIS = 3301;
		
		public const int GOODS_SUBTYPE_SEED = 3401;
		
		public const int GOOD_BIND_TYPE_BIND = 1;
		
		public const int GOOD_BIND_TYPE_UNBIND = 0;
		
		/// <summary>
		/// Goods colours give 0 to white and then 2 to 6, so no colour here takes 1, and green at 5
		/// comes after orange at 4. BURST_COLOR is a separate scale on which white is 1.
		/// </summary>
		public const int GOODS_COLOR_WHITE = 0;
		
		public const int GOODS_COLOR_BLUE = 2;
		
		public const int GOODS_COLOR_PURPLE = 3;
		
		public const int GOODS_COLOR_ORANGE = 4;
		
		public const int GOODS_COLOR_GREEN = 5;
		
		public const int GOODS_COLOR_GOLD = 6;
		
		/// <summary>
		/// Buff cover attribute keys are lower snake case strings, compared by exact text.
		/// </summary>
		public const string BUFF_COVER_ATTR_TYPE = "type";
		
		public const string BUFF_COVER_ATTR_LEVEL = "level";
		
		public const string BUFF_COVER_ATTR_DATA_VALUE = "data_value";
		
		public const string BUFF_COVER_ATTR_VALID_TYPE = "valid_type";
		
		public const string BUFF_COVER_ATTR_VALID_COND = "valid_cond";
		
		public const string BUFF_COVER_ATTR_INTERVAL = "interval";
		
		public const string BUFF_COVER_ATTR_VALID_VALUE = "valid_value";
		
		public const string BUFF_COVER_ATTR_COMPATIBILITY = "compatibility";
		
		/// <summary>
		/// CHANGE_SCENE_DELETE holds valid_type, the same text as VALID_TYPE above, so the two
		/// constants are one string: a lookup under either finds the same entry, and a string
		/// switch can use only one of them as a case label.
		/// </summary>
		public const string BUFF_COVER_ATTR_CHANGE_SCENE_DELETE = "valid_type";
		
		public const string BUFF_COVER_ATTR_OFFLINE_DELETE = "offline_delete";
		
		public const string BUFF_COVER_ATTR_DEAL_DELETE = "deal_delete";
		
		/// <summary>
		/// Comparison operators take 1 to 8 in the order gt, ge, eq, lt, le, ne, exist, not_exist,
		/// and the IFTTT_THIS_OPERATOR strings list the same eight in the same order. Other
		/// comparison groups number differently: 4 is less-than here and in REWARD_CONDS_TYPE, but
		/// greater-or-equal in CONDITION_RANGE and REWARD_CONDITION_RANGE.
		/// </summary>
		public const int CONTRAST_OPERATOR_GT = 1;
		
		public const int CONTRAST_OPERATOR_GE = 2;
		
		public const int CONTRAST_OPERATOR_EQ = 3;
		
		public const int CONTRAST_OPERATOR_LT = 4;
		
		public const int CONTRAST_OPERATOR_LE = 5;
		
		public const int CONTRAST_OPERATOR_NE = 6;
		
		public const int CONTRAST_OPERATOR_EXIST = 7;
		
		public const int CONTRAST_OPERATOR_NOT_EXIST = 8;
		
		/// <summary>
		/// Effect types 0 to 29 are consecutive, ATTRIBUTE taking 0. FREEZE at 7 and FROZEN at 56
		/// are separate codes, as are REGAIN_HP at 1 and REGAIN_HP_PERCENT at 29.
		/// </summary>
		public const int EFFECT_TYPE_ATTRIBUTE = 0;
		
		public const int EFFECT_TYPE_REGAIN_HP = 1;
		
		public const int EFFECT_TYPE_REGAIN_MP = 2;
		
		public const int EFFECT_TYPE_DIRECT_DAMAGE = 3;
		
		public const int EFFECT_TYPE_HIDING = 4;
		
		public const int EFFECT_TYPE_ABSORB_DAMAGE = 5;
		
		public const int EFFECT_TYPE_REMISSION_DAMAGE = 6;
		
		public const int EFFECT_TYPE_FREEZE = 7;
		
		public const int EFFECT_TYPE_DIZZY = 8;
		
		public const int EFFECT_TYPE_EXP = 9;
		
		public const int EFFECT_TYPE_ADD_EXP = 10;
		
		public const int EFFECT_TYPE_REGAIN_HPMP = 11;
		
		public const int EFFECT_TYPE_HPMP_POOL = 12;
		
		public const int EFFECT_TYPE_ATTACK = 13;
		
		public const int EFFECT_TYPE_MOVE = 14;
		
		public const int EFFECT_TYPE_TILE = 15;
		
		public const int EFFECT_TYPE_SUMMON = 16;
		
		public const int EFFECT_TYPE_DIRECT_TREAT = 17;
		
		public const int EFFECT_TYPE_COLLIDE = 18;
		
		public const int EFFECT_TYPE_EXCLUDE = 19;
		
		public const int EFFECT_TYPE_BENUMB = 20;
		
		public const int EFFECT_TYPE_IMMOBILIZED = 21;
		
		public const int EFFECT_TYPE_DEEPEN_DAMAGE = 22;
		
		public const int EFFECT_TYPE_MITIGATION_DAMAGE = 23;
		
		public const int EFFECT_TYPE_RESURRECTION = 24;
		
		public const int EFFECT_TYPE_CURSE = 25;
		
		public const int EFFECT_TYPE_INVINCIBLE = 26;
		
		public const int EFFECT_TYPE_SUMMON_MON = 27;
		
		public const int EFFECT_TYPE_ADD_COIN = 28;
		
		public const int EFFECT_TYPE_REGAIN_HP_PERCENT = 29;
		
		/// <summary>
		/// After 29 the numbering jumps to REMOVE_BUFF at 40 and then runs 50 to 67 without gaps;
		/// no effect here takes 30 to 39 or 41 to 49.
		/// </summary>
		public const int EFFECT_TYPE_REMOVE_BUFF = 40;
		
		public const int EFFECT_TYPE_BUFF = 50;
		
		public const int EFFECT_TYPE_VIP_PRIVILEGES = 51;
		
		public const int EFFECT_TYPE_CONTEND_BOX = 52;
		
		public const int EFFECT_TYPE_ATTACKFORCE_BUFF = 53;
		
		public const int EFFECT_TYPE_DEFENDFORCE_BUFF = 54;
		
		public const int EFFECT_TYPE_COLLECT = 55;
		
		public const int EFFECT_TYPE_FROZEN = 56;
		
		public const int EFFECT_TYPE_TAUNT = 57;
		
		public const int EFFECT_TYPE_REMOVE_ALL_SUB_BUFF = 58;
		
		public const int EFFECT_TYPE_REMOVE_ALL_ADD_BUFF = 59;
		
		public const int EFFECT_TYPE_HURT_TRANSFER = 60;
		
		public const int EFFECT_TYPE_REVERSE_HURT = 61;
		
		public const int EFFECT_TYPE_BUFF_OUTBREAK = 62;
		
		public const int EFFECT_TYPE_TRIGGER_ATTACK = 63;
		
		public const int EFFECT_TYPE_FIGHT_ATTRIBUTE = 64;
		
		public const int EFFECT_TYPE_FORCE_MOVE = 65;
		
		public const int EFFECT_TYPE_REGAIN_FROM_DAMAGE = 66;
		
		public const int EFFECT_TYPE_DELAY_PET_BUFF = 67;
		
		/// <summary>
		/// Sign award kinds, title kinds and title acquire kinds each use only 1 and 2.
		/// </summary>
		public const int SIGN_AWARD_TYPE_DAILY = 1;
		
		public const int SIGN_AWARD_TYPE_ACCUMULATE = 2;
		
		public const int TITLE_TYPE_TITLE = 1;
		
		public const int TITLE_TYPE_BADGE = 2;
		
		public const int TITLE_ACQUIRE_TYPE_AUTO = 1;
		
		public const int TITLE_ACQUIRE_TYPE_MANUAL = 2;
		
		/// <summary>
		/// Each title acquire condition has an ACHIEVEMENT_TRIGGER constant of the same name and
		/// number further down: KILL_BOSS is 5 in both, GOD_WEAPON 204 in both. Counted conditions
		/// sit at 0 to 12, with 0 named IMPOSSIBLE, and the rest fall in hundreds: 201 to 204, 301
		/// to 308, 401 and 402, and 501 to 503.
		/// </summary>
		public const int TITLE_ACQUIRE_CONDITION_IMPOSSIBLE = 0;
		
		public const int TITLE_ACQUIRE_CONDITION_ARENA_WIN = 1;
		
		public const int TITLE_ACQUIRE_CONDITION_ARENA_CONS_WIN = 2;
		
		public const int TITLE_ACQUIRE_CONDITION_GUILD_DONATE = 3;
		
		public const int TITLE_ACQUIRE_CONDITION_JOIN_CAMP = 4;
		
		public const int TITLE_ACQUIRE_CONDITION_KILL_BOSS = 5;
		
		public const int TITLE_ACQUIRE_CONDITION_ENJOY_PARTY = 6;
		
		public const int TITLE_ACQUIRE_CONDITION_FRIEND_NUM = 7;
		
		public const int TITLE_ACQUIRE_CONDITION_ENEMY_NUM = 8;
		
		public const int TITLE_ACQUIRE_CONDITION_USE_SPEAKER = 9;
		
		public const int TITLE_ACQUIRE_CONDITION_KILL_NUM = 10;
		
		public const int TITLE_ACQUIRE_CONDITION_PURPLE_RAND_ATTR_COUNT = 11;
		
		public const int TITLE_ACQUIRE_CONDITION_ORANGE_RAND_ATTR_COUNT = 12;
		
		public const int TITLE_ACQUIRE_CONDITION_LEVEL = 201;
		
		public const int TITLE_ACQUIRE_CONDITION_DUKE_LV = 202;
		
		public const int TITLE_ACQUIRE_CONDITION_GOD_ARMOR = 203;
		
		public const int TITLE_ACQUIRE_CONDITION_GOD_WEAPON = 204;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_GRADE_PURPLE = 301;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_GRADE_ORANGE = 302;
		
		/// <summary>
		/// GLAD takes 308 though it is declared between 302 and 303, so declaration order is not
		/// numeric order; 301 to 308 are each used once.
		/// </summary>
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_GRADE_GLAD = 308;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_GRADE_FANGJU = 303;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_GRADE_SHOUSHI = 304;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_WASH = 305;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_SPIRIT = 306;
		
		public const int TITLE_ACQUIRE_CONDITION_EQUIP_INLAY = 307;
		
		public const int TITLE_ACQUIRE_CONDITION_FASHION_WING = 401;
		
		public const int TITLE_ACQUIRE_CONDITION_FASHION_MOUNT = 402;
		
		public const int TITLE_ACQUIRE_CONDITION_PEAKEDNESS_POWER = 501;
		
		public const int TITLE_ACQUIRE_CONDITION_PEAKEDNESS_VIP = 502;
		
		public const int TITLE_ACQUIRE_CONDITION_PEAKEDNESS_RECHARGE = 503;
		
		/// <summary>
		/// Achievement types run 1 to 6. The subtype groups reuse some of these words at other
		/// numbers, ADVENTURE being 1 here but 10 as a subtype and FORGE 6 here but 14, so a type
		/// value cannot be used as a subtype value.
		/// </summary>
		public const int ACHIEVEMENT_TYPE_ADVENTURE = 1;
		
		public const int ACHIEVEMENT_TYPE_SOCIAL = 2;
		
		public const int ACHIEVEMENT_TYPE_ATHLETICS = 3;
		
		public const int ACHIEVEMENT_TYPE_PEAK = 4;
		
		public const int ACHIEVEMENT_TYPE_GROW = 5;
		
		public const int ACHIEVEMENT_TYPE_FORGE = 6;
		
		/// <summary>
		/// Title subtypes run 0 to 16 with LIESHA and ZHENYING both at 3, so the group has 18 names
		/// but 17 values, and a test for either of those two is also true for the other.
		/// </summary>
		public const int TITLE_SUB_TYPE_NONE = 0;
		
		public const int TITLE_SUB_TYPE_DUOREN = 1;
		
		public const int TITLE_SUB_TYPE_DANREN = 2;
		
		public const int TITLE_SUB_TYPE_LIESHA = 3;
		
		public const int TITLE_SUB_TYPE_ZHENYING = 3;
		
		public const int TITLE_SUB_TYPE_GONGHUI = 4;
		
		public const int TITLE_SUB_TYPE_SHEJIAO = 5;
		
		public const int TITLE_SUB_TYPE_WANGZHE = 6;
		
		public const int TITLE_SUB_TYPE_RONGYAO = 7;
		
		public const int TITLE_SUB_TYPE_JICHU = 8;
		
		public const int TITLE_SUB_TYPE_JIAQIANG = 9;
		
		public const int TITLE_SUB_TYPE_ADVENTURE = 10;
		
		public const int TITLE_SUB_TYPE_ATHLETICS = 11;
		
		public const int TITLE_SUB_TYPE_PEAK = 12;
		
		public const int TITLE_SUB_TYPE_GROW = 13;
		
		public const int TITLE_SUB_TYPE_FORGE = 14;
		
		public const int TITLE_SUB_TYPE_KINGDOM = 15;
		
		public const int TITLE_SUB_TYPE_RANK = 16;
		
		/// <summary>
		/// Achievement subtypes repeat the title subtype list name for name and number for number,
		/// including the shared 3.
		/// </summary>
		public const int ACHIEVEMENT_SUB_TYPE_NONE = 0;
		
		public const int ACHIEVEMENT_SUB_TYPE_DUOREN = 1;
		
		public const int ACHIEVEMENT_SUB_TYPE_DANREN = 2;
		
		public const int ACHIEVEMENT_SUB_TYPE_LIESHA = 3;
		
		public const int ACHIEVEMENT_SUB_TYPE_ZHENYING = 3;
		
		public const int ACHIEVEMENT_SUB_TYPE_GONGHUI = 4;
		
		public const int ACHIEVEMENT_SUB_TYPE_SHEJIAO = 5;
		
		public const int ACHIEVEMENT_SUB_TYPE_WANGZHE = 6;
		
		public const int ACHIEVEMENT_SUB_TYPE_RONGYAO = 7;
		
		public const int ACHIEVEMENT_SUB_TYPE_JICHU = 8;
		
		public const int ACHIEVEMENT_SUB_TYPE_JIAQIANG = 9;
		
		public const int ACHIEVEMENT_SUB_TYPE_ADVENTURE = 10;
		
		public const int ACHIEVEMENT_SUB_TYPE_ATHLETICS = 11;
		
		public const int ACHIEVEMENT_SUB_TYPE_PEAK = 12;
		
		public const int ACHIEVEMENT_SUB_TYPE_GROW = 13;
		
		public const int ACHIEVEMENT_SUB_TYPE_FORGE = 14;
		
		public const int ACHIEVEMENT_SUB_TYPE_KINGDOM = 15;
		
		public const int ACHIEVEMENT_SUB_TYPE_RANK = 16;
		
		/// <summary>
		/// Achievement triggers contain every title acquire condition at the same number and add
		/// PLAYER_CARD 205, INSTANCE 601, four codes at 701 to 704 and four at 801 to 804. The
		/// 600s, 700s and 800s are declared before the 200s, so here too declaration order differs
		/// from numeric order.
		/// </summary>
		public const int ACHIEVEMENT_TRIGGER_IMPOSSIBLE = 0;
		
		public const int ACHIEVEMENT_TRIGGER_ARENA_WIN = 1;
		
		public const int ACHIEVEMENT_TRIGGER_ARENA_CONS_WIN = 2;
		
		public const int ACHIEVEMENT_TRIGGER_GUILD_DONATE = 3;
		
		public const int ACHIEVEMENT_TRIGGER_JOIN_CAMP = 4;
		
		public const int ACHIEVEMENT_TRIGGER_KILL_BOSS = 5;
		
		public const int ACHIEVEMENT_TRIGGER_ENJOY_PARTY = 6;
		
		public const int ACHIEVEMENT_TRIGGER_FRIEND_NUM = 7;
		
		public const int ACHIEVEMENT_TRIGGER_ENEMY_NUM = 8;
		
		public const int ACHIEVEMENT_TRIGGER_USE_SPEAKER = 9;
		
		public const int ACHIEVEMENT_TRIGGER_KILL_NUM = 10;
		
		public const int ACHIEVEMENT_TRIGGER_PURPLE_RAND_ATTR_COUNT = 11;
		
		public const int ACHIEVEMENT_TRIGGER_ORANGE_RAND_ATTR_COUNT = 12;
		
		public const int ACHIEVEMENT_TRIGGER_INSTANCE = 601;
		
		public const int ACHIEVEMENT_TRIGGER_TERRITORY_JOIN = 701;
		
		public const int ACHIEVEMENT_TRIGGER_TERRITORY_WIN = 702;
		
		public const int ACHIEVEMENT_TRIGGER_SIEGE_JOIN = 703;
		
		public const int ACHIEVEMENT_TRIGGER_SIEGE_WIN = 704;
		
		public const int ACHIEVEMENT_TRIGGER_PK_KING_JOIN = 801;
		
		public const int ACHIEVEMENT_TRIGGER_PK_KING_KILL = 802;
		
		public const int ACHIEVEMENT_TRIGGER_CROSS_JOIN = 803;
		
		public const int ACHIEVEMENT_TRIGGER_CROSS_KILL = 804;
		
		public const int ACHIEVEMENT_TRIGGER_LEVEL = 201;
		
		public const int ACHIEVEMENT_TRIGGER_DUKE_LV = 202;
		
		public const int ACHIEVEMENT_TRIGGER_GOD_ARMOR = 203;
		
		public const int ACHIEVEMENT_TRIGGER_GOD_WEAPON = 204;
		
		public const int ACHIEVEMENT_TRIGGER_PLAYER_CARD = 205;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_GRADE_PURPLE = 301;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_GRADE_ORANGE = 302;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_GRADE_FANGJU = 303;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_GRADE_SHOUSHI = 304;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_GRADE_GLAD = 308;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_WASH = 305;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_SPIRIT = 306;
		
		public const int ACHIEVEMENT_TRIGGER_EQUIP_INLAY = 307;
		
		public const int ACHIEVEMENT_TRIGGER_FASHION_WING = 401;
		
		public const int ACHIEVEMENT_TRIGGER_FASHION_MOUNT = 402;
		
		public const int ACHIEVEMENT_TRIGGER_PEAKEDNESS_POWER = 501;
		
		public const int ACHIEVEMENT_TRIGGER_PEAKEDNESS_VIP = 502;
		
		public const int ACHIEVEMENT_TRIGGER_PEAKEDNESS_RECHARGE = 503;
		
		/// <summary>
		/// Skill use errors take 1 to 3 and then 7 to 19; no error here takes 0 or 4 to 6.
		/// </summary>
		public const int SKILL_USE_ERROR_SKILL_NOT_CONDS = 1;
		
		public const int SKILL_USE_ERROR_SKILL_PUB_CD = 2;
		
		public const int SKILL_USE_ERROR_SKILL_CD = 3;
		
		public const int SKILL_USE_ERROR_TARGET_IS_DEAL = 7;
		
		public const int SKILL_USE_ERROR_TARGET_IS_FAR = 8;
		
		public const int SKILL_USE_ERROR_DIZZY = 9;
		
		public const int SKILL_USE_ERROR_SKILL_NOT_EXIST = 10;
		
		public const int SKILL_USE_ERROR_TARGET_NOT_EXIST = 11;
		
		public const int SKILL_USE_ERROR_GUILD_WAR_PREPARE = 12;
		
		public const int SKILL_USE_ERROR_SKILL_NOT_ACTIVE = 13;
		
		public const int SKILL_USE_ERROR_BENUMB = 14;
		
		public const int SKILL_USE_ERROR_IMMOBILIZED = 15;
		
		public const int SKILL_USE_ERROR_USER_IS_DEAL = 16;
		
		public const int SKILL_USE_ERROR_FROZEN = 17;
		
		public const int SKILL_USE_ERROR_PK_MAP_PREPARE = 18;
		
		public const int SKILL_USE_ERROR_HIT_TIME_OUT = 19;
		
		/// <summary>
		/// Recipe type values are text: the first six names repeat RECIPE_TYPE, but their values
		/// carry recipe_type_ only once, and the two gemstone values start with gemstone_ instead.
		/// </summary>
		public const string COMPOSE_RECIPE_TYPE_RECIPE_TYPE_EQUIP = "recipe_type_equip";
		
		public const string COMPOSE_RECIPE_TYPE_RECIPE_TYPE_ITEM = "recipe_type_item";
		
		public const string COMPOSE_RECIPE_TYPE_RECIPE_TYPE_METERIAL = "recipe_type_meterial";
		
		public const string COMPOSE_RECIPE_TYPE_RECIPE_TYPE_POWER = "recipe_type_power";
		
		public const string COMPOSE_RECIPE_TYPE_RECIPE_TYPE_GEMSTONE = "recipe_type_gemstone";
		
		public const string COMPOSE_RECIPE_TYPE_RECIPE_TYPE_ACTIV = "recipe_type_activ";
		
		public const string COMPOSE_RECIPE_TYPE_GEMSTONE_TRANSFORMATION = "gemstone_transformation";
		
		public const string COMPOSE_RECIPE_TYPE_GEMSTONE_RECIPE = "gemstone_recipe";
		
		/// <summary>
		/// Level recipe subtypes come in two runs of seven, equipment and jewelry, for levels 40 to
		/// 100 in steps of 10; each value is recipe_subtype_ followed by the level and lvequip or
		/// jewelry, as in recipe_subtype_70jewelry.
		/// </summary>
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_40LVEQUIP = "recipe_subtype_40lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_50LVEQUIP = "recipe_subtype_50lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_60LVEQUIP = "recipe_subtype_60lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_70LVEQUIP = "recipe_subtype_70lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_80LVEQUIP = "recipe_subtype_80lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_90LVEQUIP = "recipe_subtype_90lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_100LVEQUIP = "recipe_subtype_100lvequip";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_40JEWELRY = "recipe_subtype_40jewelry";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_50JEWELRY = "recipe_subtype_50jewelry";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_60JEWELRY = "recipe_subtype_60jewelry";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_70JEWELRY = "recipe_subtype_70jewelry";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_80JEWELRY = "recipe_subtype_80jewelry";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_90JEWELRY = "recipe_subtype_90jewelry";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_100JEWELRY = "recipe_subtype_100jewelry";
		
		/// <summary>
		/// Values such as recipe_subtype_valuablemeterial and recipe_subtype_lighttone compare
		/// equal only to the exact same letters, so every spelling here is part of the key.
		/// </summary>
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_MOUNTUPITEM = "recipe_subtype_mountupitem";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_WINGUPITEM = "recipe_subtype_wingupitem";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_GOLDBLOCK = "recipe_subtype_goldblock";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_STRENGTHENSTONE = "recipe_subtype_strengthenstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_SECRETBOOK = "recipe_subtype_secretbook";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_VALUABLEMETERIAL = "recipe_subtype_valuablemeterial";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_NORMALMETERIAL = "recipe_subtype_normalmeterial";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_MABI = "recipe_subtype_mabi";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_POWERFUL = "recipe_subtype_powerful";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_UNKICK = "recipe_subtype_unkick";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_RELIFE = "recipe_subtype_relife";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_DEFEND = "recipe_subtype_defend";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_FIRE = "recipe_subtype_fire";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_SPECAILBOX = "recipe_subtype_specailbox";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_GREENGEMSTONE = "recipe_subtype_greengemstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_BLUEGEMSTONE = "recipe_subtype_bluegemstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_YELLOWGEMSTONE = "recipe_subtype_yellowgemstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_REDGEMSTONE = "recipe_subtype_redgemstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_LIGHTTONE = "recipe_subtype_lighttone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_FIRESTONE = "recipe_subtype_firestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_ICESTONE = "recipe_subtype_icestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_ELECTRICSTONE = "recipe_subtype_electricstone";
		
		/// <summary>
		/// TREASURE_MAP holds recipe_subtype_map, not a treasure word, and CHARGE_DART holds
		/// charge_dart with no prefix, so a constant's name does not predict its text.
		/// </summary>
		public const string COMPOSE_RECIPE_SUBTYPE_TREASURE_MAP = "recipe_subtype_map";
		
		public const string COMPOSE_RECIPE_SUBTYPE_CHARGE_DART = "charge_dart";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECIPE_SUBTYPE_GENERAL = "recipe_subtype_general";
		
		/// <summary>
		/// From here the values drop the recipe_subtype_ prefix. ORANGE_ARMOR, GOLDEN_ARMOR and
		/// EQUIPMENT_DRAWINGS hold mixed-case text, Orange_Armor, golden_Armor and
		/// Equipment_drawings; C# string equality is ordinal and case-sensitive, so orange_armor
		/// would not match.
		/// </summary>
		public const string COMPOSE_RECIPE_SUBTYPE_ARMOR_PIECES = "armor_pieces";
		
		public const string COMPOSE_RECIPE_SUBTYPE_JEWELRY_PIECES = "jewelry_pieces";
		
		public const string COMPOSE_RECIPE_SUBTYPE_WEPON_PIECES = "wepon_pieces";
		
		public const string COMPOSE_RECIPE_SUBTYPE_ORANGE_ARMOR = "Orange_Armor";
		
		public const string COMPOSE_RECIPE_SUBTYPE_GOLDEN_ARMOR = "golden_Armor";
		
		public const string COMPOSE_RECIPE_SUBTYPE_EQUIPMENT_DRAWINGS = "Equipment_drawings";
		
		public const string COMPOSE_RECIPE_SUBTYPE_RECAST_MATERIAL = "recast_material";
		
		/// <summary>
		/// The twelve entries from here are every ordered pair of two different stones out of
		/// icestone, firestone, lighttone and electricstone, 4 × 3 = 12, grouped by the second
		/// stone; icestone_firestone and firestone_icestone are therefore two separate keys.
		/// </summary>
		public const string COMPOSE_RECIPE_SUBTYPE_ICESTONE_ELECTRICSTONE = "icestone_electricstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_FIRESTONE_ELECTRICSTONE = "firestone_electricstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_LIGHTTONE_ELECTRICSTONE = "lighttone_electricstone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_ICESTONE_FIRESTONE = "icestone_firestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_LIGHTTONE_FIRESTONE = "lighttone_firestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_ELECTRICSTONE_FIRESTONE = "electricstone_firestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_ICESTONE_LIGHTTONE = "icestone_lighttone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_FIRESTONE_LIGHTTONE = "firestone_lighttone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_ELECTRICSTONE_LIGHTTONE = "electricstone_lighttone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_FIRESTONE_ICESTONE = "firestone_icestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_LIGHTTONE_ICESTONE = "lighttone_icestone";
		
		public const string COMPOSE_RECIPE_SUBTYPE_ELECTRICSTONE_ICESTONE = "electricstone_icestone";
		
		/// <summary>
		/// Function module codes run 1 to 118 with gaps at 27, 28, 31 and 42, and every other
		/// number in that span has one name. They are numbered on their own, apart from ATTR_MODULE
		/// and POWER_MODULE.
		/// </summary>
		public const int FM_MODULE_BAG = 1;
		
		public const int FM_MODULE_MAIL = 2;
		
		public const int FM_MODULE_SKILL = 3;
		
		public const int FM_MODULE_TASK = 4;
		
		public const int FM_MODULE_GUILD_MANOR = 5;
		
		public const int FM_MODULE_VIP = 6;
		
		public const int FM_MODULE_DUNGEON_MAIN_LINE = 7;
		
		public const int FM_MODULE_ONHOOK = 8;
		
		public const int FM_MODULE_FRIEND = 9;
		
		public const int FM_MODULE_SIGN = 10;
		
		public const int FM_MODULE_VITALITY = 11;
		
		public const int FM_MODULE_WING = 12;
		
		public const int FM_MODULE_EQUIP = 13;
		
		public const int FM_MODULE_CDK = 14;
		
		public const int FM_MODULE_MERIDIANS = 15;
		
		public const int FM_MODULE_PK_MODE = 16;
		
		public const int FM_MODULE_MOUNT = 17;
		
		public const int FM_MODULE_SECRETARY = 18;
		
		public const int FM_MODULE_DUNGEON_BOSS = 19;
		
		public const int FM_MODULE_RECHARGE = 20;
		
		public const int FM_MODULE_SKILL_LVL_UP = 21;
		
		public const int FM_MODULE_LUCKY = 22;
		
		public const int FM_MODULE_CAMP_BATTLE_MAP = 23;
		
		public const int FM_MODULE_STONE = 24;
		
		public const int FM_MODULE_DUNGEON_CHONGLOU = 25;
		
		public const int FM_MODULE_RANK = 26;
		
		public const int FM_MODULE_ROLE = 29;
		
		public const int FM_MODULE_TEAM = 30;
		
		public const int FM_MODULE_GUILD = 32;
		
		public const int FM_MODULE_AUCTION_HOUSE = 33;
		
		public const int FM_MODULE_SETTING = 34;
		
		public const int FM_MODULE_MALL = 35;
		
		public const int FM_MODULE_CLASH = 36;
		
		public const int FM_MODULE_FIRST_RECHARGE = 37;
		
		public const int FM_MODULE_OPEN_SERVER = 38;
		
		public const int FM_MODULE_BOSS_MAP = 39;
		
		public const int FM_MODULE_DUNGEON_PRACTICE = 40;
		
		public const int FM_MODULE_MORE = 41;
		
		public const int FM_MODULE_CHICKEN = 43;
		
		public const int FM_MODULE_DAILY_DISCOUNT = 44;
		
		public const int FM_MODULE_ONLINE = 45;
		
		public const int FM_MODULE_WIFI = 46;
		
		public const int FM_MODULE_LIMIT_REWARD = 47;
		
		public const int FM_MODULE_PERSONAL_REWARD = 48;
		
		public const int FM_MODULE_BOSS_SEARCH = 49;
		
		public const int FM_MODULE_MYTH_SHOP = 50;
		
		public const int FM_MODULE_LIMIT_TIME_DISCOUNT = 51;
		
		public const int FM_MODULE_MON_ATTACK_CITY = 52;
		
		public const int FM_MODULE_SBTQ = 53;
		
		public const int FM_MODULE_TITLE = 54;
		
		public const int FM_MODULE_VIP_MORE = 55;
		
		public const int FM_MODULE_MON_CHEST = 56;
		
		public const int FM_MODULE_SANSHI_LOGIN = 57;
		
		public const int FM_MODULE_OPEN_ACTIVITY = 58;
		
		public const int FM_MODULE_YUE_KA = 59;
		
		public const int FM_MODULE_ADVENTURE = 60;
		
		public const int FM_MODULE_OPEN_SERVER_ACTIVITY = 61;
		
		public const int FM_MODULE_WHEEL_LUCKY = 62;
		
		public const int FM_MODULE_WORLD_BOSS = 63;
		
		public const int FM_MODULE_MAIN_MENU = 64;
		
		public const int FM_MODULE_ACTIVITY_WELFARE = 65;
		
		public const int FM_MODULE_GEMSTONE = 66;
		
		public const int FM_MODULE_MOUNT_ACTIVITY = 67;
		
		public const int FM_MODULE_HOLIDAY_ACTIVITY = 68;
		
		public const int FM_MODULE_LIB_GEMSTONE_ACTIVITY = 69;
		
		public const int FM_MODULE_BOSS_KILL_ACTIVITY = 70;
		
		public const int FM_MODULE_WING_PRATICE_ACTIVITY = 71;
		
		public const int FM_MODULE_SPECIAL_BOSS_KILL_ACTIVIY = 72;
		
		public const int FM_MODULE_GOLD_ACTIVIY = 73;
		
		public const int FM_MODULE_BATTLE = 74;
		
		public const int FM_MODULE_GOD_EQUIP = 75;
		
		public const int FM_MODULE_FEED_BACK = 76;
		
		public const int FM_MODULE_DAILY_TASK = 77;
		
		public const int FM_MODULE_COMBINED_ACTIVITY = 78;
		
		public const int FM_MODULE_HOLIDAY_MAINACTIVITY = 79;
		
		public const int FM_MODULE_MALL_ICON = 80;
		
		public const int FM_MODULE_ACTIVITY_ICON = 81;
		
		public const int FM_MODULE_DAILY = 82;
		
		public const int FM_MODULE_COPY_TEAM = 83;
		
		public const int FM_MODULE_PK_WING = 84;
		
		public const int FM_MODULE_GOLD_MAN = 85;
		
		public const int FM_MODULE_FASHION = 86;
		
		public const int FM_MODULE_NEW_BOSS_MAP = 87;
		
		public const int FM_MODULE_PLAYER_CARD = 88;
		
		public const int FM_MODULE_NUGGETS_ROAD = 89;
		
		public const int FM_MODULE_SLOT_MACHINE = 90;
		
		public const int FM_MODULE_FRUIT = 91;
		
		public const int FM_MODULE_SYNTHETIC = 92;
		
		public const int FM_MODULE_BAPTIZE = 93;
		
		public const int FM_MODULE_SPIRIT = 94;
		
		public const int FM_MODULE_DEGREE_ELEVATION = 95;
		
		public const int FM_MODULE_DUKE = 96;
		
		public const int FM_MODULE_ACHIEVEMENT = 97;
		
		public const int FM_MODULE_MAP = 98;
		
		public const int FM_MODULE_DART = 99;
		
		public const int FM_MODULE_ESCORT = 100;
		
		public const int FM_MODULE_OFFER = 101;
		
		public const int FM_MODULE_BLESS = 102;
		
		public const int FM_MODULE_RUNE = 103;
		
		public const int FM_MODULE_TREASURE_MAP = 104;
		
		public const int FM_MODULE_BATTLE_SHOP = 105;
		
		public const int FM_MODULE_STRENGTHEN = 106;
		
		public const int FM_MODULE_NINETY_OFF = 107;
		
		public const int FM_MODULE_GUILD_PRESENT = 108;
		
		public const int FM_MODULE_SBTQ_BAPTIZE = 109;
		
		public const int FM_MODULE_RECAST = 110;
		
		public const int FM_MODULE_TREASURE = 111;
		
		public const int FM_MODULE_LOGON_SEVEN = 112;
		
		public const int FM_MODULE_FACEBOOK = 113;
		
		public const int FM_MODULE_UNDERGROUND_PALACE = 114;
		
		public const int FM_MODULE_DUNGEON_VIP = 115;
		
		public const int FM_MODULE_REINCARNATION = 116;
		
		public const int FM_MODULE_DUNGEON_SINGLE = 117;
		
		public const int FM_MODULE_DAILY_CUMULATIVE_RECHARGE = 118;
		
		/// <summary>
		/// Colour strings are six hexadecimal digits with no leading '#', so any format that needs
		/// the sign has to add it.
		/// </summary>
		public const string COLOR_VALID = "00ff13";
		
		public const string COLOR_INVALID = "ff0000";
		
		/// <summary>
		/// Kill reward kinds start at 1, while KILL_REWARD_GROUP further down starts at 0 for
		/// COMMON.
		/// </summary>
		public const int KILL_REWARD_TYPE_KILL = 1;
		
		public const int KILL_REWARD_TYPE_ASSIST = 2;
		
		/// <summary>
		/// Currency goods IDs all lie between 299966 and 299998 and are all distinct, but they are
		/// neither consecutive nor in declaration order: GOLD is 299992, CROSS_FIGHT_POINT 299988
		/// and GOD_WEAPON 299966. No offset turns one into another or into a VALUE_TYPE, so each
		/// has to be taken by name.
		/// </summary>
		public const int CURRENCY_GOODS_ID_COIN = 299990;

		public const int CURRENCY_GOODS_ID_GOLD = 299992;

		public const int CURRENCY_GOODS_ID_BIND_GOLD = 299993;

		public const int CURRENCY_GOODS_ID_EXP = 299994;

		public const int CURRENCY_GOODS_ID_INNER_VALUE = 299995;

		public const int CURRENCY_GOODS_ID_DONATE = 299996;

		public const int CURRENCY_GOODS_ID_HONOR = 299998;

		public const int CURRENCY_GOODS_ID_CROSS_FIGHT_POINT = 299988;

		public const int CURRENCY_GOODS_ID_GOD_ARMOR = 299986;

		public const int CURRENCY_GOODS_ID_GOD_WEAPON = 299966;

		public const int CURRENCY_GOODS_ID_PK_HONOR = 299987;
		
		/// <summary>
		/// Card statuses step 100, 200, 300 and then jump to 1000 for SUPREMACY, so ordering by
		/// value ranks SUPREMACY highest; the status types after them are a separate scale from 1
		/// to 3.
		/// </summary>
		public const int CARD_STATUS_WHITE = 100;
		
		public const int CARD_STATUS_PURPLE = 200;
		
		public const int CARD_STATUS_GOLDEN = 300;
		
		public const int CARD_STATUS_SUPREMACY = 1000;
		
		public const int CARD_STATUS_TYPE_TEMPORARY = 1;
		
		public const int CARD_STATUS_TYPE_NORMAL = 2;
		
		public const int CARD_STATUS_TYPE_ETERNITY = 3;
		
		/// <summary>
		/// Mall types run 0 to 9, while SHOP_TYPE below runs 1 to 13. Shared words take different
		/// numbers, holiday 9 here and 7 as a shop type, guild 2 here and 13 there; VIP is the only
		/// shared word at the same number, 3, in both.
		/// </summary>
		public const int MALL_TYPE_LEVEL_SALE = 0;
		
		public const int MALL_TYPE_GOLD = 1;
		
		public const int MALL_TYPE_GUILD = 2;
		
		public const int MALL_TYPE_VIP = 3;
		
		public const int MALL_TYPE_GOLD_BIND = 4;
		
		public const int MALL_TYPE_SALE = 5;
		
		public const int MALL_TYPE_LIMIT_TIME_SALE = 6;
		
		public const int MALL_TYPE_MYTH = 7;
		
		public const int MALL_TYPE_CLASH_SHOP = 8;
		
		public const int MALL_TYPE_HOLIDAY_SHOP = 9;
		
		/// <summary>
		/// Lucky types take 1 to 3; the 40 and 60 in their names are not their values.
		/// </summary>
		public const int LUCKY_TYPE_LUCKY_LV_40 = 1;
		
		public const int LUCKY_TYPE_LUCKY_LV_60 = 2;
		
		public const int LUCKY_TYPE_LUCKY_LV_VIP = 3;
		
		/// <summary>
		/// Two random event groups name the same seven events, but HORN and KILL_MONSTER swap
		/// places: RANDOM_EVENT_TYPE_HORN is 1 while RANDOM_EVENT_HORN is 2, and the reverse for
		/// killing monsters. Codes 3 to 7 agree between the groups.
		/// </summary>
		public const int RANDOM_EVENT_TYPE_HORN = 1;
		
		public const int RANDOM_EVENT_TYPE_KILL_MONSTER = 2;
		
		public const int RANDOM_EVENT_TYPE_PK = 3;
		
		public const int RANDOM_EVENT_TYPE_KILL_BOSS = 4;
		
		public const int RANDOM_EVENT_TYPE_STRENGTHEN = 5;
		
		public const int RANDOM_EVENT_TYPE_LUCKY = 6;
		
		public const int RANDOM_EVENT_TYPE_DIE_TIMES = 7;
		
		public const int RANDOM_EVENT_KILL_MONSTER = 1;
		
		public const int RANDOM_EVENT_HORN = 2;
		
		public const int RANDOM_EVENT_PK = 3;
		
		public const int RANDOM_EVENT_KILL_BOSS = 4;
		
		public const int RANDOM_EVENT_STRENGTHEN = 5;
		
		public const int RANDOM_EVENT_LUCKY = 6;

		public const int RANDOM_EVENT_DIE_TIMES = 7;
		
		/// <summary>
		/// VIP privilege functions run 1 to 56, with no name at 10 or 51. They are numbered apart
		/// from CARD_PRIVILEGE_FUNCTION, where FREE_TRUMPET is 6 instead of 12 and BUFF 5 instead
		/// of 25.
		/// </summary>
		public const int VIP_PRIVILEGE_FUNCTION_EXP_GAIN = 1;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUNGEON_SWEEP = 2;
		
		public const int VIP_PRIVILEGE_FUNCTION_SKILL_ONE_KEY = 3;
		
		public const int VIP_PRIVILEGE_FUNCTION_SIGN_DOUBLE = 4;
		
		public const int VIP_PRIVILEGE_FUNCTION_TASK_DAY = 5;
		
		public const int VIP_PRIVILEGE_FUNCTION_LUCKY_PRIVILEGE = 6;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUNGEON_VIP = 7;
		
		public const int VIP_PRIVILEGE_FUNCTION_FRIEND_MAX_COUNT = 8;
		
		public const int VIP_PRIVILEGE_FUNCTION_GOODS_USE_COUNT = 9;
		
		public const int VIP_PRIVILEGE_FUNCTION_EXPT_GOODS_RATIO = 11;
		
		public const int VIP_PRIVILEGE_FUNCTION_FREE_TRUMPET = 12;
		
		public const int VIP_PRIVILEGE_FUNCTION_MALL_XXX = 13;
		
		public const int VIP_PRIVILEGE_FUNCTION_STA_BUY_COUNT = 14;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUEL_COUNT = 15;
		
		public const int VIP_PRIVILEGE_FUNCTION_CHONGLOU_COUNT = 16;
		
		public const int VIP_PRIVILEGE_FUNCTION_BOSS_DUNGEON_COUNT = 17;
		
		public const int VIP_PRIVILEGE_FUNCTION_BAG_CELL_COUNT = 18;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUNGEON_PRACTICE = 19;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUNGEON_SWEEP_NOCD = 20;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUNGEON_MAIN_LINE_RESET = 21;
		
		public const int VIP_PRIVILEGE_FUNCTION_ONE_KEY_PICK = 22;
		
		public const int VIP_PRIVILEGE_FUNCTION_BILIBILY = 23;
		
		public const int VIP_PRIVILEGE_FUNCTION_ATTRIBUTE = 24;
		
		public const int VIP_PRIVILEGE_FUNCTION_BUFF = 25;
		
		public const int VIP_PRIVILEGE_FUNCTION_VIP_STORAGE = 26;
		
		public const int VIP_PRIVILEGE_FUNCTION_MOUNT_UPLV_COUNT = 27;
		
		public const int VIP_PRIVILEGE_FUNCTION_WING_UPLV_COUNT = 28;
		
		public const int VIP_PRIVILEGE_FUNCTION_MOUNT_SOUL_UPLV_COUNT = 29;
		
		public const int VIP_PRIVILEGE_FUNCTION_FORBIDDEN_AREA_SHOP_REFRESH_COUNT = 30;
		
		public const int VIP_PRIVILEGE_FUNCTION_OFFLINE_HIGH_FIND_BACK = 31;
		
		public const int VIP_PRIVILEGE_FUNCTION_DIAMOND_BACK_EXP = 32;
		
		public const int VIP_PRIVILEGE_FUNCTION_GOLD_BACK_EXP = 33;
		
		public const int VIP_PRIVILEGE_FUNCTION_DIAMOND_BACK_RES = 34;
		
		public const int VIP_PRIVILEGE_FUNCTION_ONE_KEY_WING = 35;
		
		public const int VIP_PRIVILEGE_FUNCTION_ONE_KEY_MOUNT = 36;
		
		public const int VIP_PRIVILEGE_FUNCTION_DIAMOND_WASH_WEAPON = 37;
		
		public const int VIP_PRIVILEGE_FUNCTION_LAUNCH_BROADCASTING = 38;
		
		public const int VIP_PRIVILEGE_FUNCTION_RESET_GOLD_WAY = 39;
		
		public const int VIP_PRIVILEGE_FUNCTION_LUCKY_TIMES = 40;
		
		public const int VIP_PRIVILEGE_FUNCTION_LUCKY_CD = 41;
		
		public const int VIP_PRIVILEGE_FUNCTION_GATHER_MAIL_NUMBER = 42;
		
		public const int VIP_PRIVILEGE_FUNCTION_ESCORT_CAR_NUMBER = 43;
		
		public const int VIP_PRIVILEGE_FUNCTION_GOLD_TASK_NUMBER = 44;
		
		public const int VIP_PRIVILEGE_FUNCTION_TREASURE_MAP_NUMBER = 45;
		
		public const int VIP_PRIVILEGE_FUNCTION_TEAM_INSTANCE_NUMBER = 46;
		
		public const int VIP_PRIVILEGE_FUNCTION_MATERIAL_INSTANCE_NUMBER = 47;
		
		public const int VIP_PRIVILEGE_FUNCTION_SPIRITS_NUMBER = 48;
		
		public const int VIP_PRIVILEGE_FUNCTION_FRUIT_CD = 49;
		
		public const int VIP_PRIVILEGE_FUNCTION_GOLD_TASK_CD = 50;
		
		public const int VIP_PRIVILEGE_FUNCTION_FIELD_EXP_UP = 52;
		
		public const int VIP_PRIVILEGE_FUNCTION_STRENGTHEN_CONSUM_GOLD = 53;
		
		public const int VIP_PRIVILEGE_FUNCTION_TEN_LUCKY_GOLD = 54;
		
		public const int VIP_PRIVILEGE_FUNCTION_CONSIGNMENT_FEE = 55;
		
		public const int VIP_PRIVILEGE_FUNCTION_DUNGEON_BOSS_FREE_SWEEP = 56;
		
		public const int CARD_PRIVILEGE_FUNCTION_FREE_AUCTION = 1;
		
		public const int CARD_PRIVILEGE_FUNCTION_STREN_DISCOUNT = 2;
		
		public const int CARD_PRIVILEGE_FUNCTION_MYSTERIOUS_SHOP_FREE_TIMES = 3;
		
		public const int CARD_PRIVILEGE_FUNCTION_DUNGEON_BOSS_DISCOUNT = 4;
		
		public const int CARD_PRIVILEGE_FUNCTION_BUFF = 5;
		public const int CARD_PRIVILEGE_FUNCTION_FREE_TRUMPET = 6;
		
		/// <summary>
		/// Burst types give coin 1 and bag goods 2, then equipment slots 3 to 10, in an order
		/// unlike the equipment subtypes: RING is 3 here but GOODS_SUBTYPE_EQUIP_RING is 106, and
		/// WEAPON 8 here against 101.
		/// </summary>
		public const int BURST_TYPE_CURRENCY_COIN = 1;
		
		public const int BURST_TYPE_BAG_GOODS = 2;
		
		public const int BURST_TYPE_EQUIP_RING = 3;
		
		public const int BURST_TYPE_EQUIP_BRACELET = 4;
		
		public const int BURST_TYPE_EQUIP_NECKLACE = 5;
		
		public const int BURST_TYPE_EQUIP_HAT = 6;
		
		public const int BURST_TYPE_EQUIP_CLOTHES = 7;
		
		public const int BURST_TYPE_EQUIP_WEAPON = 8;
		
		public const int BURST_TYPE_EQUIP_MEDAL = 9;
		
		public const int BURST_TYPE_EQUIP_SPECIAL_RING = 10;
		
		/// <summary>
		/// Recharge and consume activity types run 1 to 8; the recharge and consume entries at 1 to
		/// 3 have the same numbers as the first three OPERATE_ACTIVITY and REWARD_CONDITON types.
		/// </summary>
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_UNINTERRUPTED_RECHARGE = 1;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_CUMULATIVE_RECHARGE = 2;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_CUMULATIVE_CONSUME = 3;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_DAY_CHG = 4;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_SIG_CHG = 5;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_WEEK_CHG = 6;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_CUMULATIVE_DAY_RECHARGE = 7;
		
		public const int RECHARGE_CONSUME_ACTIVITY_TYPE_DAY_RECHARGE_FUND = 8;
		
		/// <summary>
		/// Activity time types give OPEN_SERVER_TIME 2 and MERGE_SERVER_TIME 3, while
		/// SHOP_SHOW_TIME_KEY gives OPEN_SERVER 3 and MERGER_SERVER 4, so the two groups differ by
		/// one.
		/// </summary>
		public const int ACTIVITY_TIME_TYPE_TIME = 1;
		
		public const int ACTIVITY_TIME_TYPE_OPEN_SERVER_TIME = 2;
		
		public const int ACTIVITY_TIME_TYPE_MERGE_SERVER_TIME = 3;
		
		/// <summary>
		/// Probability refresh types TIME 1 and PAY 2 have the same numbers as
		/// WHEEL_LUCKY_TYPE_TIME and PAY, and add NONE at 3.
		/// </summary>
		public const int PROBABILITY_REFRESH_TYPE_TIME = 1;
		
		public const int PROBABILITY_REFRESH_TYPE_PAY = 2;
		
		public const int PROBABILITY_REFRESH_TYPE_NONE = 3;
		
		/// <summary>
		/// CROSS_SERVER_SHOP is 2 in this group but 9 in SHOP_TYPE.
		/// </summary>
		public const int PROBABILITY_SHOP_TYPE_CONSTANT_FORBIDDEN_AREA_SHOP = 1;
		
		public const int PROBABILITY_SHOP_TYPE_CONSTANT_CROSS_SERVER_SHOP = 2;
		
		/// <summary>
		/// Operate activity types run 1 to 8. REWARD_CONDITON_TYPE matches them for 1 to 4 but
		/// gives EXCHANGE 5, while EXCHANGE is 6 here with MALL at 5, so above 4 a value from one
		/// group means something else in the other.
		/// </summary>
		public const int OPERATE_ACTIVITY_TYPE_CONTINUE_RECHARGE = 1;
		
		public const int OPERATE_ACTIVITY_TYPE_CUMULATIVE_RECHARGE = 2;
		
		public const int OPERATE_ACTIVITY_TYPE_CUMULATIVE_CONSUME = 3;
		
		public const int OPERATE_ACTIVITY_TYPE_ONLINE = 4;
		
		public const int OPERATE_ACTIVITY_TYPE_MALL = 5;
		
		public const int OPERATE_ACTIVITY_TYPE_EXCHANGE = 6;
		
		public const int OPERATE_ACTIVITY_TYPE_HAPPY_COIN_SEVEN_DAY = 7;
		
		public const int OPERATE_ACTIVITY_TYPE_HAPPY_GOLD_SCRATCH = 8;
		
		/// <summary>
		/// Periods count day 1, week 2, month 3, year 4, permanent 5, the same as
		/// RECHARGE_CONSUME_ACTIVITY_REWARD_TYPE_CONFIG. ACCOMPISH_LIMIT numbers them otherwise:
		/// day 2, week 6, month 5, and only year keeps 4.
		/// </summary>
		public const int EVERY_TIME_TYPE_DAY = 1;
		
		public const int EVERY_TIME_TYPE_WEEK = 2;
		
		public const int EVERY_TIME_TYPE_MONTH = 3;
		
		public const int EVERY_TIME_TYPE_YEAR = 4;
		
		public const int EVERY_TIME_TYPE_PERMANENT = 5;
		
		public const int ACCOMPISH_LIMIT_ENTIRE = 1;
		
		public const int ACCOMPISH_LIMIT_DAY = 2;
		
		public const int ACCOMPISH_LIMIT_UNIQUE = 3;
		
		public const int ACCOMPISH_LIMIT_YEAR = 4;
		
		public const int ACCOMPISH_LIMIT_MONTH = 5;
		
		public const int ACCOMPISH_LIMIT_WEEK = 6;
		
		/// <summary>
		/// Shop types run 1 to 13 without gaps.
		/// </summary>
		public const int SHOP_TYPE_COMMON_SHOP = 1;
		
		public const int SHOP_TYPE_BIND_GOLD_SHOP = 2;
		
		public const int SHOP_TYPE_VIP_SHOP = 3;
		
		public const int SHOP_TYPE_DAILY_CHEAP_SHOP = 4;
		
		public const int SHOP_TYPE_LIMIT_TIME_SHOP = 5;
		
		public const int SHOP_TYPE_ARENA_SHOP = 6;
		
		public const int SHOP_TYPE_HOLIDAY_SHOP = 7;
		
		public const int SHOP_TYPE_MYSTERIOUS_SHOP = 8;
		
		public const int SHOP_TYPE_CROSS_SERVER_SHOP = 9;
		
		public const int SHOP_TYPE_UNACCESS_AREA_SHOP = 10;
		
		public const int SHOP_TYPE_LEVEL_LIMIT = 11;
		
		public const int SHOP_TYPE_PK = 12;
		
		public const int SHOP_TYPE_GUILD_SHOP = 13;
		
		/// <summary>
		/// Random equipment attributes below are either a percentage at 1 or a fixed amount at 2.
		/// </summary>
		public const int GOD_WEAPON_UP_CONDITION_LV = 1;
		
		public const int EQUIP_RAND_ATTR_TYPE_PERCENT = 1;
		
		public const int EQUIP_RAND_ATTR_TYPE_FIXED = 2;
		
		/// <summary>
		/// Skill targets group by tens: 0 for all, 1 to 6 friendly, 10 a tile, 11 to 17 enemy
		/// kinds, 20 neutral and 21 to 23 more enemy choices. Because enemy names occupy both 11 to
		/// 17 and 21 to 23, a range test over one span misses the other; no target here takes 7 to
		/// 9 or 18 and 19.
		/// </summary>
		public const int SKILL_TARGET_ALL = 0;
		
		public const int SKILL_TARGET_FRIEND = 1;
		
		public const int SKILL_TARGET_FRIEND_ME = 2;
		
		public const int SKILL_TARGET_FRIEND_PLAYER = 3;
		
		public const int SKILL_TARGET_FRIEND_MONSTER = 4;
		
		public const int SKILL_TARGET_FRIEND_PET = 5;
		
		public const int SKILL_TARGET_NEXT_PET = 6;
		
		public const int SKILL_TARGET_TILE = 10;
		
		public const int SKILL_TARGET_ENEMY = 11;
		
		public const int SKILL_TARGET_ENEMY_PLAYER = 12;
		
		public const int SKILL_TARGET_ENEMY_MONSTER = 13;
		
		public const int SKILL_TARGET_ENEMY_PET = 14;
		
		public const int SKILL_TARGET_ENEMY_MAIN = 15;
		
		public const int SKILL_TARGET_ENEMY_DIZZY = 16;
		
		public const int SKILL_TARGET_ENEMY_FROZEN = 17;
		
		public const int SKILL_TARGET_NEUTRAL = 20;
		
		public const int SKILL_TARGET_ENEMY_MIN = 21;
		
		public const int SKILL_TARGET_ENEMY_MAX = 22;
		
		public const int SKILL_TARGET_ENEMY_RANDOM = 23;
		
		/// <summary>
		/// Skill ranges run 0 to 8 with NONE at 0, and the numbers do not grow with size:
		/// LITTLE_RANGE is 5, BIG_RANGE 6 and MIDDLE_RANGE 7.
		/// </summary>
		public const int SKILL_RANGE_NONE = 0;
		
		public const int SKILL_RANGE_SINGLE = 1;
		
		public const int SKILL_RANGE_BEHIND = 2;
		
		public const int SKILL_RANGE_SECTOR = 3;
		
		public const int SKILL_RANGE_CIRCLE = 4;
		
		public const int SKILL_RANGE_LITTLE_RANGE = 5;
		
		public const int SKILL_RANGE_BIG_RANGE = 6;
		
		public const int SKILL_RANGE_MIDDLE_RANGE = 7;
		
		public const int SKILL_RANGE_SCREEN = 8;
		
		public const int WHEEL_LUCKY_TYPE_TIME = 1;
		
		public const int WHEEL_LUCKY_TYPE_PAY = 2;
		
		public const int MON_TYPE_XIAOGUAI = 1;
		
		public const int MON_TYPE_JINGYING = 2;
		
		public const int MON_TYPE_BOSS = 3;
		
		/// <summary>
		/// IFTTT comparison operators are text in the order of CONTRAST_OPERATOR 1 to 8, so the nth
		/// string corresponds to operator value n: ge is second, and CONTRAST_OPERATOR_GE is 2.
		/// </summary>
		public const string IFTTT_THIS_OPERATOR_GT = "gt";
		
		public const string IFTTT_THIS_OPERATOR_GE = "ge";
		
		public const string IFTTT_THIS_OPERATOR_EQ = "eq";
		
		public const string IFTTT_THIS_OPERATOR_LT = "lt";
		
		public const string IFTTT_THIS_OPERATOR_LE = "le";
		
		public const string IFTTT_THIS_OPERATOR_NE = "ne";
		
		public const string IFTTT_THIS_OPERATOR_EXIST = "exist";
		
		public const string IFTTT_THIS_OPERATOR_NOT_EXIST = "not_exist";
		
		/// <summary>
		/// Condition-side keys are time, hp, mp and status; the action side below has hp, mp and
		/// status with the same text plus ifttt, skill, sos and loop, so the shared three are equal
		/// strings on both sides.
		/// </summary>
		public const string IFTTT_THIS_KEY_TIME = "time";
		
		public const string IFTTT_THIS_KEY_HP = "hp";
		
		public const string IFTTT_THIS_KEY_MP = "mp";
		
		public const string IFTTT_THIS_KEY_STATUS = "status";
		
		public const string IFTTT_THAT_OPERATOR_SET = "set";
		
		public const string IFTTT_THAT_OPERATOR_ADD = "add";
		
		public const string IFTTT_THAT_OPERATOR_SUB = "sub";
		
		public const string IFTTT_THAT_OPERATOR_OTHER = "other";
		
		public const string IFTTT_THAT_KEY_IFTTT = "ifttt";
		
		public const string IFTTT_THAT_KEY_HP = "hp";
		
		public const string IFTTT_THAT_KEY_MP = "mp";
		
		public const string IFTTT_THAT_KEY_SKILL = "skill";
		
		public const string IFTTT_THAT_KEY_STATUS = "status";
		
		public const string IFTTT_THAT_KEY_SOS = "sos";
		
		public const string IFTTT_THAT_KEY_LOOP = "loop";
		
		public const int MON_PATROL_TYPE_ORDER = 1;
		
		public const int MON_PATROL_TYPE_LOOP = 2;
		
		public const int MON_PATROL_TYPE_RANDOM = 3;
		
		/// <summary>
		/// Weekdays run Monday 1 to Sunday 7. .NET's DayOfWeek also gives Monday 1 through Saturday
		/// 6 but Sunday 0, so a cast from DayOfWeek matches these values on every day except
		/// Sunday, where 0 has to become 7.
		/// </summary>
		public const int DAY_MONDAY = 1;
		
		public const int DAY_TUESDAY = 2;
		
		public const int DAY_WEDNESDAY = 3;
		
		public const int DAY_THURSDAY = 4;
		
		public const int DAY_FRIDAY = 5;
		
		public const int DAY_SATURDAY = 6;
		
		public const int DAY_SUNDAY = 7;
		
		/// <summary>
		/// Chat channels run 1 to 5 on their own scale; in BROADCAST_RANGE guild is 4, against 2
		/// here.
		/// </summary>
		public const int CHAT_CHANNEL_WORLD = 1;
		
		public const int CHAT_CHANNEL_GUILD = 2;
		
		public const int CHAT_CHANNEL_TEAM = 3;
		
		public const int CHAT_CHANNEL_PRIVATE = 4;
		
		public const int CHAT_CHANNEL_SCENE = 5;
		
		public const int GWENT_CARDS_AREA_LEADER = 1;
		
		public const int GWENT_CARDS_AREA_NEAR = 2;
		
		public const int GWENT_CARDS_AREA_FAR = 3;
		
		public const int GWENT_CARDS_AREA_ATTACKING_CITY = 4;
		
		public const int GWENT_CARDS_AREA_WEATHER = 5;
		
		public const int GWENT_CARDS_AREA_HORN = 6;
		
		public const int GWENT_CARDS_AREA_STORAGE = 7;
		
		public const int GWENT_CARDS_AREA_GARBAGE = 8;
		
		public const int GWENT_CARDS_AREA_IN_HAND = 9;
		
		public const int GWENT_CARDS_AREA_SAME_COLUMN = 10;
		
		public const int GWENT_CARDS_AREA_AREA_GROUP = 11;
		
		public const int GWENT_CARDS_AREA_AREA_VIRTUAL = 12;
		
		/// <summary>
		/// RANDOM_TYPE gives 1 to plain random and 2 to weighted. RATE_DOUBLE gives 1 to off and 2
		/// to on, so an int at its default of 0 is neither.
		/// </summary>
		public const int RANDOM_TYPE_RANDOM = 1;
		
		public const int RANDOM_TYPE_WEIGHT = 2;
		
		public const int RATE_DOUBLE_OFF = 1;
		
		public const int RATE_DOUBLE_ON = 2;
		
		public const int DUNGEON_FINISH_CONDITION_KILL_ALL_MON = 1;
		
		public const int DUNGEON_FINISH_CONDITION_KILL_MON = 2;
		
		/// <summary>
		/// Event process results give IGNORE 0, SUCCESS 1 and FAIL 2, so an int left at its default
		/// reads as IGNORE.
		/// </summary>
		public const int DUNGEON_EVENT_PROCESS_IGNORE = 0;
		
		public const int DUNGEON_EVENT_PROCESS_SUCCESS = 1;
		
		public const int DUNGEON_EVENT_PROCESS_FAIL = 2;
		
		/// <summary>
		/// lv is also the text of GUILD_TYPE_LEVEL and INVITE_CONDITION_LV, so all three are one
		/// string.
		/// </summary>
		public const string TRANSFER_CONDITION_LV = "lv";
		
		/// <summary>
		/// Time types start at NONE 0; WEEK 2 and WEEK2 5 are separate codes, and DAY 1 and WEEK 2
		/// match EVERY_TIME_TYPE.
		/// </summary>
		public const int TIME_TYPE_NONE = 0;
		
		public const int TIME_TYPE_DAY = 1;
		
		public const int TIME_TYPE_WEEK = 2;
		
		public const int TIME_TYPE_FIX_TIME = 3;
		
		public const int TIME_TYPE_OPEN_SERVER = 4;
		
		public const int TIME_TYPE_WEEK2 = 5;
		
		/// <summary>
		/// PK types are declared out of numeric order and use only 0, 4, 5 and 6; no name here
		/// takes 1 to 3.
		/// </summary>
		public const int PK_TYPE_FORBID = 0;
		
		public const int PK_TYPE_FORCE = 6;
		
		public const int PK_TYPE_STRONG = 4;
		
		public const int PK_TYPE_WEAK = 5;
		
		/// <summary>
		/// MAIN_LINE_ATTACK is 3, which equals MAIN_LINE 1 | ATTACK 2, so (v &amp; ATTACK) != 0 is
		/// true for both 2 and 3, while v == ATTACK is true only for 2.
		/// </summary>
		public const int AUTO_ATTACK_TYPE_NONE = 0;
		
		public const int AUTO_ATTACK_TYPE_MAIN_LINE = 1;
		
		public const int AUTO_ATTACK_TYPE_ATTACK = 2;
		
		public const int AUTO_ATTACK_TYPE_MAIN_LINE_ATTACK = 3;
		
		public const int PICK_UP_TYPE_KEY = 0;
		
		public const int PICK_UP_TYPE_CAREER = 1;
		
		public const int PICK_UP_TYPE_ORDER = 2;
		
		/// <summary>
		/// cur_build_value and cur_fund_value here are the same text as the TASK_REWARD_GUILD_TYPE
		/// values.
		/// </summary>
		public const string GUILD_TYPE_LEVEL = "lv";
		
		public const string GUILD_TYPE_BUILD_VALUE = "cur_build_value";
		
		public const string GUILD_TYPE_RANK = "rank";
		
		public const string GUILD_TYPE_CUR_FUND_VALUE = "cur_fund_value";
		
		public const string GUILD_TYPE_GUILD_GOODS = "guild_goods";
		
		/// <summary>
		/// Guild tree costs are coin 1, gold 2 and goods 3; VALUE_TYPE uses other numbers for the
		/// same words, COIN 1 but GOLD 3.
		/// </summary>
		public const int GUILD_TREE_COST_TYPE_COIN = 1;
		
		public const int GUILD_TREE_COST_TYPE_GOLD = 2;
		
		public const int GUILD_TREE_COST_TYPE_GOODS = 3;
		
		/// <summary>
		/// Output types reuse 100, 200 and 300, the numbers of the three player careers, in career
		/// order.
		/// </summary>
		public const int OUTPUT_TYPE_PHYSICS_ATTACK = 100;
		
		public const int OUTPUT_TYPE_MAGIC_ATTACK = 200;
		
		public const int OUTPUT_TYPE_ELEMENT_ATTACK = 300;
		
		public const int AI_STATE_WALK = 0;
		
		public const int AI_STATE_XUNLUO = 1;
		
		public const int AI_STATE_TRACE = 2;
		
		public const int AI_STATE_FIGHT = 3;
		
		/// <summary>
		/// damage and damage_3 are two separate vest keys; nothing here splits the _3 off.
		/// </summary>
		public const string ATTACK_ORDER_RANDOM = "random";
		
		public const string ATTACK_ORDER_MAXHATE = "maxhate";
		
		public const string ATTACK_ORDER_MAXDAMAGE = "maxdamage";
		
		public const string ATTACK_ORDER_LASTATTACK = "lastattack";
		
		public const string VEST_TYPE_ALL = "all";
		
		public const string VEST_TYPE_LASTHIT = "lasthit";
		
		public const string VEST_TYPE_HATE = "hate";
		
		public const string VEST_TYPE_DAMAGE = "damage";
		
		public const string VEST_TYPE_DAMAGE_3 = "damage_3";
		
		public const int SKILL_TYPE_COMMON = 0;
		
		public const int SKILL_TYPE_ACTIVE = 1;
		
		public const int SKILL_TYPE_PASSIVE = 2;
		
		public const int SKILL_EFFECT_START_TIME_TYPE_ROLE_ACTION = 0;
		
		public const int SKILL_EFFECT_START_TIME_TYPE_BEGIN = 1;
		
		public const int SKILL_EFFECT_START_TIME_TYPE_FLY = 2;
		
		public const int SKILL_EFFECT_START_TIME_TYPE_END = 3;
		
		/// <summary>
		/// Attack positions start with HEAD at 0, while BUFF_SHOW_POSITION puts NONE at 0 and the
		/// same three words one higher: BODY is 1 here and 2 there.
		/// </summary>
		public const int SKILL_ATTACK_POSITION_HEAD = 0;
		
		public const int SKILL_ATTACK_POSITION_BODY = 1;
		
		public const int SKILL_ATTACK_POSITION_BOTTOM = 2;
		
		/// <summary>
		/// Buff gain kinds start at ADD 0; buff validity kinds start at 1 for time, count and
		/// always.
		/// </summary>
		public const int BUFF_GAIN_TYPE_ADD = 0;
		
		public const int BUFF_GAIN_TYPE_SUB = 1;
		
		public const int BUFF_GAIN_TYPE_NORMAL = 2;
		
		public const int BUFF_VALID_TYPE_TIME = 1;
		
		public const int BUFF_VALID_TYPE_COUNT = 2;
		
		public const int BUFF_VALID_TYPE_ALWAYS = 3;
		/// <summary>
		/// Buff record field names; type is the same text as BUFF_COVER_ATTR_TYPE.
		/// </summary>
		public const string BUFF_FIELD_ID = "id";
		
		public const string BUFF_FIELD_TYPE = "type";
		
		public const string VALID_COND_KEY_CURHP = "curhp";
		
		public const string VALID_COND_KEY_MAXHP = "maxhp";
		
		public const string VALID_COND_KEY_SCENE_TYPE = "scene_type";
		
		public const string VALID_COND_KEY_HP_MP_NOT_FULL = "hp_mp_not_full";

		/// <summary>
		/// Buff display modes use 0 for not shown, 1 and 2 for the two shown modes.
		/// </summary>
		public const int BUFF_SHOW_TYPE_UNSHOW = 0;

		public const int BUFF_SHOW_TYPE_ALL_SHOW = 1;

		public const int BUFF_SHOW_TYPE_CENTER_SHOW = 2;
		
		public const int BUFF_SHOW_POSITION_NONE = 0;
		
		public const int BUFF_SHOW_POSITION_HEAD = 1;
		
		public const int BUFF_SHOW_POSITION_BODY = 2;
		
		public const int BUFF_SHOW_POSITION_BOTTOM = 3;
		
		/// <summary>
		/// Goods validity condition keys run 1 to 8 without gaps.
		/// </summary>
		public const int GOODS_VALID_CONDS_KEY_VIP = 1;
		
		public const int GOODS_VALID_CONDS_KEY_BUFF = 2;
		
		public const int GOODS_VALID_CONDS_KEY_DAY_COUNT = 3;
		
		public const int GOODS_VALID_CONDS_KEY_HONOR = 4;
		
		public const int GOODS_VALID_CONDS_KEY_STA = 5;
		
		public const int GOODS_VALID_CONDS_KEY_CURSE = 6;
		
		public const int GOODS_VALID_CONDS_KEY_PK_VALUE = 7;
		
		public const int GOODS_VALID_CONDS_KEY_GOLD = 8;
		
		public const int TASK_TYPE_MAIN = 1;
		
		 public const int TASK_TYPE_DAY = 2;
		
		public const int TASK_TYPE_OFFER = 3;
		
		public const int TASK_TYPE_BRANCH = 4;
		
		/// <summary>
		/// Task states run NONE 0 to END 3, with CANT_ACCESS after them at 4, so state &gt;=
		/// TASK_STATE_END is also true for CANT_ACCESS.
		/// </summary>
		public const int TASK_STATE_NONE = 0;
		
		public const int TASK_STATE_ACCESS = 1;
		
		public const int TASK_STATE_FINISH = 2;
		
		public const int TASK_STATE_END = 3;

		public const int TASK_STATE_CANT_ACCESS = 4;
		
		/// <summary>
		/// Access ways and delivery ways use the same four strings, auto, npc, panel and trigger,
		/// so each value equals the same-named value of the other group.
		/// </summary>
		public const string TASK_ACCESS_WAY_AUTO = "auto";
		
		public const string TASK_ACCESS_WAY_NPC = "npc";
		
		public const string TASK_ACCESS_WAY_PANEL = "panel";
		
		public const string TASK_ACCESS_WAY_TRIGGER = "trigger";
		
		public const string TASK_DELIVERY_WAY_AUTO = "auto";
		
		public const string TASK_DELIVERY_WAY_NPC = "npc";
		
		public const string TASK_DELIVERY_WAY_PANEL = "panel";
		
		public const string TASK_DELIVERY_WAY_TRIGGER = "trigger";
		
		/// <summary>
		/// Task target types run 1 to 71, with no name at 7, 12, 16 to 18, 24, 26, 31, 35, 36, 38
		/// or 39; from 40 to 71 there are no gaps.
		/// </summary>
		public const int TARGET_TYPE_OBTAIN_GOODS = 1;
		
		public const int TARGET_TYPE_TALK_NPC = 2;
		
		public const int TARGET_TYPE_MONSTER = 3;
		
		public const int TARGET_TYPE_COLLECTION = 4;
		
		public const int TARGET_TYPE_FINISH_DUNGEON = 5;
		
		public const int TARGET_TYPE_DONATE_COUNT = 6;
		
		public const int TARGET_TYPE_MOUNT_UPLEVEL_NUM = 8;
		
		public const int TARGET_TYPE_WING_UPLEVEL_NUM = 9;
		
		public const int TARGET_TYPE_EQUIP_STRENGTHEN_NUM = 10;
		
		public const int TARGET_TYPE_STONE_UPLEVEL = 11;
		
		public const int TARGET_TYPE_SKILL_UPLEVEL = 13;
		
		public const int TARGET_TYPE_GOODS_COMPOSE = 14;
		
		public const int TARGET_TYPE_WING_INIT = 15;

		public const int TARGET_TYPE_CHONGLOU_LAYER = 19;
		
		public const int TARGET_TYPE_TREASURE = 20;
		
		public const int TARGET_TYPE_MALL_BUY = 21;
		
		public const int TARGET_TYPE_SHOP_BUY = 22;
		
		public const int TARGET_TYPE_SKILL_UPGRADE_LEVEL = 23;
		
		public const int TARGET_TYPE_EQUIP_DECOMPOSE = 25;
		
		public const int TARGET_TYPE_MYSTERIOUS_SHOP_BUY = 27;
		
		public const int TARGET_TYPE_KILL_MONSTER_IN_SCENE = 28;
		
		public const int TARGET_TYPE_EQUIP_GRADUALE_BY_NUM = 29;
		
		public const int TARGET_TYPE_COMPOSE_EQUIP = 30;
		
		public const int TARGET_TYPE_MOUNT_UPLEVEL_LEVEL = 32;
		
		public const int TARGET_TYPE_EQUIP_STRENGTHEN_MORE = 33;
		
		public const int TARGET_TYPE_ACTIVE_EQUIP_SUIT_STRENGTHEN = 34;
		
		public const int TARGET_TYPE_SKILL_LEVEL_MORE = 37;
		
		public const int TARGET_TYPE_KILL_MONSTER_IN_SCENE_TYPE = 40;
		
		public const int TARGET_TYPE_AUCTION_MORE = 41;
		
		public const int TARGET_TYPE_CLASH_CHANLLEGE = 42;
		
		public const int TARGET_TYPE_CLASH_VICTORY = 43;
		
		public const int TARGET_TYPE_CLASH_WINNING_STREAK = 44;
		
		public const int TARGET_TYPE_ACTIVE_TITLE = 45;
		
		public const int TARGET_TYPE_WING_INIT_MORE = 46;
		
		public const int TARGET_TYPE_STONE_STATE_MORE = 47;
		
		public const int TARGET_TYPE_STONE_LEVEL_MORE = 48;
		
		public const int TARGET_TYPE_UPGRADE_GOD_ARMOR_NUM = 49;
		
		public const int TARGET_TYPE_UPGRADE_GOD_WEAPON_NUM = 50;
		
		public const int TARGET_TYPE_COLLECT_TIMES = 51;
		
		public const int TARGET_TYPE_CHAT = 52;
		
		public const int TARGET_TYPE_ESCORT = 53;
		
		public const int TARGET_TYPE_EQUIP_SPIRIT_NUM = 54;
		
		public const int TARGET_TYPE_SET_GEM = 55;
		
		public const int TARGET_TYPE_FUWENUP_NUM = 56;
		
		public const int TARGET_TYPE_THREAT_DUNGEON = 57;
		
		public const int TARGET_TYPE_WING_UPLEVEL_LEVEL = 58;
		
		public const int TARGET_TYPE_UPGRADE_GOD_ARMOR_LEVEL = 59;
		
		public const int TARGET_TYPE_UPGRADE_GOD_WEAPON_LEVEL = 60;
		
		public const int TARGET_TYPE_FUWENUP_ONE_LEVEL = 61;
		
		public const int TARGET_TYPE_EQUIP_STRENGTHEN_MORE_LEVEL = 62;
		
		public const int TARGET_TYPE_EQUIP_SPIRIT_MORE_LEVEL = 63;
		
		public const int TARGET_TYPE_HISTORY_FINISH_DUNGEON = 64;
		
		public const int TARGET_TYPE_FINISH_NOW = 65;
		
		public const int TARGET_TYPE_EQUIP_REPLACE_NUM = 66;
		
		public const int TARGET_TYPE_CARD_NUM = 67;
		
		public const int TARGET_TYPE_CARD_COMBINATION_ACTIVE = 68;
		
		public const int TARGET_TYPE_EQUIP_LEVEL = 69;
		
		public const int TARGET_TYPE_EQUIP_INNER_LEVEL = 70;
		
		public const int TARGET_TYPE_KILL_BOSS_IN_SCENE_TYPE = 71;
		
		/// <summary>
		/// open_task here is the same text as FM_OPEN_WAY_OPEN_TASK.
		/// </summary>
		public const string TASK_END_EVENTS_EVENT_OPEN_FUNCTION = "open_function";
		
		public const string TASK_END_EVENTS_EVENT_OPEN_TASK = "open_task";
		
		public const string TASK_REWARD_GUILD_TYPE_CUR_FUND_VALUE = "cur_fund_value";
		
		public const string TASK_REWARD_GUILD_TYPE_CUR_BUILD_VALUE = "cur_build_value";
		
		/// <summary>
		/// all here is the same text as VEST_TYPE_ALL.
		/// </summary>
		public const string LIVENESS_DATA_CONDS_SINGLE = "single";
		
		public const string LIVENESS_DATA_CONDS_ALL = "all";
		
		/// <summary>
		/// Condition ranges put INTEVAL at 1, NUMERICAL_VALUE at 2 and GT, GE, LT, LE at 3 to 6;
		/// REWARD_CONDS_TYPE puts GT, LT, GE, LE at 3 to 6, so 4 is GE here and LT there.
		/// </summary>
		public const int CONDITION_RANGE_INTEVAL = 1;
		
		public const int CONDITION_RANGE_NUMERICAL_VALUE = 2;
		
		public const int CONDITION_RANGE_GT = 3;
		
		public const int CONDITION_RANGE_GE = 4;
		
		public const int CONDITION_RANGE_LT = 5;
		
		public const int CONDITION_RANGE_LE = 6;
		
		public const int PLAYER_CONDITION_LV = 1;
		
		public const int PLAYER_CONDITION_POWER = 2;
		
		public const int TIPS_TYPE_NORMAL = 1;
		
		public const int TIPS_TYPE_MAREEN = 2;
		
		public const int TIPS_TYPE_GET_ITEM = 3;
		
		public const int TIPS_TYPE_TASK_PROCESS = 4;
		
		public const int TIPS_TYPE_SYSTEM_HINT = 5;
		
		public const int TIPS_TYPE_HEAD = 6;
		
		public const int TIPS_TYPE_HORN = 7;
		
		public const int BROADCAST_RANGE_PERSONAL = 1;
		
		public const int BROADCAST_RANGE_SERVER = 2;
		
		public const int BROADCAST_RANGE_SCENE = 3;
		
		public const int BROADCAST_RANGE_GUILD = 4;
		
		public const int BURST_COLOR_WHITE = 1;
		
		public const int BURST_COLOR_YELLOW = 2;
		
		public const int BURST_COLOR_RED = 3;
		
		/// <summary>
		/// Function opening triggers are text keys; open_task is shared with
		/// TASK_END_EVENTS_EVENT_OPEN_TASK.
		/// </summary>
		public const string FM_OPEN_WAY_UP_LV = "up_lv";
		
		public const string FM_OPEN_WAY_FINISH_TASK = "finish_task";
		
		public const string FM_OPEN_WAY_OPEN_TASK = "open_task";
		
		public const string FM_OPEN_WAY_DELIVERY_TASK = "delivery_task";
		
		public const string FM_OPEN_WAY_ACCESS_TASK = "access_task";
		
		public const string FM_OPEN_WAY_FIRST_ENTER_DUNGEON = "first_enter_dungeon";
		
		public const string FM_OPEN_WAY_FIRST_ACCOMPLISHED_DUNGEON = "first_accomplished_dungeon";
		
		public const string FM_OPEN_WAY_INNER_LV = "inner_lv";
		
		/// <summary>
		/// Active condition keys run hour 1, day 2, week 3, month 4, then server open 5 and fixed
		/// time 6; day is 2 here but 1 in EVERY_TIME_TYPE.
		/// </summary>
		public const int ACTIVE_CONDS_KEY_HOUR = 1;
		
		public const int ACTIVE_CONDS_KEY_DAY = 2;
		
		public const int ACTIVE_CONDS_KEY_WEEK = 3;
		
		public const int ACTIVE_CONDS_KEY_MONTH = 4;
		
		public const int ACTIVE_CONDS_KEY_SERVER_OPEN = 5;
		
		public const int ACTIVE_CONDS_KEY_FIXED_TIME = 6;
		
		public const int JOIN_CONDS_KEY_LV = 1;
		
		/// <summary>
		/// Reward condition comparisons: SECTION 1, ASSIGN 2, GT 3, LT 4, GE 5, LE 6.
		/// </summary>
		public const int REWARD_CONDS_TYPE_SECTION = 1;
		
		public const int REWARD_CONDS_TYPE_ASSIGN = 2;
		
		public const int REWARD_CONDS_TYPE_GT = 3;
		
		public const int REWARD_CONDS_TYPE_LT = 4;
		
		public const int REWARD_CONDS_TYPE_GE = 5;
		
		public const int REWARD_CONDS_TYPE_LE = 6;
		
		/// <summary>
		/// Reward condition attributes run 1 to 6, and each rank variant below is ten times its
		/// plain attribute: PLAYER_LV 1 gives PLAYER_LV_RANK 10, POWER_LV 6 gives POWER_LV_RANK 60;
		/// CLASH_RANK 70 has no plain partner.
		/// </summary>
		public const int REWARD_CONDS_ATTR_PLAYER_LV = 1;
		
		public const int REWARD_CONDS_ATTR_MOUNT_LV = 2;
		
		public const int REWARD_CONDS_ATTR_SKILL_LV = 3;
		
		public const int REWARD_CONDS_ATTR_FLOOR_LV = 4;
		
		public const int REWARD_CONDS_ATTR_WING_LV = 5;
		
		public const int REWARD_CONDS_ATTR_POWER_LV = 6;
		
		public const int REWARD_CONDS_ATTR_PLAYER_LV_RANK = 10;
		
		public const int REWARD_CONDS_ATTR_MOUNT_LV_RANK = 20;
		
		public const int REWARD_CONDS_ATTR_SKILL_LV_RANK = 30;
		
		public const int REWARD_CONDS_ATTR_FLOOR_LV_RANK = 40;
		
		public const int REWARD_CONDS_ATTR_WING_LV_RANK = 50;
		
		public const int REWARD_CONDS_ATTR_POWER_LV_RANK = 60;
		
		public const int REWARD_CONDS_ATTR_CLASH_RANK = 70;
		
		public const int ACTIVE_PROPERTY_ATTR_NONE = 0;
		
		public const int ACTIVE_PROPERTY_ATTR_STA_BUY_DISCOUNT = 1;
		
		public const int EVENT_ATTR_TYPE_REFRESH_RANK = 0;
		
		public const string SUBTYPE_USE_TRIGGER_COND_LEVEL_UP = "level_up";
		
		public const string SUBTYPE_USE_TRIGGER_COND_GET_ITEM = "get_item";
		
		public const string SUBTYPE_USE_TAKE_EFFECT_COND_POWER_UP = "power_up";
		
		public const string SUBTYPE_USE_TAKE_EFFECT_COND_BUFF_COMPARE = "buff_compare";
		
		public const string SUBTYPE_USE_TAKE_EFFECT_COND_VIP_LEVEL_COMPARE = "vip_level_compare";
		
		public const string SUBTYPE_USE_TAKE_EFFECT_COND_EXP_NEED = "exp_need";
		
		public const string SUBTYPE_USE_TAKE_EFFECT_COND_GET_TAKE_EFFECT = "get_take_effect";
		
		public const int RECAST_TYPE_MAIN_LINE_DUNGEON_STAR = 1;
		
		public const int RECAST_TYPE_MAIN_LINE_DUNGEON = 2;
		
		/// <summary>
		/// EQUIP_SUIT_TYPE gives FANGJU 1 and SHOUSHI 2 as distinct values, whereas the goods
		/// subtypes of those names both hold 110.
		/// </summary>
		public const int EQUIP_SUIT_TYPE_FANGJU = 1;
		
		public const int EQUIP_SUIT_TYPE_SHOUSHI = 2;
		
		/// <summary>
		/// Login reward flags are the strings "1" and "0", not ints, so they compare equal only to
		/// text, and comparing one to an int with == does not compile.
		/// </summary>
		public const string LOGIN_REWARD_SPREE_1 = "1";
		
		public const string LOGIN_REWARD_SPREE_0 = "0";
		
		public const string RULE_TYPE_GOODS = "goods";
		
		public const string MODULE_TYPE_SCENE_DROP = "scene_drop";
		
		/// <summary>
		/// Goods limits use modules 1 to 3 and scopes 1 personal, 2 global.
		/// </summary>
		public const int GOODS_LIMIT_MOD_DROP = 1;
		
		public const int GOODS_LIMIT_MOD_LUCKY = 2;
		
		public const int GOODS_LIMIT_MOD_PACKAGE = 3;
		
		public const int GOODS_LIMIT_TYPE_PERSONAL = 1;
		
		public const int GOODS_LIMIT_TYPE_GLOBAL = 2;
		
		public const int EQUIP_SPECIAL_EFFECT_ADD_ATTR = 1;
		
		public const int EQUIP_SPECIAL_EFFECT_MULTI_ATTR = 2;
		
		public const int EQUIP_SPECIAL_EFFECT_SKILL_MULTI_TYPE_DAMAGE = 3;
		
		public const int EQUIP_SPECIAL_EFFECT_ADD_BOSS_DAMAGE = 4;
		
		public const int EQUIP_SPECIAL_EFFECT_SKILL_ADD_BUFF = 5;
		
		public const int EQUIP_SPECIAL_EFFECT_MULTI_TYPE_DAMAGE_HAVING_BUFF = 6;
		
		public const string SCENE_FUNCTION_MAIN_DUN = "main_dun";
		
		public const string SCENE_FUNCTION_LEAVE_DUN = "leave_dun";
		
		public const string SCENE_FUNCTION_FIND_STATUES = "find_statues";
		
		public const int VALID_CONDS_KEY_LEVEL = 1;
		
		/// <summary>
		/// Reward period configs match EVERY_TIME_TYPE 1 to 5 name for name.
		/// </summary>
		public const int RECHARGE_CONSUME_ACTIVITY_REWARD_TYPE_CONFIG_DAY = 1;
		
		public const int RECHARGE_CONSUME_ACTIVITY_REWARD_TYPE_CONFIG_WEEK = 2;
		
		public const int RECHARGE_CONSUME_ACTIVITY_REWARD_TYPE_CONFIG_MONTH = 3;
		
		public const int RECHARGE_CONSUME_ACTIVITY_REWARD_TYPE_CONFIG_YEAR = 4;
		
		public const int RECHARGE_CONSUME_ACTIVITY_REWARD_TYPE_CONFIG_PERMANENT = 5;
		
		public const string INVITE_CONDITION_LV = "lv";
		
		public const string INVITE_CONDITION_VIP = "vip";
		
		public const string INVITE_CONDITION_FIGHTING = "fighting";
		
		public const string INVITE_CONDITION_MON_FIGHTING = "mon_fighting";
		
		public const string INVITE_CONDITION_WIN_FIGHTING = "win_fighting";
		
		public const string INVITE_CONDITION_EQU_FIGHTING = "equ_fighting";
		
		public const string INVITE_CONDITION_SKILL_FIGHTING = "skill_fighting";
		
		public const string INVITE_CONDITION_STAR_NUM = "star_num";
		
		public const string INVITE_CONDITION_DUNGEON_CHONGLOU = "dungeon_chonglou";
		
		/// <summary>
		/// Wheel costs put GOLD at 4, BIND_GOLD 5 and COIN 6, unlike VALUE_TYPE, where COIN is 1.
		/// </summary>
		public const int WHEEL_LUCKY_COST_CONFIG_TOKEN = 1;
		
		public const int WHEEL_LUCKY_COST_CONFIG_INTEGRAL = 2;
		
		public const int WHEEL_LUCKY_COST_CONFIG_TIME = 3;
		
		public const int WHEEL_LUCKY_COST_CONFIG_GOLD = 4;
		
		public const int WHEEL_LUCKY_COST_CONFIG_BIND_GOLD = 5;
		
		public const int WHEEL_LUCKY_COST_CONFIG_COIN = 6;
		
		public const int GEMSTONE_COLUMN_OPEN_KEY_LEVEL = 1;
		
		/// <summary>
		/// Two mount activity types, KILL_BOSS_ACTIVITY_TYPE 3 and WING_PRATICE_ACTIVITY_TYPE 4
		/// continue one count across three name prefixes, so all four values differ.
		/// </summary>
		public const int MOUNT_ACTIVITY_TYPE_PRACTICE = 1;
		
		public const int MOUNT_ACTIVITY_TYPE_COMPOSE = 2;
		
		public const int KILL_BOSS_ACTIVITY_TYPE_KILL_BOSS = 3;
		
		public const int WING_PRATICE_ACTIVITY_TYPE_WING_PRATICE = 4;
		
		public const int FEEDBACK_ACTIVITY_NAME_WING_PRATICE = 1;
		
		public const int FEEDBACK_ACTIVITY_NAME_GEMSTONE_COMPOSE = 2;
		
		public const int REWARD_CONDITON_TYPE_CONTINUE_RECHARGE = 1;
		
		public const int REWARD_CONDITON_TYPE_CUMULATIVE_RECHARGE = 2;
		
		public const int REWARD_CONDITON_TYPE_CUMULATIVE_CONSUME = 3;
		
		public const int REWARD_CONDITON_TYPE_ONLINE = 4;
		
		public const int REWARD_CONDITON_TYPE_EXCHANGE = 5;
		
		/// <summary>
		/// Cross fight types 1 and 2 match KILL_REWARD_GROUP_CROSS_FIGHT_40 and _60 by number; the
		/// 40 and 60 are not the values.
		/// </summary>
		public const int CROSS_FIGHT_TYPE_40 = 1;
		
		public const int CROSS_FIGHT_TYPE_60 = 2;
		
		/// <summary>
		/// Time activity types run 1 to 14 and subtypes 1 to 22 on separate scales: BREAK_EGG is
		/// type 8 but subtype 15, and GOD_ARMOR, GOD_WEAPON, MOUNT_SOUL and WHEEL_GOLD each have
		/// two subtypes by name.
		/// </summary>
		public const int TIME_ACTIVITY_TYPE_GUILD = 1;
		
		public const int TIME_ACTIVITY_TYPE_INVEST = 2;
		
		public const int TIME_ACTIVITY_TYPE_RECHARGE = 3;
		
		public const int TIME_ACTIVITY_TYPE_MERGE_SERVER = 4;
		
		public const int TIME_ACTIVITY_TYPE_GOD_ARMOR = 5;
		
		public const int TIME_ACTIVITY_TYPE_GOD_WEAPON = 6;
		
		public const int TIME_ACTIVITY_TYPE_MOUNT_SOUL = 7;
		
		public const int TIME_ACTIVITY_TYPE_BREAK_EGG = 8;
		
		public const int TIME_ACTIVITY_TYPE_PEOPLE_BUY = 9;
		
		public const int TIME_ACTIVITY_TYPE_STONE_UP_LEVEL = 10;
		
		public const int TIME_ACTIVITY_TYPE_ONE_ARM_BANDIT = 11;
		
		public const int TIME_ACTIVITY_TYPE_WING_FUND = 12;
		
		public const int TIME_ACTIVITY_TYPE_MOUNT_FUND = 13;
		
		public const int TIME_ACTIVITY_TYPE_WHEEL_GOLD = 14;
		
		public const int TIME_ACTIVITY_SUBTYPE_GUILD_HONOR = 1;
		
		public const int TIME_ACTIVITY_SUBTYPE_INVEST = 2;
		
		public const int TIME_ACTIVITY_SUBTYPE_WEEK_RECHARGE = 3;
		
		public const int TIME_ACTIVITY_SUBTYPE_GUILD_KILL_BOOS = 4;
		
		public const int TIME_ACTIVITY_SUBTYPE_GUILD_BOSS = 5;
		
		public const int TIME_ACTIVITY_SUBTYPE_GUILD_RANK = 6;
		
		public const int TIME_ACTIVITY_SUBTYPE_GUILD_POWER = 7;
		
		public const int TIME_ACTIVITY_SUBTYPE_GONGCHENG = 8;
		
		public const int TIME_ACTIVITY_SUBTYPE_GOD_ARMOR_TIMES_RANK = 9;
		
		public const int TIME_ACTIVITY_SUBTYPE_GOD_ARMOR_TIMES = 10;
		
		public const int TIME_ACTIVITY_SUBTYPE_GOD_WEAPON_TIMES_RANK = 11;
		
		public const int TIME_ACTIVITY_SUBTYPE_GOD_WEAPON_TIMES = 12;
		
		public const int TIME_ACTIVITY_SUBTYPE_MOUNT_SOUL_TIMES_RANK = 13;
		
		public const int TIME_ACTIVITY_SUBTYPE_MOUNT_SOUL_TIMES = 14;
		
		public const int TIME_ACTIVITY_SUBTYPE_BREAK_EGG = 15;
		
		public const int TIME_ACTIVITY_SUBTYPE_PEOPLE_BUY = 16;
		
		public const int TIME_ACTIVITY_SUBTYPE_STONE_UP_LEVEL = 17;
		
		public const int TIME_ACTIVITY_SUBTYPE_ONE_ARM_BANDIT = 18;
		
		public const int TIME_ACTIVITY_SUBTYPE_WING_FUND = 19;
		
		public const int TIME_ACTIVITY_SUBTYPE_MOUNT_FUND = 20;
		
		public const int TIME_ACTIVITY_SUBTYPE_WHEEL_GOLD_RECHARGE = 21;
		
		public const int TIME_ACTIVITY_SUBTYPE_WHEEL_GOLD_BUY = 22;
		
		/// <summary>
		/// Reward ways MAIL 1, OWN_GET 2 and AUTO 3 have the same numbers as
		/// LOGIN_ACTIVITY_REWARD_WAY.
		/// </summary>
		public const int TIME_ACTIVITY_REWARD_WAY_MAIL = 1;
		
		public const int TIME_ACTIVITY_REWARD_WAY_OWN_GET = 2;
		
		public const int TIME_ACTIVITY_REWARD_WAY_AUTO = 3;
		
		/// <summary>
		/// Guild and personal ways each have a rank variant one higher: GUILD 1 and GUILD_RANK 2,
		/// PERSONAL 3 and PERSONAL_RANK 4.
		/// </summary>
		public const int TIME_ACTIVITY_WAY_GUILD = 1;
		
		public const int TIME_ACTIVITY_WAY_GUILD_RANK = 2;
		
		public const int TIME_ACTIVITY_WAY_PERSONAL = 3;
		
		public const int TIME_ACTIVITY_WAY_PERSONAL_RANK = 4;
		
		/// <summary>
		/// Reward types 1 to 6 have the same numbers as the subtypes of matching names, GUILD_HONOR
		/// 1 to GUILD_RANK 6; from 7 on they diverge, 7 being GUILD_HONOR_RANK here and GUILD_POWER
		/// as a subtype.
		/// </summary>
		public const int TIME_ACTIVITY_REWARD_TYPE_GUILD_HONOR = 1;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_INVEST_AMOUNT = 2;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_WEEK_RECHARGE = 3;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_GUILD_KILL_BOOS = 4;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_GUILD_BOSS = 5;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_GUILD_RANK = 6;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_GUILD_HONOR_RANK = 7;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_GUILD_POWER_RANK = 8;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_CITY_MASTER = 9;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_CITY_MEMBER = 10;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_GONGCHENG_JOIN = 11;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_RANK = 12;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_VALUE = 13;
		
		public const int TIME_ACTIVITY_REWARD_TYPE_LOGIN_TIMES = 14;
		
		public const int LUCK_DRAW_TYPE_LOGIN_DAY = 1;
		
		public const int LUCK_DRAW_TYPE_TASK_DAY = 2;
		
		/// <summary>
		/// Find-back modules use 0, 1, 10 to 14, 21 and 23 to 31; the boss entries sit together at
		/// 10 to 14.
		/// </summary>
		public const int FIND_BACK_MODULE_OFF_LINE = 0;
		
		public const int FIND_BACK_MODULE_MAIN_LINE = 1;
		
		public const int FIND_BACK_MODULE_BOSS_WING = 10;
		
		public const int FIND_BACK_MODULE_BOSS_MOUNT = 11;
		
		public const int FIND_BACK_MODULE_BOSS_STREN = 12;
		
		public const int FIND_BACK_MODULE_BOSS_GOD_WEAPON = 13;
		
		public const int FIND_BACK_MODULE_BOSS_GOD_ARMOR = 14;
		
		public const int FIND_BACK_MODULE_TEAM_BOSS = 21;
		
		public const int FIND_BACK_MODULE_DUNGEON_GUILD = 23;
		
		public const int FIND_BACK_MODULE_LIVENESS = 24;
		
		public const int FIND_BACK_MODULE_DAILY_TASK = 25;
		
		public const int FIND_BACK_MODULE_DAILY_OFFER_TASK = 26;
		
		public const int FIND_BACK_MODULE_DAILY_ESCORT_COMMON = 27;
		
		public const int FIND_BACK_MODULE_DAILY_ESCORT_INFO = 28;
		
		public const int FIND_BACK_MODULE_CLASH = 29;
		
		public const int FIND_BACK_MODULE_PK_KING = 30;
		
		public const int FIND_BACK_MODULE_CROSS_FIGHT = 31;
		
		/// <summary>
		/// Shop purchase condition keys run 1 to 7; CAREER is key 6 and shares no number with the
		/// CAREER codes 100 to 300.
		/// </summary>
		public const int SHOP_BUY_COND_KEY_LV = 1;
		
		public const int SHOP_BUY_COND_KEY_VIP = 2;
		
		public const int SHOP_BUY_COND_KEY_GUILD_LV = 3;
		
		public const int SHOP_BUY_COND_KEY_MOUNT_LV = 4;
		
		public const int SHOP_BUY_COND_KEY_WING_LV = 5;
		
		public const int SHOP_BUY_COND_KEY_CAREER = 6;
		
		public const int SHOP_BUY_COND_KEY_INNER_LEVEL = 7;
		
		/// <summary>
		/// Purchase limits DAY 1 and WEEK 2 match EVERY_TIME_TYPE, followed by SALE, UNLIMIT and
		/// REFRESH at 3 to 5.
		/// </summary>
		public const int LIMIT_NUM_BUY_KEY_DAY = 1;
		
		public const int LIMIT_NUM_BUY_KEY_WEEK = 2;
		
		public const int LIMIT_NUM_BUY_KEY_SALE = 3;
		
		public const int LIMIT_NUM_BUY_KEY_UNLIMIT = 4;
		
		public const int LIMIT_NUM_BUY_KEY_REFRESH = 5;
		
		/// <summary>
		/// Shop display time keys run 1 to 6; PERMANENT is 6 here but 5 in EVERY_TIME_TYPE.
		/// </summary>
		public const int SHOP_SHOW_TIME_KEY_DAY = 1;
		
		public const int SHOP_SHOW_TIME_KEY_WEEK = 2;
		
		public const int SHOP_SHOW_TIME_KEY_OPEN_SERVER = 3;
		
		public const int SHOP_SHOW_TIME_KEY_MERGER_SERVER = 4;
		
		public const int SHOP_SHOW_TIME_KEY_TIME = 5;
		
		public const int SHOP_SHOW_TIME_KEY_PERMANENT = 6;
		
		/// <summary>
		/// Auction categories run 0 to 17 with ALL at 0. Careers appear as MAGE 12, WARRIOR 13 and
		/// TAOIST 14, mage first, while the CAREER codes put warrior first at 100.
		/// </summary>
		public const int AUCTION_TYPE_ALL = 0;
		
		public const int AUCTION_TYPE_GMSTONE = 1;
		
		public const int AUCTION_TYPE_WING_MOUNT = 2;
		
		public const int AUCTION_TYPE_SKILL = 3;
		
		public const int AUCTION_TYPE_WEAPON = 4;
		
		public const int AUCTION_TYPE_CLOTHES = 5;
		
		public const int AUCTION_TYPE_RING = 6;
		
		public const int AUCTION_TYPE_BRACELET = 7;
		
		public const int AUCTION_TYPE_HAT = 8;
		
		public const int AUCTION_TYPE_NECKLACE = 9;
		
		public const int AUCTION_TYPE_MEDAL = 10;
		
		public const int AUCTION_TYPE_OTHER = 11;
		
		public const int AUCTION_TYPE_MAGE = 12;
		
		public const int AUCTION_TYPE_WARRIOR = 13;
		
		public const int AUCTION_TYPE_TAOIST = 14;
		
		public const int AUCTION_TYPE_OTHER_RING = 15;
		
		public const int AUCTION_TYPE_WING = 16;
		
		public const int AUCTION_TYPE_MOUNT = 17;
		
		/// <summary>
		/// Auction subtypes run 0 to 44 with NONE at 0, careers taking 1 to 3 in the same mage,
		/// warrior, taoist order. They do not follow the goods subtypes: AUCTION_SUB_TYPE_WEAPON is
		/// 26, GOODS_SUBTYPE_EQUIP_WEAPON 101.
		/// </summary>
		public const int AUCTION_SUB_TYPE_NONE = 0;
		
		public const int AUCTION_SUB_TYPE_MAGE = 1;
		
		public const int AUCTION_SUB_TYPE_WARRIOR = 2;
		
		public const int AUCTION_SUB_TYPE_TAOIST = 3;
		
		public const int AUCTION_SUB_TYPE_STONE = 4;
		
		public const int AUCTION_SUB_TYPE_RED_GEMSTONE = 5;
		
		public const int AUCTION_SUB_TYPE_GREEN_GEMSTONE = 6;
		
		public const int AUCTION_SUB_TYPE_BLUE_GEMSTONE = 7;
		
		public const int AUCTION_SUB_TYPE_YELLOW_GEMSTONE = 8;
		
		public const int AUCTION_SUB_TYPE_PURPLE_GEMSTONE = 9;
		
		public const int AUCTION_SUB_TYPE_COLORFUL_GEMSTONE = 10;
		
		public const int AUCTION_SUB_TYPE_STRENG_STONE = 11;
		
		public const int AUCTION_SUB_TYPE_OTHER_MATERIAL = 12;
		
		public const int AUCTION_SUB_TYPE_SKILL_EXP = 13;
		
		public const int AUCTION_SUB_TYPE_PILL_MOUNT = 14;
		
		public const int AUCTION_SUB_TYPE_PILL_MOUNT_SOUL = 15;
		
		public const int AUCTION_SUB_TYPE_FEATHER = 16;
		
		public const int AUCTION_SUB_TYPE_MOUNT_EQUIP_HEAD = 17;
		
		public const int AUCTION_SUB_TYPE_MOUNT_EQUIP_BODY = 18;
		
		public const int AUCTION_SUB_TYPE_MOUNT_EQUIP_FOOT = 19;
		
		public const int AUCTION_SUB_TYPE_MOUNT_EQUIP_OTHER = 20;
		
		public const int AUCTION_SUB_TYPE_MEDICINE = 21;
		
		public const int AUCTION_SUB_TYPE_EXP = 22;
		
		public const int AUCTION_SUB_TYPE_OTHER = 23;
		
		public const int AUCTION_SUB_TYPE_DRAWING = 24;
		
		public const int AUCTION_SUB_TYPE_SPECIAL_RING = 25;
		
		public const int AUCTION_SUB_TYPE_WEAPON = 26;
		
		public const int AUCTION_SUB_TYPE_CLOTHES = 27;
		
		public const int AUCTION_SUB_TYPE_RING = 28;
		
		public const int AUCTION_SUB_TYPE_BRACELET = 29;
		
		public const int AUCTION_SUB_TYPE_HAT = 30;
		
		public const int AUCTION_SUB_TYPE_NECKLACE = 31;
		
		public const int AUCTION_SUB_TYPE_MEDAL = 32;
		
		public const int AUCTION_SUB_TYPE_SPECIAL_RING_MATERIAL = 33;
		
		public const int AUCTION_SUB_TYPE_MATERIAL = 34;
		
		public const int AUCTION_SUB_TYPE_MOUNT_EQUIP = 35;
		
		public const int AUCTION_SUB_TYPE_EQUIP_PANTS = 36;
		
		public const int AUCTION_SUB_TYPE_EQUIP_WRIST = 37;
		
		public const int AUCTION_SUB_TYPE_EQUIP_SHOE = 38;
		
		public const int AUCTION_SUB_TYPE_EQUIP_BELT = 39;
		
		public const int AUCTION_SUB_TYPE_MOUNT_FASHION_MATERIAL = 40;
		
		public const int AUCTION_SUB_TYPE_WING_FASHION_MATERIAL = 41;
		
		public const int AUCTION_SUB_TYPE_EQUIP_FANGJU = 42;
		
		public const int AUCTION_SUB_TYPE_EQUIP_SHOUSHI = 43;
		
		public const int AUCTION_SUB_TYPE_COMMON_GEMSTONE = 44;
		
		public const int AUCTION_COLUMN_SIGN_NONE = 0;
		
		public const int AUCTION_COLUMN_SIGN_NAME = 1;
		
		public const int AUCTION_COLUMN_SIGN_LEVLE = 2;
		
		public const int AUCTION_COLUMN_SIGN_PRICE = 3;
		
		/// <summary>
		/// Fashion kinds 1 to 4 and fashion activation conditions 1 to 4 are two separate groups
		/// that happen to share a range.
		/// </summary>
		public const int FASHION_TYPE_CLOTHES = 1;
		
		public const int FASHION_TYPE_WEAPON = 2;
		
		public const int FASHION_TYPE_HAT = 3;
		
		public const int FASHION_TYPE_SHOES = 4;
		
		public const int FASHION_ACTIVE_LOGIN_DAYS = 1;
		
		public const int FASHION_ACTIVE_ONLINE_TIME = 2;
		
		public const int FASHION_ACTIVE_GOD_ARMOR = 3;
		
		public const int FASHION_ACTIVE_VIP = 4;
		
		public const int KILL_REWARD_GROUP_COMMON = 0;
		
		public const int KILL_REWARD_GROUP_CROSS_FIGHT_40 = 1;
		
		public const int KILL_REWARD_GROUP_CROSS_FIGHT_60 = 2;
		
		public const int KILL_REWARD_GROUP_GUILD_MANOR = 3;
		
		public const int KILL_REWARD_GROUP_CAMP_BATTLE = 4;
		
		public const int KILL_REWARD_GROUP_PK_KING = 5;
		
		public const int KILL_REWARD_GROUP_MINE_MAP = 6;
		
		public const int KILL_REWARD_GROUP_ARENA_MAP = 7;
		
		public const int PLAYER_CARD_ACTIVE_CONDITIONS_GROUP_HAVE_CARD = 1;
		
		public const int COLLECT_TYPE_COMMON = 1;
		
		public const int COLLECT_TYPE_TASK = 2;
		
		public const int COLLECT_TYPE_CROSS_FIGHT = 3;
		
		public const int COLLECT_TYPE_MINE_MAP = 4;
		
		public const int COLLECT_TYPE_GUILD_MANOR = 5;
		
		public const int COLLECT_TYPE_MONSTER = 6;
		
		/// <summary>
		/// Single escort has TASK 1, COMMON 2 and INFORMATION 3, while daily escort has COMMON 1
		/// and INFORMATION 2, so the same word is one lower in the daily group.
		/// </summary>
		public const int SINGLE_ESCORT_TYPE_TASK = 1;
		
		public const int SINGLE_ESCORT_TYPE_COMMON = 2;
		
		public const int SINGLE_ESCORT_TYPE_INFORMATION = 3;
		
		public const int SINGLE_ESCORT_COND_TASK = 1;
		
		public const int ESCORT_RESOURCE_TYPE_FOLLOW = 1;
		
		public const int ESCORT_RESOURCE_TYPE_HEAD_LETTER = 2;
		
		public const int DAILY_ESCORT_TYPE_COMMON = 1;
		
		public const int DAILY_ESCORT_TYPE_INFORMATION = 2;
		
		/// <summary>
		/// Grow fund kinds and grow fund conditions both give LEVEL 1 and POWER 2.
		/// </summary>
		public const int GROW_FUND_TYPE_LEVEL = 1;
		
		public const int GROW_FUND_TYPE_POWER = 2;
		
		public const int GROW_FUND_BUY_TYPE_RECHARGE = 1;
		
		public const int GROW_FUND_BUY_TYPE_DIAMOND = 2;
		
		public const int GROW_FUND_COND_LEVEL = 1;
		
		public const int GROW_FUND_COND_POWER = 2;
		
		public const int LOGIN_ACTIVITY_REWARD_WAY_MAIL = 1;
		
		public const int LOGIN_ACTIVITY_REWARD_WAY_OWN_GET = 2;
		
		public const int LOGIN_ACTIVITY_REWARD_WAY_AUTO = 3;
		
		public const int LOGIN_ACTIVITY_TIME_LIMIT_INTRADAY = 1;
		
		public const int LOGIN_ACTIVITY_TIME_LIMIT_PERMANENT = 2;
		
		/// <summary>
		/// Login activity events run 1 to 24 without gaps.
		/// </summary>
		public const int LOGIN_ACTIVITY_EVENT_TYPE_ACCUMULATED_RECHARGE = 1;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_TEN_LOTTERY = 2;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_FRIEND = 3;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_LEVEL = 4;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_NUGGETS = 5;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_MAIN_DUNGEON = 6;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_SKILL_LVUP = 7;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_ARENA_RANK = 8;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_ABSENTEEISM = 9;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_STREN_LVUP = 10;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_TEAM_DUNGEON = 11;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_MOUNT_LVUP = 12;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_GEMSTONE_LVUP = 13;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_TREE_TRAINING = 14;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_WING_LVUP = 15;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_ILLUSTRATED = 16;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_LEGEND_KILL = 17;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_GOD_ARMOR_LVUP = 18;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_DUKE_LVUP = 19;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_PK_KINGDOM = 20;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_GOD_WEAPON_LVUP = 21;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_ACHIEVEMENT = 22;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_RUNE = 23;
		
		public const int LOGIN_ACTIVITY_EVENT_TYPE_MATERIAL = 24;
		
		/// <summary>
		/// Open server rank signs 1 to 10 have the same numbers as the REWARD_CONDITION_TYPE rank
		/// codes of the same names, LV 1 through SKILL 10.
		/// </summary>
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_LV = 1;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_POWER = 2;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_ARENA = 3;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_MOUNTS = 4;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_CONSUME = 5;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_GUILD = 6;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_WING = 7;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_RECHARGE = 8;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_SARAH = 9;
		
		public const int OPEN_SERVER_ACTIVITY_RANK_SIGN_SKILL = 10;
		
		/// <summary>
		/// Reward condition ranges use 1 to 5 for INTEVEL, GT, LT, GE, LE, so GT is 2 here but 3 in
		/// both CONDITION_RANGE and REWARD_CONDS_TYPE.
		/// </summary>
		public const int REWARD_CONDITION_RANGE_INTEVEL = 1;
		
		public const int REWARD_CONDITION_RANGE_GT = 2;
		
		public const int REWARD_CONDITION_RANGE_LT = 3;
		
		public const int REWARD_CONDITION_RANGE_GE = 4;
		
		public const int REWARD_CONDITION_RANGE_LE = 5;
		
		/// <summary>
		/// Rank conditions take 1 to 10, and each plain condition is its rank code plus 10: LV_RANK
		/// 1 and LV 11, SKILL_RANK 10 and SKILL 20.
		/// </summary>
		public const int REWARD_CONDITION_TYPE_LV_RANK = 1;
		
		public const int REWARD_CONDITION_TYPE_POWER_RANK = 2;
		
		public const int REWARD_CONDITION_TYPE_ARENA_RANK = 3;
		
		public const int REWARD_CONDITION_TYPE_MOUNTS_RANK = 4;
		
		public const int REWARD_CONDITION_TYPE_CONSUME_RANK = 5;
		
		public const int REWARD_CONDITION_TYPE_GUILD_RANK = 6;
		
		public const int REWARD_CONDITION_TYPE_WING_RANK = 7;
		
		public const int REWARD_CONDITION_TYPE_RECHARGE_RANK = 8;
		
		public const int REWARD_CONDITION_TYPE_SARAH_RANK = 9;
		
		public const int REWARD_CONDITION_TYPE_SKILL_RANK = 10;
		
		public const int REWARD_CONDITION_TYPE_LV = 11;
		
		public const int REWARD_CONDITION_TYPE_POWER = 12;
		
		public const int REWARD_CONDITION_TYPE_ARENA = 13;
		
		public const int REWARD_CONDITION_TYPE_MOUNTS = 14;
		
		public const int REWARD_CONDITION_TYPE_CONSUME = 15;
		
		public const int REWARD_CONDITION_TYPE_GUILD = 16;
		
		public const int REWARD_CONDITION_TYPE_WING = 17;
		
		public const int REWARD_CONDITION_TYPE_RECHARGE = 18;
		
		public const int REWARD_CONDITION_TYPE_SARAH = 19;
		
		public const int REWARD_CONDITION_TYPE_SKILL = 20;
		
		/// <summary>
		/// MOUNTS_LV 21 and WING_POWER 22 have no rank partner.
		/// </summary>
		public const int REWARD_CONDITION_TYPE_MOUNTS_LV = 21;
		
		public const int REWARD_CONDITION_TYPE_WING_POWER = 22;
		
		/// <summary>
		/// Wheel gold types RECHARGE 1 and BUY 2 are the TIME_ACTIVITY_SUBTYPE_WHEEL_GOLD entries,
		/// 21 and 22, minus 20.
		/// </summary>
		public const int WHEEL_GOLD_TYPE_RECHARGE = 1;
		
		public const int WHEEL_GOLD_TYPE_BUY = 2;
		
		public const int ONE_ARM_BANDIT_REWARD_TYPE_WING = 1;
		
		public const int ONE_ARM_BANDIT_REWARD_TYPE_MOUNT = 2;
		
		public const int LOGIN_SEVEN_CONDITION_LEVEL = 1;
		
		public const int LOGIN_SEVEN_CONDITION_LOGIN_DAY = 2;
		
		public const int LOGIN_SEVEN_CONDITION_LEVEL_REINCARNATION = 3;
		
		public const int TREASURE_TIPS_TYPE_IMAGE = 1;
		
		public const int TREASURE_TIPS_TYPE_TEXT = 2;
		
		/// <summary>
		/// Daily activities run 1 to 11 with each number used once, but PK_KING at 5 is declared
		/// first.
		/// </summary>
		public const int DAILY_ACTIVITY_PK_KING = 5;
		
		public const int DAILY_ACTIVITY_BOSS_SEARCH = 1;
		
		public const int DAILY_ACTIVITY_MONSTER_ATTACK = 2;
		
		public const int DAILY_ACTIVITY_WORLD_BOSS = 3;
		
		public const int DAILY_ACTIVITY_CROSS_FIGHT = 4;
		
		public const int DAILY_ACTIVITY_FIND_TREASURE = 6;
		
		public const int DAILY_ACTIVITY_DAILY_ESCORT = 7;
		
		public const int DAILY_ACTIVITY_OFFER_TASK = 8;
		
		public const int DAILY_ACTIVITY_DAILY_INFORMATION_ESCORT = 9;
		
		public const int DAILY_ACTIVITY_UNDERGROUND_PALACE = 10;
		
		public const int DAILY_ACTIVITY_GOLD_MINER = 11;
	}
}
