/*
 * Wraps one inventory item, built either from a ClientGoodsInfo record or from a config id with
 * location and count, and derives display and sorting data from its Goodscfg. Most derived members
 * read itemcfg. When no config was supplied, itemcfg loads it lazily from miteminfo.goods_id. The
 * id constructors fill it at once, falling back to ItemManager's default config. Several getters
 * also write a backing field on every read, so those fields hold the last computed value. The
 * static colour helpers take a config directly, so callers without an item can use them, and
 * TradeItem pairs an item with a quantity.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;

[Serializable]
public class InvGameItem
{
    /// <summary>
    /// Values are compared with a config's career number; CAREER_UNLIMITED and NONE share 0, and
    /// _LastNotUse sits one above the highest career as a bound.
    /// </summary>
    public enum RequireJob : int
    {	CAREER_UNLIMITED		= 0,	// 无限制
        NONE = 0,		// Unrestricted
        CAREER_WARRIOR			= 100,	// 战士
        CAREER_MAGE				= 200,	// 法师
        CAREER_TAOIST			= 300,	// 道士
        _LastNotUse				= 301,	// 仅作边界值
    }


    /// <summary>
    /// Values 1 to 19 match the location codes that the slot getter translates; _LastDoNotUse is
    /// one past the last real slot.
    /// </summary>
    public enum Slot
    {
        None = 0,
		Weapon			= 1,
		Helmet			= 2,
		Body			= 3,
		Medal			= 4,
		Necklace		= 5,
		Ring1			= 6,
		Ring2			= 7,
		Bracelet1		= 8,
		Bracelet2		= 9,
		SpecialRing		= 10,
		Gem1			= 11,
		Gem2			= 12,
		Gem3			= 13,
		Gem4			= 14,
		Gem5			= 15,
		Mount1			= 16,
		Mount2			= 17,
		Mount3			= 18,
		Mount4			= 19,
		_LastDoNotUse	= 20,
	}

    /// <summary>
    /// Set only by the ClientGoodsInfo constructor; luck and score check it for null, while slot
    /// and the lazy itemcfg lookup read it directly.
    /// </summary>
    public ClientGoodsInfo miteminfo = null;
    public Config.Goodscfg mitemcfg = null;

    private bool mIsActive;

    private RequireJob mRJ;
    private Slot mslot;
    private int _equipPart = -1;
    private long mluck;
    public short location = 0;
    public int total = 0;
    /// <summary>
    /// Set only by the four-argument constructor.
    /// </summary>
    public int overtotal = 0;
    public UnityEngine.Color mcolor = UnityEngine.Color.white;
    /// <summary>
    /// Takes location and count from the info and leaves mitemcfg null, so the config is resolved
    /// on the first itemcfg read.
    /// </summary>
    public InvGameItem(ClientGoodsInfo info)
    {
        miteminfo = info;
        location = miteminfo.location;
        total = miteminfo.total;
    }
    public InvGameItem(long id, short loc = 0, int num = 1)
    {
        // An unknown id gets ItemManager's default config instead of null, so itemcfg is non-null
        // for items made this way.
        Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
        if (cfg == null)
        {
            cfg = ManagerTemplate<ItemManager>.instance.DefaultCfg();
        }

        mitemcfg = cfg;
        location = loc;
        total = num;
    }
    /// <summary>
    /// Works like the constructor above, but also stores overnum and logs the missing id before
    /// falling back.
    /// </summary>
    public InvGameItem(long id, short loc, int num,int overnum)
    {
        overtotal = overnum;
        Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
        location = loc;
        total = num;
        if (cfg == null)
        {
            DaltaVo.LogError("no item cfg:" + id, string.Empty);
            cfg = ManagerTemplate<ItemManager>.instance.DefaultCfg();
        }
        mitemcfg = cfg;
        location = loc;
        total = num;
    
    }

    /// <summary>
    /// mIsActive is only read and written through these two methods and starts false.
    /// </summary>
    public bool getIsActive()
    {
       return mIsActive;
    }
    public void SetIsActive(bool isAct)
    {
        mIsActive=isAct;
    }
    public Config.Goodscfg itemcfg
    {
        get
        {
            // A null lookup result is not kept, so the lookup repeats on the next read.
            if (mitemcfg == null)
            {
                mitemcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(miteminfo.goods_id);
            }
            return mitemcfg;
        }
    }

    /// <summary>
    /// The cast keeps any career number, including ones with no named member.
    /// </summary>
    public RequireJob requireJob { get {mRJ= (RequireJob)itemcfg.career; return mRJ; } }

    public Slot slot
    {
        get
        {
            // A location outside 1 to 19 matches no case, so the getter returns whatever mslot
            // last held, Slot.None on the first read.
            switch (miteminfo.location)
            {
                case 1: mslot = Slot.Weapon; break;		//武器
                case 2: mslot = Slot.Helmet; break;		//头盔
                case 3: mslot = Slot.Body; break;		//衣服
                case 4: mslot = Slot.Medal; break;		//胸针
                case 5: mslot = Slot.Necklace; break;		//项链
                case 6: mslot = Slot.Ring1; break;		//戒指1
                case 7: mslot = Slot.Ring2; break;		//戒指2
                case 8: mslot = Slot.Bracelet1; break;		//手镯1
                case 9: mslot = Slot.Bracelet2; break;		//手镯2
                case 10: mslot = Slot.SpecialRing; break;		//特戒

                case 11: mslot = Slot.Gem1; break;			//宝石1
                case 12: mslot = Slot.Gem2; break;			//宝石2
                case 13: mslot = Slot.Gem3; break;			//宝石3
                case 14: mslot = Slot.Gem4; break;			//宝石4
                case 15: mslot = Slot.Gem5; break;			//宝石5

                case 16: mslot = Slot.Mount1; break;			//骑装1
                case 17: mslot = Slot.Mount2; break;			//骑装2
                case 18: mslot = Slot.Mount3; break;			//骑装3
                case 19: mslot = Slot.Mount4; break;			//骑装4
            }

            return mslot;
        }
    }

    public int EquipPart
    {
        get
        {
            
            // Subtypes not listed leave _equipPart unchanged, so it stays -1 unless an earlier
            // read set it.
            switch (itemcfg.subtype)
            {
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_WEAPON: _equipPart = 1; break;//头盔
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_HAT: _equipPart = 2; break;//衣服
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_CLOTHES: _equipPart = 3; break;//胸针
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_NECKLACE: _equipPart = 4; break;//项链
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_BRACELET: _equipPart = 5; break;//戒指
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_RING: _equipPart = 6; break;//手镯
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_PANTS: _equipPart = 7; break;//特戒
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_WRIST: _equipPart = 8; break;//骑装
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_SHOE: _equipPart = 9; break;//骑装
                case 110: _equipPart = 10; break;//骑装
            }
            return _equipPart;
        }
    }

    public int CanEquipNum
    {
        get
        {
            int num = 0;
            // Bracelets and rings report 2 places, every other subtype 1.
            switch (itemcfg.subtype)
            {
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_BRACELET : num = 2; break;//戒指
                case ConfigGroup.GOODS_SUBTYPE_EQUIP_RING: num = 2; break;//手镯
                default : num = 1; break;
            }
            return num;
        }
    }


    public UnityEngine.Color color
    {
        get
        {
            // Recomputed from the config on every read and stored into mcolor.
            mcolor = GetColor(itemcfg);
            return mcolor;
        }
    }

    /// <summary>
    /// Unknown colour codes fall back to white; blue is (0, 0.59, 1) and orange (1, 0.51, 0).
    /// </summary>
    public static UnityEngine.Color GetColor(Config.Goodscfg itemcfg)
    {
        switch (itemcfg.color)
        {
            case ConfigGroup.GOODS_COLOR_WHITE: return Color.white;
            case ConfigGroup.GOODS_COLOR_GREEN: return new Color(0, 1, 0);
            case ConfigGroup.GOODS_COLOR_BLUE: return new Color(0, 0.59f, 1);
            case ConfigGroup.GOODS_COLOR_PURPLE: return new Color(1, 0, 1);
            case ConfigGroup.GOODS_COLOR_ORANGE: return new Color(1, 0.51f, 0);
            default: return Color.white;
        }
    }

    //得到物品颜色对应UISprite的sprite
    public static string GetColorSprite(Config.Goodscfg cfg)
    {
        string spname = " ";
        switch (cfg.color)
        {
            case ConfigGroup.GOODS_COLOR_WHITE: spname = "white_frame"; break;
            case ConfigGroup.GOODS_COLOR_GREEN: spname = "green_frame"; break;
            case ConfigGroup.GOODS_COLOR_BLUE: spname = "blue_frame"; break;
            case ConfigGroup.GOODS_COLOR_PURPLE: spname = "purple_frame"; break;
            case ConfigGroup.GOODS_COLOR_ORANGE: spname = "orange_frame"; break;
            case ConfigGroup.GOODS_COLOR_GOLD: spname = "golden_frame"; break;
            default: spname = "white_frame"; break;
        }
        return spname;
    }

    /// <summary>
    /// There is no default case, so a colour without a match, gold included, returns the initial
    /// single-space string.
    /// </summary>
    public static string GetColorNameBG(Config.Goodscfg cfg)
    {
        string spname = " ";
        switch (cfg.color)
        {
            case ConfigGroup.GOODS_COLOR_WHITE: spname = "TIPS_BJ_09"; break;
            case ConfigGroup.GOODS_COLOR_GREEN: spname = "TIPS_BJ_07"; break;
            case ConfigGroup.GOODS_COLOR_BLUE: spname = "TIPS_BJ_05"; break;
            case ConfigGroup.GOODS_COLOR_PURPLE: spname = "TIPS_BJ_08"; break;
            case ConfigGroup.GOODS_COLOR_ORANGE: spname = "TIPS_BJ_06"; break;
        }
        return spname;
    }
   
    public string colorsprite
    {
        get
        {
            return GetColorSprite(itemcfg);
        }
    }


    /// <summary>
    /// Items built from a config id alone have no miteminfo and report 0.
    /// </summary>
    public long luck { get { mluck = 0; if (miteminfo != null) { mluck = miteminfo.lucky; } return mluck; } }

    private long mSortNum;

    public long SortNum
    {
        get
        {
            // Ids shorter than six digits sort as 0. Otherwise the fourth to sixth digits become
            // cfgId, e.g. id 1234567 gives 456.
            string tt = itemcfg.id.ToString();
            if(tt.Length<6)
            {
                mSortNum=0;
                return mSortNum;
            }
            string tt1 = tt.Substring(3,3);
            long cfgId = long.Parse(tt1);

            int a=1;
            if(itemcfg.career==PlayerManager.me.career)
            {   a=2; 
            }
            // Each field sits in its own decimal band, so a career match outranks career, then
            // colour, level and cfgId. Example: matching career 100, colour 2, level 10, cfgId 456
            // gives 2e16 + 1e14 + 3e10 + 11e5 + 456 = 20100030001100456.
            mSortNum = (long)(a * Math.Pow(10, 16) +  itemcfg.career * Math.Pow(10, 12)  + (itemcfg.color + 1) * Math.Pow(10, 10) + (itemcfg.level + 1) * Math.Pow(10, 5) + cfgId);

            return mSortNum;
        }
    }

    private long mSkillupSortNum;
    public long SkillupSortNum
    {
        get
        {
            // Level outweighs colour while colour + 1 stays below 10; level 4 with colour 2 gives
            // 500000 + 30000 = 530000.
            mSkillupSortNum =(long)( (itemcfg.level + 1) * Math.Pow(10, 5) + (itemcfg.color + 1)*Math.Pow(10, 4));
            return mSkillupSortNum;
        }
    }

    //Tips中的战力
    public int score
    {
        get
        {
            // Only config types 1 and 11 get a score; every other type returns 0.
            if (itemcfg.type != 1 && itemcfg.type != 11)
            {
                return 0;
            }
            int forgeEffId = -1;
            // The first special effect's id is passed as the forge effect, or -1 when there is
            // none or no miteminfo.
            if (miteminfo != null && miteminfo.special_effect != null && miteminfo.special_effect.Length > 0)
            {
                forgeEffId = miteminfo.special_effect[0].id;
            }

            return ManagerTemplate<ItemManager>.instance.GetEquipScore(itemcfg.id, forgeEffId);
        }
    }
    public bool isChoose;                     

}
/// <summary>
/// Pairs an item with a trade quantity, 1 unless given.
/// </summary>
public class TradeItem
{
        public InvGameItem titem = null;
        public int tnum = 1;
        public TradeItem(InvGameItem item, int num = 1)
        {
            this.titem = item;
            this.tnum = num;
        }
}
