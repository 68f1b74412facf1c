/*
 * Runs a Unity UI panel that lists wing fashion configs, lets the player pick one, and shows its
 * attributes, its cost and the actions open to it. Enabling the panel empties the looping scroll
 * view and calls ShowFashionInfo. That method orders the cached configs, fills or refreshes the
 * list, then calls SetSelectFahionCfg to update buttons, cost icons, property labels and preview
 * images. The selection is held in infoCfg, and the activate, level-up and wear handlers read its
 * id when sending requests through ProtocolManager. A WING_DATA_UPDATE event from WingManager
 * reruns ShowFashionInfo while the panel is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// 翅膀幻化
/// </summary>
public class WingFashionPanel : UIViewBase
{
    public const string blue = "JS_blue_button";
    public const string yellow = "JJ_red_button";
    public TextureAssetLoader activeShowWingTexture;
    public GameObject EquipTip;
    public UILabel LimitedBlueLabel;
    public UILabel LimitedYellowLabel;
    public UILabel ForeverBlueLabel;
    public UILabel ForeverYellowLabel;

    public TextureAssetLoader BodyAssetLoader;
    public TextureAssetLoader WeaponAssetLoader;

    public UIGrid propertyGrid;
    public UILabel PropertyLabel;
    /// <summary>
    /// Pool of labels cloned from PropertyLabel under propertyGrid. ShowProperty hides them all,
    /// reuses entries by index and only instantiates more when the pool is shorter than the number
    /// of lines it needs.
    /// </summary>
    public List<GameObject> PropertyLabels = new List<GameObject>();

    public GameObject ActiveShow;
    public UIButton limitedActiveBtn;
    public UIButton foreverActiveBtn;
    public UILabel LimitedMoneyCostLabel;
    public UILabel LimitedMetialCostlLabel;
    public UILabel ForeverMoneyCostlLabel;
    public UILabel ForeverMetarialCostlLabel;
    public UIButton activeShowMask;

    public UISprite LimitedMetarialCostSprite;
    public UISprite LimitedMetarialCostColor;

    public UISprite ForeverMetarialCostSprite;
    public UISprite ForeverMetarialCostColor;

    public UISprite LimitedActiveSprite;
    public UISprite ForeverActiveSprite;
    public UISprite ActiveShowBackGround;
    private Vector3 topPos = new Vector3(0f, 42f, 0f);
    private Vector3 centerPos = new Vector3(0f, 16f, 0f);
    private Vector3 downPos = new Vector3(0f, -4f, 0f);
    public UILabel txtWingFashionName;
    public UILabel txtPower;
    public UILabel txtTime;
    public UILabel txtLimitCostNum;
    public UILabel txtForeverCostNum;
    public UILabel txtWearbtn;
    public UILabel LimitTime;
    public GameObject activeEffect;

    /// <summary>
    /// Current selection. SetSelectFahionCfg first stores the passed config here. When the fashion
    /// is owned, it then replaces it with the config for the owned level, so later handlers and
    /// ShowProperty see the level-specific entry.
    /// </summary>
    private Config.WingFashionCfg infoCfg;
    public TextureAssetLoader wingLoader;
    /// <summary>
    /// Server record of the selected fashion from WingInfo.fashions, or null when the player does
    /// not own it. SetSelectFahionCfg, ShowProperty and OnClickMetarialBtn each look it up again
    /// before using it.
    /// </summary>
    private NetProtocol.WingFashion activeFashion;
    /// <summary>
    /// Reset to false on every selection and set true only for an unowned fashion whose activation
    /// cost GetActiveCost reports as enough. ActiveWingFashion sends a request only while it is
    /// true.
    /// </summary>
    private bool canActive = false;
    private bool isGoodsEnough;
    private bool lvEnough;
    public LoopScrollView loopScrollView;
    private bool limitedMoneyEnough;
    private bool limitedMetarialEnough;
    private bool foreverMoneyEnough;
    private bool foreverMetarialEnough;
    public GameObject limitedMetarialCost;
    public GameObject limitedMoneyCost;
    public GameObject foreverMetarialCost;
    public GameObject foreverMoneyCost;
    public GameObject limitedPage;
    public GameObject foreverPage;
    public UIButton limitedRechargeBtn;
    public UIButton limitedMetatialBtn;
    public UIButton foreverRechargeBtn;
    public UIButton foreverMetarialBtn;

    readonly Vector3 _oneConditionGetWayPos = new Vector3(0, -70);
    readonly Vector3 _twoConditionGetWayPos = new Vector3(95, 0);
    readonly Vector3 _oneActiveWayPos = new Vector3(0, -29);
    readonly Vector3 _twoActiveWayPos = new Vector3(159, -29);
    readonly Vector3 _firstGetWayPos = new Vector3(0, 50);
    readonly Vector3 _secondGetWayPos = new Vector3(0, -20);

    public UILabel ActiveDescLabel;
    public UIButton btnUpLv;
    public UISprite sprGoods;
    public UISprite sprColor;
    public UISprite sprCurrency;
    public UILabel txtCost;
    public UIButton btnGetMetaial;
    public UIButton btnActive;
    public UIButton btnCancle;
    public UIButton btnHuanHua;
    public GameObject costObj;
    public UILabel txtMaxDesc;
    public UIButton btnUp;
    public UIButton btnDown;
    public UILabel txtSpecialSmall;
    public UILabel btnGo;
    /// <summary>
    /// Binds click handlers through UIEventListener once per instance. Both material buttons and
    /// btnGetMetaial share OnClickMetarialBtn, and both recharge buttons share OnClickRechargebtn.
    /// ShowUpDown is also hooked to the end of scroll drags, so the arrows follow the list
    /// position.
    /// </summary>
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(activeShowMask).onClick = OnClickMask;
        Pool.GetComponent<UIEventListener>(limitedRechargeBtn).onClick = OnClickRechargebtn;
        Pool.GetComponent<UIEventListener>(limitedMetatialBtn).onClick = OnClickMetarialBtn;
        Pool.GetComponent<UIEventListener>(foreverRechargeBtn).onClick = OnClickRechargebtn;
        Pool.GetComponent<UIEventListener>(foreverMetarialBtn).onClick = OnClickMetarialBtn;
        Pool.GetComponent<UIEventListener>(btnActive).onClick = OnClickBtnActive;
        Pool.GetComponent<UIEventListener>(btnHuanHua).onClick = OnClickBtnHuanHua;
        Pool.GetComponent<UIEventListener>(btnCancle).onClick = OnClickBtnCancle;
        Pool.GetComponent<UIEventListener>(btnUpLv).onClick = OnClickBtnLvUp;
        Pool.GetComponent<UIEventListener>(btnGetMetaial).onClick = OnClickMetarialBtn;
        Pool.GetComponent<UIEventListener>(btnGo).onClick = OnClickBtnGo;
        loopScrollView.mScrollView.onDragFinished += ShowUpDown;
    }

    /// <summary>
    /// Subscribing here and removing in OnDestroy keeps the listener while the panel is hidden.
    /// OnUpdatePanel therefore filters out events that arrive while it is inactive.
    /// </summary>
    void Start()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<WingManager>.instance, "WING_DATA_UPDATE", OnUpdatePanel);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<WingManager>.instance, "WING_DATA_UPDATE", OnUpdatePanel);
    }

    void OnEnable()
    {
        // Hides any activation effect left from an earlier activation before the list is cleared
        // and rebuilt by ShowFashionInfo.
        activeEffect.gameObject.SetActive(false);
        loopScrollView.Clean();
        ShowFashionInfo();
    }

    void OnDisable()
    {
        loopScrollView.Clean();
    }

    /// <summary>
    /// Shows or hides the up/down arrows from the panel's vertical clip offset. Above -80 only the
    /// down arrow shows. Otherwise the up arrow shows, and the down arrow stays while the offset is
    /// at or above -(item count - minimum item count) * 160. For example, 10 items with a minimum
    /// of 5 give -800, so at -900 the down arrow hides.
    /// </summary>
    public void ShowUpDown()
    {
        float value = loopScrollView.GetPanel().clipOffset.y;
        int num = loopScrollView.GetItemMinNum();
        if (value <= -80)
        {
            btnUp.gameObject.SetActive(true);
            if (value >= -(loopScrollView.mListData.Count - loopScrollView.GetItemMinNum()) * 160)
            {
                btnDown.gameObject.SetActive(true);
            }
            else
            {
                btnDown.gameObject.SetActive(false);
            }
        }
        else
        {
            btnUp.gameObject.SetActive(false);
            btnDown.gameObject.SetActive(true);
        }

    }
    void OnClickBtnGo(GameObject go)
    {
        // Opens the festival panel with argument "27". SetSelectFahionCfg shows btnGo only for
        // fashions that lack a level-1 config with time costs.
        UIManager.instance.ShowUIPanel("UI/Prefab/ExcitingAct/FestivalComPanel", true, "27");
    }
    void OnClickBtnLvUp(GameObject go)
    {
        // Asks to level up the selected fashion. The button is visible only for owned fashions
        // whose level-up cost goods id is non-zero.
        WingFashionUplvReq req = new WingFashionUplvReq();
        req.id = infoCfg.id;
        ProtocolManager.instance.SendMessage(CommandCode.WING_FASHION_UPLV_REQ, req);
    }
    void OnClickBtnCancle(GameObject go)
    {
        // Requests a fashion change with id 0, the value InitScrollViewDataLit treats as no
        // fashion worn. The button is visible only when the selected fashion is the worn one.
        WingChangeFashionReq req = new WingChangeFashionReq();
        req.id = 0;
        ProtocolManager.instance.SendMessage(CommandCode.WING_CHANGE_FASHION_REQ, req);
    }
    void OnClickBtnHuanHua(GameObject go)
    {
        // Requests wearing the selected fashion. The button is visible only for an owned fashion
        // that is not currently worn.
        WingChangeFashionReq req = new WingChangeFashionReq();
        req.id = infoCfg.id;
        ProtocolManager.instance.SendMessage(CommandCode.WING_CHANGE_FASHION_REQ, req);
    }

    void OnClickBtnActive(GameObject go)
    {
        // Without a level-1 config or with no time costs, the fashion cannot be activated from
        // this panel. The click instead opens the festival panel, passing a CloseParam that names
        // the wing panel. Otherwise ActiveWingFashion decides from canActive.
        var tempCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(infoCfg.id, 1);
        if (tempCfg == null || tempCfg.timeCost == null || tempCfg.timeCost.Count == 0)
        {
            CloseParam param = new CloseParam();
            param.name = "UI/Prefab/Wing/WingNewPanel";
            param.funEx = "1";
            UIManager.instance.ShowUIPanel("UI/Prefab/ExcitingAct/FestivalComPanel", true, "1", 0, param);
            return;
        }
        ActiveWingFashion();
    }

    void OnClickMask(GameObject go)
    {
        ActiveShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks the goods id for the material source panel. For an unowned fashion it scans every time
    /// cost's cost list; for an owned one it scans lvCost. In each list the first entry is the
    /// default, and each non-currency entry overrides it, so the last non-currency entry wins. For
    /// example, [gold, feather item] yields the feather's id. With no costs, goodsId stays 0.
    /// </summary>
    void OnClickMetarialBtn(GameObject go)
    {
        bool isLimit = go == limitedMetatialBtn.gameObject;

        var wingInfo = ManagerTemplate<WingManager>.instance.WingInfo;
        activeFashion = Array.Find<WingFashion>(wingInfo.fashions, (e) => e.id == infoCfg.id);
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Wing/WingNewPanel";
        param.funEx = 1.ToString();
        int goodsId = 0;
        if (activeFashion == null)
        {
            if (infoCfg.timeCost != null)
                for (int i = 0, length = infoCfg.timeCost.Count; i < length; i++)
                {
                    var timeCost = infoCfg.timeCost[i];
                    for (int j = 0; j < timeCost.cost.Count; j++)
                    {
                        // The default resets at the start of each time cost's list. The last time
                        // cost with a non-empty list therefore decides the result.
                        if (j == 0)
                            goodsId = timeCost.cost[j].goodsId;
                        if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(timeCost.cost[j].goodsId))
                            goodsId = timeCost.cost[j].goodsId;
                    }
                }
        }
        else
        {
            if (infoCfg.lvCost != null)
                for (int i = 0, length = infoCfg.lvCost.Count; i < length; i++)
                {
                    if (i == 0)
                        goodsId = infoCfg.lvCost[i].goodsId;
                    if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(infoCfg.lvCost[i].goodsId))
                        goodsId = infoCfg.lvCost[i].goodsId;
                }
        }
        TipsManager.ShowMaterialOutPutPanel(goodsId, param);
    }

    void OnClickRechargebtn(GameObject go)
    {
        // Hides the activation popup before opening the recharge panel with a CloseParam naming
        // the wing panel.
        ActiveShow.SetActive(false);
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Wing/WingNewPanel";
        param.funEx = "1";
        UIManager.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, param);
    }

    public void SetActiveShow(Config.WingFashionCfg fashionCfg)
    {
    }

    /// <summary>
    /// Main refresh for one selection. It chooses which of the activate, level-up, wear and
    /// take-off buttons show, fills the cost icon and count, and recomputes canActive. It then
    /// redraws the properties, the big wing image and the worn marker. It reads selectCfg.id and
    /// WingInfo.fashions directly, so both must be available.
    /// </summary>
    public void SetSelectFahionCfg(Config.WingFashionCfg selectCfg)
    {
        infoCfg = selectCfg;
        // The level-1 config decides whether this fashion has costs here. With no config or no
        // time costs, the cost block hides and btnGo shows the config's desc wrapped in underline
        // label markup.
        var tempCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(infoCfg.id, 1);
        if (tempCfg == null || tempCfg.timeCost == null || tempCfg.timeCost.Count == 0)
        {
            costObj.SetActive(false);
            btnGo.text = "[u]" + (tempCfg != null ? tempCfg.desc : string.Empty) + "[/u]";
            btnGo.gameObject.SetActive(true);
        }
        else
        {
            btnGo.gameObject.SetActive(false);
        }
        txtSpecialSmall.text = tempCfg != null ? tempCfg.desc : string.Empty;
        canActive = false;
        // Marks the chosen list item as selected and clears the others before the rest of the
        // refresh.
        UpdateScrollViewSelect(selectCfg);
        var wingInfo = ManagerTemplate<WingManager>.instance.WingInfo;
        activeFashion = Array.Find<WingFashion>(wingInfo.fashions, (e) => e.id == selectCfg.id);
        int goodsId = 0;
        int goodsNeedCount = 0;
        bool isGoodsEnought = false;
        // Shown here regardless of the branch above. ShowProperty, called later, hides it again at
        // max level or when there are no time costs, so this call must come before ShowProperty.
        costObj.gameObject.SetActive(true);
        if (activeFashion != null)
        {
            txtSpecialSmall.gameObject.SetActive(false);
            // From here infoCfg is the config for the owned level. ShowProperty uses it as the
            // current level and asks for lv + 1 as the next.
            infoCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(activeFashion.id, activeFashion.lv);
            if (wingInfo.fashion == infoCfg.id)
            {
                btnCancle.gameObject.SetActive(true);
                btnHuanHua.gameObject.SetActive(false);
            }
            else
            {
                btnCancle.gameObject.SetActive(false);
                btnHuanHua.gameObject.SetActive(true);
            }
            btnActive.gameObject.SetActive(false);
            // GetLevelUpCost fills the next level's cost. A goodsId of 0 hides the level-up button
            // and leaves the cost text and icons as they were.
            ManagerTemplate<WingManager>.instance.GetLevelUpCost(activeFashion.id, activeFashion.lv, out goodsId, out goodsNeedCount, out isGoodsEnought);
            if (goodsId == 0)
            {
                btnUpLv.gameObject.SetActive(false);
            }
            else
            {
                btnUpLv.gameObject.SetActive(true);
                if (isGoodsEnought)
                {
                    btnUpLv.enabled = true;
                }
                else
                {
                    btnUpLv.enabled = false;
                }
                // Count text reads held/needed, for example 3/10. getGoodsOrCurrencyCount serves
                // both currencies and items.
                txtCost.text = ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(goodsId) + "/" + goodsNeedCount;
                // A currency shows one currency sprite named by its goods id. An item shows its
                // own sprite plus a quality frame from GetColorSprite; the frame is left unchanged
                // when no goods config is found.
                if (ManagerTemplate<ItemManager>.instance.goodsIsCurrency(goodsId))
                {
                    sprGoods.gameObject.SetActive(false);
                    sprColor.gameObject.SetActive(false);
                    sprCurrency.gameObject.SetActive(true);
                    sprCurrency.spriteName = goodsId + "";
                    isCurrency = true;
                }
                else
                {
                    isCurrency = false;
                    sprGoods.gameObject.SetActive(true);
                    sprColor.gameObject.SetActive(true);
                    sprCurrency.gameObject.SetActive(false);
                    sprGoods.spriteName = goodsId + "";
                    Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goodsId);
                    if (goodsCfg != null)
                    {
                        sprColor.spriteName = InvGameItem.GetColorSprite(goodsCfg);
                    }
                }
            }
        }
        else
        {
            txtSpecialSmall.gameObject.SetActive(true);
            btnCancle.gameObject.SetActive(false);
            btnHuanHua.gameObject.SetActive(false);
            btnUpLv.gameObject.SetActive(false);
            btnActive.gameObject.SetActive(true);
            // GetActiveCost fills the activation cost. A goodsId of 0 hides btnActive, but
            // isGoodsEnought below still sets its enabled state and canActive.
            ManagerTemplate<WingManager>.instance.GetActiveCost(infoCfg, out goodsId, out goodsNeedCount, out isGoodsEnought);
            if (goodsId == 0)
            {
                btnActive.gameObject.SetActive(false);
            }
            else
            {
                txtCost.text = ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(goodsId) + "/" + goodsNeedCount;
                if (ManagerTemplate<ItemManager>.instance.goodsIsCurrency(goodsId))
                {
                    isCurrency = true;
                    sprGoods.gameObject.SetActive(false);
                    sprColor.gameObject.SetActive(false);
                    sprCurrency.gameObject.SetActive(true);
                    sprCurrency.spriteName = goodsId + "";
                }
                else
                {
                    isCurrency = false;
                    sprGoods.gameObject.SetActive(true);
                    sprColor.gameObject.SetActive(true);
                    sprCurrency.gameObject.SetActive(false);
                    sprGoods.spriteName = goodsId + "";
                    Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goodsId);
                    if (goodsCfg != null)
                    {
                        sprColor.spriteName = InvGameItem.GetColorSprite(goodsCfg);
                    }
                }
            }
            // This is the only place canActive becomes true, so ActiveWingFashion never sends a
            // request for an owned fashion.
            if (isGoodsEnought)
            {
                btnActive.isEnabled = true;
                canActive = true;
            }
            else
            {
                btnActive.isEnabled = false;
            }
        }
        //显示属性加成
        ShowProperty();
        // The big wing image uses selectCfg, the passed config, not the level-replaced infoCfg.
        wingLoader.SetAsset(selectCfg.resourceBig);
        //装备中图标
        if (selectCfg.id == wingInfo.fashion)
        {
            EquipTip.SetActive(true);
        }
        else
        {
            EquipTip.SetActive(false);
        }
    }



    bool IsActive()
    {
        // Returns true when WingInfo.fashions holds an entry with the selected config's id.
        var wingInfo = ManagerTemplate<WingManager>.instance.WingInfo;
        var info = Array.Find<WingFashion>(wingInfo.fashions, (e) => e.id == infoCfg.id);
        return info != null;
    }



    //计算战斗力
    public int CalculatePower(List<Config.AttrTypeNum> attr)
    {
        // Sums each attribute value times its per-career weight from GetPowerCfg. For example,
        // value 50 with weight 2 plus value 30 with weight 1 gives 130. An empty list gives 0.
        int power = 0;

        for (int i = 0; i < attr.Count; i++)
        {
            Config.Powercfg pCfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(attr[i].propertyType, PlayerManager.me.career);
            power = power + pCfg.propertyvalue * attr[i].propertyValue;
        }
        return power;
    }

    void OnUpdatePanel(params object[] args)
    {
        // Skips the refresh while the panel or a parent is inactive. OnEnable performs a full
        // refresh when the panel is shown again.
        if (!this.gameObject.activeInHierarchy) return;
        ShowFashionInfo();
    }

    void OnClickWear(GameObject go)
    {
        // Sends the selected id only when the wear label shows the wear text. Otherwise it sends
        // 0, the same request OnClickBtnCancle sends.
        int fashionID = 0;
        if (txtWearbtn.text == "佩 戴")
        {
            fashionID = infoCfg.id;
        }

        WingChangeFashionReq req = new WingChangeFashionReq();
        req.id = fashionID;
        ProtocolManager.instance.SendMessage(CommandCode.WING_CHANGE_FASHION_REQ, req);
    }

    void OnClickGetMaterial(GameObject go)
    {
        // Takes the first cost goods of the first time cost. Any later time cost with a non-zero
        // time and a non-empty cost list overrides it, so the last such entry's first goods wins.
        int goodsId = 0;
        for (int i = 0; i < infoCfg.timeCost.Count; i++)
        {
            if (i == 0)
            {
                if (infoCfg.timeCost[i].cost.Count > 0)
                {
                    goodsId = infoCfg.timeCost[i].cost[0].goodsId;
                }
            }
            else
            {
                if (infoCfg.timeCost[i].time != 0 && infoCfg.timeCost[i].cost.Count > 0)
                    goodsId = infoCfg.timeCost[i].cost[0].goodsId;
            }
        }
        if (goodsId != 0)
        {
            // Builds an alert param for the chosen goods and adds each descType1 entry of
            // costGoodsDesc with a count of 1.
            AlertPanelParams param = new AlertPanelParams()
            {
                prefabUrl = "UI/Prefab/ClosePanel/AlertPanelMaterialWhereFrom",
                subTitle = "不同幻化获得的属性可叠加",
                extraParams = goodsId,
            };
            foreach (Config.DescType cfgType in infoCfg.costGoodsDesc.descType1)
            {
                param.contents.Add(new KeyValuePair<Config.DescType, int>(cfgType, 1));
            }
        }
    }
    void OnClickActiveLimit(GameObject go)
    {
        var index = infoCfg.timeCost.FindIndex((e) => e.time != 0);
        ActiveWingFashion();
    }

    void OnClickActiveForever(GameObject go)
    {
        var index = infoCfg.timeCost.FindIndex((e) => e.time == 0);
        ActiveWingFashion();
    }

    /// <summary>
    /// Hides the effect first, so a successful activation always switches it from inactive to
    /// active. The request always uses index 1. When canActive is false, tips are shown according
    /// to lvEnough and isGoodsEnough.
    /// </summary>
    void ActiveWingFashion()
    {
        activeEffect.gameObject.SetActive(false);
        if (canActive)
        {
            activeEffect.gameObject.SetActive(true);
            WingActiveFashionReq req = new WingActiveFashionReq();
            req.id = infoCfg.id;
            req.index = 1;
            ProtocolManager.instance.SendMessage(CommandCode.WING_ACTIVE_FASHION_REQ, req);
        }
        else
        {
            if (!lvEnough)
            {
                TipsManager.ShowTip("您翅膀等阶未达幻化所需要的等阶");
            }
            if (!isGoodsEnough)
            {
                TipsManager.ShowTip("您幻化需要的物品不足！");
            }
        }
    }

    /// <summary>
    /// Merges cfg.attr.add into one value per property type, summing duplicates. For example, two
    /// entries of the same type with 10 and 5 give 15. A null cfg returns null, which ShowProperty
    /// reads as no next level.
    /// </summary>
    private Dictionary<string, int> GetWingFashionProperties(Config.WingFashionCfg cfg)
    {
        if (cfg == null) return null;
        Dictionary<string, int> ret = new Dictionary<string, int>();
        foreach (var item in cfg.attr.add)
        {
            if (ret.ContainsKey(item.propertyType))
                ret[item.propertyType] += item.propertyValue;
            else
                ret.Add(item.propertyType, item.propertyValue);
        }
        return ret;
    }

    /// <summary>
    /// Rebuilds the attribute lines. An unowned fashion shows each attribute as 0 + value. An owned
    /// one shows the current value plus the gain to the next level, or the plain value at max
    /// level. A fashion without time costs shows a single line with the level-1 propertyDesc
    /// instead.
    /// </summary>
    void ShowProperty()
    {
        showBodyAndWeapon();
        Dictionary<string, int> oldAttrDict = null;
        Dictionary<string, int> attrDict = null;
        HashSet<string> existedKeys = new HashSet<string>();
        // Returns only after showBodyAndWeapon, so the preview textures refresh even with no
        // selection.
        if (infoCfg == null)
            return;
        var wingInfo = ManagerTemplate<WingManager>.instance.WingInfo;
        activeFashion = Array.Find<WingFashion>(wingInfo.fashions, (e) => e.id == infoCfg.id);
        if (activeFashion == null)
        {
            attrDict = GetWingFashionProperties(infoCfg);
            txtMaxDesc.gameObject.SetActive(false);
        }
        else
        {
            oldAttrDict = GetWingFashionProperties(infoCfg);
            // A null config for lv + 1 means max level. That hides the cost block and shows the
            // max-level text.
            var levelupCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(infoCfg.id, activeFashion.lv + 1);
            attrDict = GetWingFashionProperties(levelupCfg);
            if (attrDict == null)
            {
                costObj.SetActive(false);
                txtMaxDesc.text = "已达到最高等级";
                txtMaxDesc.gameObject.SetActive(true);
            }
            else
            {
                costObj.SetActive(true);
                txtMaxDesc.gameObject.SetActive(false);
            }
        }

        //把label隐藏
        for (int i = 0; i < PropertyLabels.Count; i++)
        {
            // Hides every pooled label, so lines left from a selection with more attributes do not
            // stay visible. Only the lines rewritten below are shown again.
            PropertyLabels[i].SetActive(false);
        }

        // Same level-1 check as SetSelectFahionCfg. It overrides the max-level state set above by
        // hiding both the cost block and the max text.
        Config.WingFashionCfg tempCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(infoCfg.id, 1);
        if (tempCfg == null || tempCfg.timeCost == null || tempCfg.timeCost.Count == 0)
        {
            costObj.SetActive(false);
            txtMaxDesc.gameObject.SetActive(false);
            // Reuses label 0 or creates it. The other pooled labels stay hidden from the loop
            // above.
            if (PropertyLabels.Count < 1)
            {
                GameObject label = Instantiate(PropertyLabel.gameObject);
                label.transform.parent = propertyGrid.transform;
                label.transform.localScale = Vector3.one;
                label.transform.localPosition = Vector3.zero;
                UILabel tempLabel = label.GetComponent<UILabel>();
                tempLabel.text = tempCfg != null ? tempCfg.propertyDesc : string.Empty;
                label.SetActive(true);
                PropertyLabels.Add(label);
            }
            else
            {
                var tempLabel = PropertyLabels[0].GetComponent<UILabel>();
                tempLabel.text = tempCfg != null ? tempCfg.propertyDesc : string.Empty;
                PropertyLabels[0].SetActive(true);
            }
        }
        else
        {
            // index walks PropertyLabels in step with the dictionary's enumeration, growing the
            // pool when it runs out.
            int index = 0;
            if (oldAttrDict == null)
            {
                foreach (var kv in attrDict)
                {
                    // The line is the trimmed localized name for key property_<type>, then " : 0 +
                    // " and the value. For example, value 20 gives "<name> : 0 + 20".
                    string text = OTManager.Get("property_" + kv.Key).Trim() + " : 0 + " + kv.Value;
                    if (PropertyLabels.Count <= index)
                    {
                        GameObject label = Instantiate(PropertyLabel.gameObject);
                        label.transform.parent = propertyGrid.transform;
                        label.transform.localScale = Vector3.one;
                        label.transform.localPosition = Vector3.zero;
                        UILabel tempLabel = label.GetComponent<UILabel>();
                        tempLabel.text = text;
                        label.SetActive(true);
                        PropertyLabels.Add(label);
                    }
                    else
                    {
                        var tempLabel = PropertyLabels[index].GetComponent<UILabel>();
                        tempLabel.text = text;
                        PropertyLabels[index].SetActive(true);
                    }
                    index++;
                }
            }
            else
            {
                foreach (var kv in oldAttrDict)
                {
                    string text = OTManager.Get("property_" + kv.Key).Trim() + " : " + kv.Value;
                    // The gain is the next-level value minus the current one; for example, 40 now
                    // and 55 next reads "<name> : 40 + 15". At max level attrDict is null, so only
                    // the current value shows. Lines come only from types present at the current
                    // level.
                    if (attrDict != null && attrDict.ContainsKey(kv.Key))
                    {
                        text += " + " + (attrDict[kv.Key] - kv.Value);
                    }
                    if (PropertyLabels.Count <= index)
                    {
                        GameObject label = Instantiate(PropertyLabel.gameObject);
                        label.transform.parent = propertyGrid.transform;
                        label.transform.localScale = Vector3.one;
                        label.transform.localPosition = Vector3.zero;
                        UILabel tempLabel = label.GetComponent<UILabel>();
                        tempLabel.text = text;
                        label.SetActive(true);
                        PropertyLabels.Add(label);
                    }
                    else
                    {
                        var tempLabel = PropertyLabels[index].GetComponent<UILabel>();
                        tempLabel.text = text;
                        PropertyLabels[index].SetActive(true);
                    }
                    index++;
                }
            }
        }

        // Lays out the visible labels after their number may have changed.
        propertyGrid.Reposition();
    }



    /// <summary>
    /// Sets the body and weapon preview textures from the player's outlook data, preferring
    /// fashion_id when it is above 0 over cfg_id. With no clothes outlook or an id of 0, the body
    /// uses a per-career default for warrior, mage or any other career. The weapon texture is left
    /// unchanged without outlook data or a goods config.
    /// </summary>
    void showBodyAndWeapon()
    {
        if (PlayerManager.PlayerVO.GetOutLook(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_CLOTHES) is NetProtocol.OutlookPopertyList outLookList)
        {
            long id = outLookList.fashion_id > 0 ? outLookList.fashion_id : outLookList.cfg_id;
            if (id == 0)
            {
                var body = PlayerManager.me.career == ConfigGroup.CAREER_WARRIOR ?
                            "p_101100011" : (PlayerManager.me.career == ConfigGroup.CAREER_MAGE ? "p_101200012" : "p_101300012");
                BodyAssetLoader.SetAsset(body);
            }
            else
            {
                Config.Goodscfg goodscfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
                if (goodscfg != null)
                {
                    BodyAssetLoader.SetAsset(goodscfg.panelResId);
                }
            }
        }
        else
        {
            var body = PlayerManager.me.career == ConfigGroup.CAREER_WARRIOR ?
                        "p_101100011" : (PlayerManager.me.career == ConfigGroup.CAREER_MAGE ? "p_101200012" : "p_101300012");
            BodyAssetLoader.SetAsset(body);
        }
        if (PlayerManager.PlayerVO.GetOutLook(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON) is NetProtocol.OutlookPopertyList weaponOutlookData)
        {
            long id = weaponOutlookData.fashion_id > 0 ? weaponOutlookData.fashion_id : weaponOutlookData.cfg_id;
            Config.Goodscfg goodscfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
            if (goodscfg != null)
            {
                WeaponAssetLoader.SetAsset(goodscfg.panelResId);
            }
        }
    }

    public void ShowFashionInfo()
    {
        // Orders the cached configs into buckets by WingFashionItem.GetIndex 1, 2, 3 and then 4,
        // keeping source order within each bucket. Configs with any other index are left out. For
        // example, indexes [3,1,2,1] give both 1s, then the 2, then the 3. The list is then
        // filled, infoCfg is reselected and the arrows are updated.
        var fashionList = ManagerTemplate<WingManager>.instance.CachedWingFashionCfgs;
        var list = new List<Config.WingFashionCfg>();
        Action<List<Config.WingFashionCfg>, List<Config.WingFashionCfg>, int> sortFunc = (List<Config.WingFashionCfg> mListSrc, List<Config.WingFashionCfg> mListDst, int iPos) =>
        {
            for (int i = 0, length = mListDst.Count; i < length; i++)
            {
                Config.WingFashionCfg cfg = mListDst[i];
                if (WingFashionItem.GetIndex(mListDst[i]) == iPos)
                {
                    mListSrc.Add(cfg);
                }
            }
        };
        sortFunc(list, fashionList, 1);
        sortFunc(list, fashionList, 2);
        sortFunc(list, fashionList, 3);
        sortFunc(list, fashionList, 4);
        InitScrollViewDataLit(list);
        SetSelectFahionCfg(infoCfg);
        ShowUpDown();
    }

    /// <summary>
    /// When the scroll view already holds items, each config is written into its matching item and
    /// nothing else changes. Otherwise one item is built per config, the minimum visible count is
    /// fixed at 5, and the view is initialized. The saved selection is then reapplied through
    /// SetSelectFahionCfg after infoCfg is cleared.
    /// </summary>
    private void InitScrollViewDataLit(List<Config.WingFashionCfg> fashionList)
    {
        if (loopScrollView.mListData != null && loopScrollView.mListData.Count > 0)
        {
            for (int i = 0, length = fashionList.Count; i < length; i++)
            {
                UpdateScrollView(fashionList[i]);
            }
            return;
        }
        List<LoopScrollViewItemData> mListData = new List<LoopScrollViewItemData>();
        Config.WingFashionCfg selectCfgTemp = null;
        for (int i = 0; i < fashionList.Count; i++)
        {
            selectCfgTemp = fashionList[i];
            bool isActive = false;
            // Only without a selection: the worn fashion is chosen, or the first item when
            // WingInfo.fashion is 0. If a fashion is worn but absent from the list, infoCfg stays
            // null.
            if (infoCfg == null)
            {
                if (ManagerTemplate<WingManager>.instance.WingInfo.fashion == selectCfgTemp.id)
                {
                    infoCfg = selectCfgTemp;
                    isActive = true;
                }
                else if (ManagerTemplate<WingManager>.instance.WingInfo.fashion == 0)
                {
                    if (i == 0)
                    {
                        infoCfg = selectCfgTemp;
                        isActive = true;
                    }
                }
            }
            else
            {
                // With an existing selection, only the item equal to infoCfg is marked.
                isActive = (infoCfg == selectCfgTemp);
            }

            WingScrollViewData ItemData = new WingScrollViewData();
            ItemData.SetData(selectCfgTemp);
            ItemData.SetActive(isActive);

            mListData.Add(ItemData);
        }

        loopScrollView.SetIsDisableSpringPanel(true);
        loopScrollView.SetItemMinNum(5);
        loopScrollView.Init(mListData, OnScrollViewItemInit);
        if (infoCfg != null)
        {
            Config.WingFashionCfg cfg = infoCfg;
            infoCfg = null;
            SetSelectFahionCfg(cfg);
        }
    }

    public void UpdateScrollView(Config.WingFashionCfg cfg)
    {
        // Replaces the stored config of the item whose id matches cfg. The callback returns 0 for
        // that item and -1 for the others, and passes no widget update callback.
        loopScrollView.UpdateData(
            (LoopScrollViewItemData _data) =>
            {
                WingScrollViewData data = (WingScrollViewData)_data;

                if (data.GetData().id == cfg.id)
                {
                    data.SetData(cfg);
                    return 0; //表示覆盖的是自己
                }
                else
                {
                    return -1; //表示其他的
                }
            },
            false, null);
    }
    public void UpdateScrollViewSelect(Config.WingFashionCfg cfg)
    {
        // Marks the item with cfg's id as selected and clears the flag on every other item. Every
        // item returns 0, and OnScrollViewItemInitUpdate pushes each flag to its widget.
        loopScrollView.UpdateData(
            (LoopScrollViewItemData _data) =>
            {
                WingScrollViewData data = (WingScrollViewData)_data;

                if (data.GetData().id == cfg.id)
                {
                    data.SetData(cfg);
                    data.SetActive(true);
                    return 0; //表示覆盖的是自己
                }
                else
                {
                    data.SetActive(false);
                    return 0; //表示其他的
                }
            },
            true, OnScrollViewItemInitUpdate);
    }

    private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        // Fills a widget with its item's config and selection flag when the list is initialized.
        WingScrollViewData data = (WingScrollViewData)_data;
        WingScrollView widget = item.mWidget.GetComponent<WingScrollView>();
        widget.SetData(data.GetData(), data.GetActive());
    }

    private void OnScrollViewItemInitUpdate(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        // Updates only the widget's selection state, leaving its other content as set at
        // initialization.
        WingScrollViewData data = (WingScrollViewData)_data;
        WingScrollView widget = item.mWidget.GetComponent<WingScrollView>();
        widget.UpdateActive(data.GetActive());
    }

    /// <summary>
    /// Set in SetSelectFahionCfg: true when the shown cost goods is a currency, false when it is an
    /// item.
    /// </summary>
    private bool isCurrency;
}
