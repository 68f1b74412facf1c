/*
 * Holds the shared state that the other parts of the crafting manager read and write. This covers
 * config tables keyed for lookup, hint flags, the compose menu and its size limits, the cached
 * player level, the step counters of the delayed calls, and selections kept for the UI. Most
 * members are plain getters and setters with no logic of their own.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PrireLin;
using JsonFx.Json;
using Config;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// manager接口
/// </summary>
public partial class CraftManager : ManagerTemplate<CraftManager> {

    #region Fields
    private Config.StrenLvLimitDataTbl mTplStrengthlimit;
    private Config.DataStrengthenExtendTbl mTplTransfer;

    /// <summary>
    /// Each dictionary is filled in OnInit. Int keys are a config id, a goods id, a level, a
    /// position, or a hash from DictionKey or GetSpiritKey. Only the refresh table uses
    /// "lv&amp;innerLevel" strings.
    /// </summary>
    private Dictionary<int, Config.SpiritCfg> mDicTplSpiritData = new Dictionary<int, Config.SpiritCfg>();
    private Dictionary<int, Config.Composecfg> mDicTplComposeCfg = new Dictionary<int, Config.Composecfg>();
    private Dictionary<int, Config.Resolvecfg>   mDicTplResolveCfg = new Dictionary<int, Config.Resolvecfg>();
    private Dictionary<int, Config.Strengthen>  mDicTplStrengthen = new Dictionary<int, Config.Strengthen>();
    private Dictionary<int, Config.StrengthenRatio> mDicTplStrengRatio = new Dictionary<int, Config.StrengthenRatio>();
    private Dictionary<int, Config.Gradualecfg> mDicTplGraduale = new Dictionary<int, Config.Gradualecfg>();
    private Dictionary<int, Config.SpecialEffectChangeCfg>  mDicTplSpecialEffectChange = new Dictionary<int, Config.SpecialEffectChangeCfg>();
    private Dictionary<int, Config.SpecialEffectCfg> mDicTplSpecialEffectpl = new Dictionary<int, Config.SpecialEffectCfg>();
    private Dictionary<int, Config.SpiritCostData> mDicTplspriritCost = new Dictionary<int, Config.SpiritCostData>();
    private Dictionary<int, Config.DataStrengthenLvRatio> mDicTplStrengthenLVRatio = new Dictionary<int, Config.DataStrengthenLvRatio>();
    private Dictionary<string, Config.CfgReplace> mDicTplRefresh = new Dictionary<string, Config.CfgReplace>();

    /// <summary>
    /// These need-hint flags start true and are only read through their properties here;
    /// IsNeedComposeiHint gates the compose red point.
    /// </summary>
    private bool mIsNeedStrengthenHint = true;

	public bool IsNeedStrengthenHint {
		get {
			return mIsNeedStrengthenHint;
		}
	}

    private bool mIsNeedComposeiHint = true;

	public bool IsNeedComposeiHint {
		get {
			return mIsNeedComposeiHint;
		}
	}

    private bool mIsNeedZhulingHint = true;

	public bool IsNeedZhulingHint {
		get {
			return mIsNeedZhulingHint;
		}
	}
    
    /// <summary>
    /// 是否需要合成材料信息
    /// </summary>
    private bool mIsFirstStoneRed = true;
    /// <summary>
    /// CanRecipeUse sets the has-red-point flags for stone and precious-material recipes, and the
    /// first-red flags decide whether those recipes pass.
    /// </summary>
    private bool mIsHasClickStone = false;
    private bool mIsStoneHasRedPoint = false;

	public bool IsFirstStoneRed {
		get {
			return mIsFirstStoneRed;
		}
	}

	public bool IsHasClickStone {
		get {
			return mIsHasClickStone;
		}
        set {
            mIsHasClickStone = value;
        }
	}

	public bool IsStoneHasRedPoint {
		get {
			return mIsStoneHasRedPoint;
		}
	}

    private bool mIsFirstMetiRed = true;
    private bool mIsHasClickMeti = false;
    private bool mIsMetiHasRedPoint = false;
 
    /// <summary>
    /// Public so other code can set it. Once it is true, CheckFRHint returns false for the gemstone
    /// transformation menu.
    /// </summary>
    public bool BeenClickGemStoneTransformation = false;

	public bool IsFirstMetiRed {
		get {
			return mIsFirstMetiRed;
		}
	}

	public bool IsHasClickMeti {
		get {
			return mIsHasClickMeti;
		}
        set {
            mIsHasClickMeti = value;
        }
	}

	public bool IsMetiHasRedPoint {
		get {
			return mIsMetiHasRedPoint;
		}
	}

    /// <summary>
    /// The top-level compose menu built by ClassifyRecipe. GetListRecipe hands out this same list.
    /// </summary>
    private List<Recipe> mRecipelist = new List<Recipe>();
    private int mSubRecipeMaxNum = 0;
    private int mFinalRecipeMaxNum = 0;
    /// <summary>
    /// The level cached by GetPlayerLv; 0 means it has not been read yet.
    /// </summary>
    private int mPrevPlayerLV = 0;
    /// <summary>
    /// Step counters for the OnInit load and for the hint-check delayed calls.
    /// </summary>
    private int mAsynLoadIndex = 0;
    private int mAsynCheckRedHint = 0;

    /// <summary>
    /// The empty list GetCraftSpirtiCfg returns when nothing matches. Every such call returns this
    /// one shared instance.
    /// </summary>
    private List<Config.SpiritAttrEffect> mListDefaultSpiritAttrEffect = new List<SpiritAttrEffect>();
    #endregion

    #region Refresh
    /// <summary>
    /// 刷新
    /// </summary>
    private InvGameItem mRefreshItem01;

	public void SetRefreshItem01(InvGameItem value) {
		mRefreshItem01 = value;
	}

	public InvGameItem GetRefreshItem01() {
		return mRefreshItem01;
	}

    private InvGameItem mRefreshItem02;

	public void SetRefreshItem02(InvGameItem value) {
		mRefreshItem02 = value;
	}

	public InvGameItem GetRefreshItem02() {
		return mRefreshItem02;
	}
    #endregion

	public List<Recipe> GetListRecipe() {
		return mRecipelist;
	}
    
    public int GetSubRecipeMaxNum() {
        return mSubRecipeMaxNum;
    }

    public int GetFinalRecipeMaxNum() {
        return mFinalRecipeMaxNum;
    }

    /// <summary>
    /// 分解玩家等级限制
    /// </summary>
    private PlayerResolveExpResp mPlayerResExp = null;

	public void SetPlayerResExp(PlayerResolveExpResp value) {
		mPlayerResExp = value;
	}

	public PlayerResolveExpResp GetPlayerResExp() {
		return mPlayerResExp;
	}

	public CraftType CurrentSelectType;
}
