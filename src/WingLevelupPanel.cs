/*
 * Drives the wing feature's screens. WingLevelupPanel shows the current wing's stars, power, cost
 * and per-attribute points, and sends practice requests for the selected point. Once the star
 * count reaches starsPerId and a next stage exists, it hands the view to WingUpgradeStage. While
 * enabled it redraws whenever WING_DATA_UPDATE fires, reading WingManager.instance.WingInfo and
 * its configs each time, and its display and request code share hasNum, needCostNum,
 * selectPropertyIndex and LastStar. WingPanel builds the tabs hosting that panel and the fashion
 * panel, and WingUpPanel can repeat upgrade notifications on a timer for WingCommand to forward to
 * WingProxy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using static PlayerData;

public class WingLevelupPanel : UIViewBase
{
    public UIButton WingMetarialButton;
    public UISprite UseMaterialSprite;
    public GameObject powerValue;

    public UILabel txtOneTimeCostLabel;

    public TextureAssetLoader BodyAssetLoader;       // 身体部分皮肤
    public TextureAssetLoader WeaponAssetLoader;     // 武器部分皮肤
    public UILabel txtWingName;
    public UILabel txtPower;
    public UILabel txtActiveLv;
    public UIButton btnLevelup;
    public UIButton btnOneKeyLevelup;
    public UIButton btnActive;
    public UISprite imgJieji;

    public NewRideStarsPoints starParent;

    public GameObject objLevelUp;
    public GameObject objActive;

    public UIGrid grid;

    public TextureAssetLoader wingLoader;

    public GameObject tempPropertyItem;
    public GameObject levelUpEffect;
    public GameObject maxLevel;
    public WingUpgradeStageCtrl WingUpgradeStage;

    /// <summary>
    /// Digit sprites for the power value, one per decimal position, collected once on the first
    /// ShowWingInfo call.
    /// </summary>
    private List<UISprite> _powerImgs = new List<UISprite>();

    /// <summary>
    /// Parallel to propertyItems: index i in both lists is the same row. Rows are reused across
    /// refreshes, and new ones are cloned only when WingInfo has more points than before.
    /// </summary>
    private List<GameObject> propertyItemList = new List<GameObject>();
    private List<PropertyItem> propertyItems = new List<PropertyItem>();

    /// <summary>
    /// One-based index of the selected point, since LevelUp reads point[selectPropertyIndex - 1].
    /// -1 means nothing is selected, and LevelUp then does nothing.
    /// </summary>
    private int selectPropertyIndex = -1;
    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so this flag keeps that first
    /// OnEnable from drawing before Start does.
    /// </summary>
    private bool _firstInit = true;

    /// <summary>
    /// Written by _ShowPanel and read by LevelUp. After the currency fallback in _ShowPanel they
    /// hold currency amounts rather than item counts.
    /// </summary>
    private int needCostNum, hasNum;
    /// <summary>
    /// Star count the panel was built for. LevelUp and SelectItem do nothing while it differs from
    /// WingInfo.star, and SkipToUpgrade resets it to 0.
    /// </summary>
    public int LastStar;
    /// <summary>
    /// Set by ShowProperty when the switch to the upgrade stage is postponed because a row is still
    /// processing. While it is true, LevelUp sends nothing.
    /// </summary>
    public bool UpgradeFlag = false;
    /// <summary>
    /// Set by SkipToUpgrade so that the next ShowProperty replays the level-up effect once and then
    /// clears it.
    /// </summary>
    public bool BeenUpgrade;
    /// <summary>
    /// True after enabling and after SkipToUpgrade. ShowProperty clears it after starting effects
    /// on every row, and SkipToUpgrade uses it to skip the effect.
    /// </summary>
    private bool _firstOpen;
    // Use this for initialization
    void Start()
    {
        // WingInfo can still be null here, in which case LastStar keeps its default of 0.
        if (WingManager.instance.WingInfo != null)
            LastStar = WingManager.instance.WingInfo.star;
        Pool.GetComponent<UIEventListener>(btnLevelup).onClick = OnClickLevelup;
        Pool.GetComponent<UIEventListener>(btnOneKeyLevelup).onClick = OnClickOnekeyLevelup;
        Pool.GetComponent<UIEventListener>(btnActive).onClick = OnClickActive;
        Pool.GetComponent<UIEventListener>(WingMetarialButton).onClick = OnClickWingMetarailButton;

        _firstInit = true;
        WingUpgradeStage.FirstInit();
        ShowWingInfo();
        _firstInit = false;
    }

    private void OnClickWingMetarailButton(GameObject go)
    { 
        // The sprite name doubles as the goods id, so it must be a numeric string or
        // Convert.ToInt32 throws. _ShowPanel sets it to the cost item or the fallback currency.
        int specialId = Convert.ToInt32(UseMaterialSprite.spriteName);
        CloseParam closeparam = new CloseParam();
        closeparam.name = "UI/Prefab/Wing/WingNewPanel";
        TipsManager.ShowMaterialOutPutPanel(specialId, closeparam);
    }
    #region 事件优化
    void OnEnable()
    {
        base.OnEnable();
        _firstOpen = true;
        // On first activation this is skipped and Start draws instead. Later enables redraw here.
        if (!_firstInit)
            ShowWingInfo();
        _ShowPanel();
        // Runs only once rows exist, because ShowProperty reads WingInfo without a null check.
        if (propertyItems.Count > 0)
            ShowProperty();
        grid.Reposition();
        // Paired with the removal in OnDisable, so data updates redraw only while the panel is
        // active.
        EventManager.instance.AddEventListener(WingManager.instance, WingNotes.WING_DATA_UPDATE, OnUpdatePanel);
    }
    void OnDisable()
    {
        // Leaves the effect object inactive, so the next SetActive(false)/SetActive(true) pair
        // replays it from the start.
        levelUpEffect.SetActive(false);
        EventManager.instance.RemoveEventListener(WingManager.instance, WingNotes.WING_DATA_UPDATE, OnUpdatePanel);
    }

    void OnUpdatePanel(params object[] args)
    {
        ShowWingInfo();
    }
    /// <summary>
    /// Stores the one-based point index and redraws the header and cost. It does not change any
    /// row's highlight.
    /// </summary>
    public void SetSelectIndex(int index)
    {
        selectPropertyIndex = index;

        NetProtocol.WingGetResp winginfo = WingManager.instance.WingInfo;
        if (winginfo != null)
        {
            Config.Wingcfg cfg = WingManager.instance.GetWingcfg(winginfo.cfg_id);
            Config.WingFashionCfg fashioncfg = WingManager.instance.GetWingFashionCfg(winginfo.fashion);
            _ShowPanel(winginfo, cfg, fashioncfg);

        }

    }
    #endregion
    void OnClickActive(GameObject go)
    {

    }

    void OnClickOnekeyLevelup(GameObject go)
    {
        // A null result means no VIP level is configured for this privilege, and the player is
        // shown a configuration error instead of a request being sent.
        int? vipLv = VipManager.instance.GetVipPrivilegeAvailableLevel(35);

        string s;
        if (vipLv == null)
        {
            s = "数据配置错误，无法找到功能开启VIP等级";
            JumpVIPPanel.Show(s,null);
            return;
        }

        CloseParam closeparam = new CloseParam();
        closeparam.name = "UI/Prefab/Wing/WingNewPanel";
        closeparam.funEx = "0";
        if (vipLv.Value > PlayerManager.me.vip)
        {
            s = OTManager.instance.GetOT("vip_too_low_for_function", new string[] { "一键培养翅膀" }) + '\n' +  OTManager.instance.GetOT("level_up_vip_to_activate_function", new string[] { vipLv.Value.ToString() });
            JumpVIPPanel.Show(s, closeparam);
            return;
        }

        // Type 1 marks the one-key request. The single-step button passes 0.
        LevelUp(1);
    }

    void OnClickLevelup(GameObject go)
    {
        LevelUp(0);
    }

    /// <summary>
    /// Checks run in order: a postponed stage switch, a star change since the panel was built, and
    /// no selection. Then, while star &lt; pointsPerStar.Count, it checks the cap: with star 2 and
    /// pointsPerStar[2].point 5, a selected point at lv 5 only shows a tip. Otherwise, if the
    /// cached stock covers the cost, the request is sent; if not, the material source panel opens.
    /// </summary>
    void LevelUp(byte type)
    {
        if (UpgradeFlag)
            return;
        if (LastStar != WingManager.instance.WingInfo.star)
            return;
        if (selectPropertyIndex == -1)
            return;

        NetProtocol.WingGetResp winginfo = WingManager.instance.WingInfo;
        Config.Wingcfg cfg = WingManager.instance.GetWingcfg(winginfo.cfg_id);
        // Past the last configured star entry, no per-point cap is checked here.
        if (winginfo.star < cfg.pointsPerStar.Count)
        {
            Config.WingPoint winpoint = cfg.pointsPerStar[winginfo.star];
            if (winginfo.point[selectPropertyIndex - 1].lv >= winpoint.point)
            {
                TipsManager.ShowTip("已经升级到最高等级！");
                return;
            }
        }
        if (needCostNum <= hasNum)
        {
            NetProtocol.WingPracticeReq info = new WingPracticeReq();
            info.type = type;
            // The one-based index is sent as is, truncated to a byte.
            info.index = (byte)selectPropertyIndex;
            // When _ShowPanel fell back to the second cost condition, this sends that currency's
            // goods id.
            info.item = Convert.ToInt32(UseMaterialSprite.spriteName);
            MusicManager.instance.furnaceSuccinctMusic();
            ProtocolManager.instance.SendMessage(CommandCode.WING_PRACTICE_REQ, info);
            // Both buttons stay disabled until a data update re-enables them: ShowProperty
            // and SkipToUpgrade each re-enable both.
            btnOneKeyLevelup.isEnabled = false;
            btnLevelup.isEnabled = false;
        }
        else
        {
            int specialId = Convert.ToInt32(UseMaterialSprite.spriteName);
            CloseParam closeparam = new CloseParam();
            closeparam.name = "UI/Prefab/Wing/WingNewPanel";
            TipsManager.ShowMaterialOutPutPanel(specialId, closeparam);
        }

    }
    private void ShowWingInfo()
    {
        NetProtocol.WingGetResp info = WingManager.instance.WingInfo;
        if (info == null)
            return;
        Config.Wingcfg cfg = WingManager.instance.GetWingcfg(info.cfg_id);
        Config.WingFashionCfg fashioncfg = WingManager.instance.GetWingFashionCfg(info.fashion);

        if (info == null || cfg == null)
        {
            JZLog.LogError("winginfo cfg or info error", string.Empty);
            return;
        }
        starParent.SetStar(info.star);
        // The final stage (nextId 0) with every star filled hides both level buttons and shows the
        // max marker. Nothing here shows them again.
        if (cfg != null && cfg.nextId == 0 && info.star >= cfg.starsPerId)
        {
            btnLevelup.gameObject.SetActive(false);
            btnOneKeyLevelup.gameObject.SetActive(false);
            maxLevel.gameObject.SetActive(true);
        }
        if (_powerImgs.Count == 0)
        {
            for (var i = 0; i < 7; i++)
            {
                // Children of powerValue must be named "1" to "7", one for each digit position.
                _powerImgs.Add(UIUtil.GetChildByName<UISprite>(powerValue, (i + 1).ToString()));
            }
        }

        string powerStr = info.power.ToString();

        // For power 12345, sprites 1 to 5 show JS_11 to JS_15 and sprites 6 and 7 are hidden.
        // Digits past the seventh are not drawn.
        for (var i = 0; i < _powerImgs.Count; i++)
        {
            if (i < powerStr.Length)
            {
                _powerImgs[i].gameObject.SetActive(true);
                _powerImgs[i].spriteName = "JS_1" + powerStr[i];
            }
            else
            {
                _powerImgs[i].gameObject.SetActive(false);
            }
        }

        _ShowPanel(info, cfg, fashioncfg);
        // Row refresh comes after the header, and it may switch the view to the upgrade stage.
        ShowProperty(info, cfg);

        #region 换装
        NetProtocol.OutlookPopertyList fashion = PlayerManager.PlayerVO.GetOutLook(OutlookProperty.OUTLOOK_PROPERTY_CLOTHES);
        if (fashion != null)
        {
            // A fashion_id of 0 or below falls back to the base cfg_id. If that is also 0, the
            // career's default body resource is used.
            long id = fashion.fashion_id <= 0 ? fashion.cfg_id : fashion.fashion_id;
            if (id == 0)
            {
                // Warrior, mage, and any other career each map to their own default resource.
                string resourceId = PlayerManager.me.career == ConfigGroup.CAREER_WARRIOR ? "p_101100011" 
                    : PlayerManager.me.career == ConfigGroup.CAREER_MAGE ? "p_101200012" : "p_101300012";
                BodyAssetLoader.SetAsset(resourceId);
            }
            else
            {
                Config.Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(id);
                if (goodsCfg != null)
                {
                    BodyAssetLoader.SetAsset(goodsCfg.panelResId);
                }
            }
        }
        else
        {
            string resourceId = PlayerManager.me.career == ConfigGroup.CAREER_WARRIOR ? "p_101100011"
                    : PlayerManager.me.career == ConfigGroup.CAREER_MAGE ? "p_101200012" : "p_101300012";
            BodyAssetLoader.SetAsset(resourceId);
        }

        NetProtocol.OutlookPopertyList weapon = PlayerManager.PlayerVO.GetOutLook(OutlookProperty.OUTLOOK_PROPERTY_WEAPON);
        // With no weapon outlook, WeaponAssetLoader keeps whatever it showed before.
        if (weapon != null)
        {
            long id = weapon.fashion_id <= 0 ? weapon.cfg_id : weapon.fashion_id;
            Config.Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(id);
            if (goodsCfg != null)
            {
                    WeaponAssetLoader.SetAsset(goodsCfg.panelResId);
            }
        }
        #endregion
    }


    /// <summary>
    /// Replays the effect by toggling it off and on, except when the panel has just opened. It
    /// resets LastStar to 0, so LevelUp and SelectItem stay idle until it matches WingInfo.star
    /// again. It also re-enables the buttons LevelUp disabled before handing control to the stage
    /// view.
    /// </summary>
    public void SkipToUpgrade(Config.Wingcfg wingCfg,  NetProtocol.WingGetResp wingInfo)
    {
        if (!_firstOpen)
        {
            levelUpEffect.SetActive(false);
            levelUpEffect.SetActive(true);
        }
        BeenUpgrade = true;
        LastStar = 0;
        btnOneKeyLevelup.isEnabled = true;
        btnLevelup.isEnabled = true;
        _firstOpen = true;
        WingUpgradeStage.InitUpgradeStatePanel(wingCfg, wingInfo);
        return;
    }
    private void ShowProperty(NetProtocol.WingGetResp wingInfo=null,Config.Wingcfg wingcfg=null)
    {
        if (wingInfo == null)
            wingInfo = WingManager.instance.WingInfo;
        if (wingcfg == null)
            wingcfg = WingManager.instance.GetWingcfg(wingInfo.cfg_id);
        // Switches to the upgrade stage only when all stars of this stage are filled, upgrade
        // conditions exist and a next stage exists. If any row is still processing, it sets
        // UpgradeFlag and skips this refresh.
        if (wingInfo.star == wingcfg.starsPerId && wingcfg.upgradeCond.Count > 0 && wingcfg.nextId != 0)
        {
            if (HasProcessingItem())
            {
                UpgradeFlag = true;
                return;
            }
            SkipToUpgrade(wingcfg, wingInfo);
            return;
        }
        
        if (BeenUpgrade)
        {
            levelUpEffect.SetActive(false);
            levelUpEffect.SetActive(true);
            BeenUpgrade = false;
        }
        // Hides the material button once the final stage is fully starred.
        if (wingInfo.star == wingcfg.starsPerId && wingcfg.nextId == 0)
        {
            WingMetarialButton.gameObject.SetActive(false);
        }

        WingUpgradeStage.Reset();

        GameObject item = null;
        // The template is active only while cloning, so new rows start active, and it is switched
        // off again at the end.
        tempPropertyItem.SetActive(true);
        
        int tmpSelect = 0;
        int configCount = wingcfg.pointsPerStar.Count;
        // The star index is clamped to the last entry: with 5 entries and star 5, entry 4 gives
        // the cap.
        Config.WingPoint point = wingInfo.star >= configCount ? wingcfg.pointsPerStar[configCount - 1] : wingcfg.pointsPerStar[wingInfo.star];
        int nullCount = 0;
        for (int i = 0; i < wingInfo.point.Length; i++)
        {
            // Attributes are looked up per point level, and attrs is indexed by the point's
            // position i.
            Config.WingAttrsCfg attrCfg = WingManager.instance.GetWingAttrsCfg(wingInfo.cfg_id, wingInfo.star, wingInfo.point[i].lv);
            if (i < propertyItemList.Count)
            {
                item = propertyItemList[i];
            }
            else
            {
                item = NGUITools.AddChild(grid.gameObject, tempPropertyItem);
                propertyItemList.Add(item);
                propertyItems.Add(item.GetComponent<PropertyItem>());
            }
            PropertyItem propertyItem = item.GetComponent<PropertyItem>();
            if (wingInfo.point[i].lv == 0)
                nullCount += 1;
            propertyItem.SetInfo(attrCfg.attrs[i],wingInfo.point[i],i);
            // tmpSelect becomes the one-based index of the first point below the cap, or stays 0
            // if all are capped. For levels [3,3,1] with cap 3 it is 3.
            if (wingInfo.point[i].lv < point.point && tmpSelect==0)
                tmpSelect = i + 1;
        }
        btnLevelup.isEnabled = true;
        btnOneKeyLevelup.isEnabled = true;


        // Effects start on every row on first open or when any point has a level. Otherwise, with
        // every point at zero, only the first row whose progress is incomplete plays.
        if (_firstOpen || nullCount != propertyItemList.Count)
        {
            for (var i = 0; i < propertyItemList.Count; i++)
                propertyItems[i].ArrangeEffectAndStart();
            _firstOpen = false;
        }
        else
        {
            for (int i = 0; i < propertyItems.Count; i++)
            {
                var propertyItem = propertyItems[i];
                // This relies on progress text of the form "x/y". With no '/' the progressParts[1] access
                // throws.
                var progressParts = propertyItem.txtProgress.text.Split('/');
                if (progressParts[0] != progressParts[1])
                {
                    propertyItem.ArrangeEffectAndStart();
                    break;
                }
            }
        }

        // Selection is deferred through DelayCallManager. SelectItem re-reads WingInfo when it
        // runs and does nothing if the star has changed.
        DelayCallManager.Instance().AddDelay((msg) => SelectItem(nullCount,tmpSelect), null, 1, true, false, true);

        tempPropertyItem.SetActive(false);
        grid.Reposition();
    }
    /// <summary>
    /// With a valid selection and every point at zero, it selects point 1. Otherwise it steps
    /// forward, wrapping, at most once per row, until it finds a point below the cap: with a cap of
    /// 2, levels [2,2,1] and selection 1, it ends on 3. An invalid selection uses tempSelect
    /// instead. Nothing is selected once star reaches the configured star count.
    /// </summary>
    public void SelectItem(int nullCount, int tempSelect)
    {
        NetProtocol.WingGetResp wingInfo = WingManager.instance.WingInfo;
        if (LastStar != wingInfo.star)
            return;
        Config.Wingcfg wingcfg = WingManager.instance.GetWingcfg(wingInfo.cfg_id);
        int configCount = wingcfg.pointsPerStar.Count;
        Config.WingPoint point = wingInfo.star >= configCount ? wingcfg.pointsPerStar[configCount - 1] : wingcfg.pointsPerStar[wingInfo.star];

        if (wingInfo.star < configCount)
        {
            if (selectPropertyIndex>0 && selectPropertyIndex <= propertyItemList.Count)
            {
                if (nullCount == propertyItemList.Count)
                    selectPropertyIndex = 1;
                else
                {
                    for (int i = 0; i < propertyItemList.Count; i++)
                    {
                        if (wingInfo.point[selectPropertyIndex - 1].lv < point.point)
                            break;
                        selectPropertyIndex++;
                        if (selectPropertyIndex>propertyItemList.Count)
                            selectPropertyIndex = 1;
                    }
                }
                
                propertyItems[selectPropertyIndex - 1].SetSelect(true);
            }
            else
            {
                propertyItems[tempSelect - 1].SetSelect(true);
            }
        }
    }

    /// <summary>
    /// Asks every row to refresh after a delay. Once the final stage has passed its configured
    /// stars, every progress bar is also forced full.
    /// </summary>
    public void ItemBalanceTrigger()
    {
        for (var i = 0; i < propertyItemList.Count; i++)
        {
            propertyItems[i].DelayUpdateInfo();
            if (WingManager.instance.GetWingcfg(WingManager.instance.WingInfo.cfg_id).pointsPerStar.Count <= WingManager.instance.WingInfo.star && WingManager.instance.GetWingcfg(WingManager.instance.WingInfo.cfg_id).nextId == 0)
            {
                propertyItems[i].progress.value = 1;
            }
        }
    }

    /// <summary>
    /// ShowProperty uses this to postpone the stage switch until no row is processing.
    /// </summary>
    public bool HasProcessingItem()
    {
        for (int i = 0; i < propertyItems.Count; i++)
        {
            if (propertyItems[i].Processing)
                return true;
        }
        return false;
    }

    public void SetSelect()
    {
        for (int i = 0; i < propertyItems.Count; i++)
        {
            // A row's thumb is shown while it is toggled on or still processing.
            propertyItems[i].Thumb.SetActive(propertyItems[i].toggleSelect.value || propertyItems[i].Processing);
        }
    }

    /// <summary>
    /// Missing arguments are fetched from WingManager. Nothing is drawn without both WingInfo and
    /// its config.
    /// </summary>
    private void _ShowPanel(NetProtocol.WingGetResp wingInfo = null, Config.Wingcfg wingcfg = null,Config.WingFashionCfg wingFashionCfg=null)
    {
        if (wingInfo == null)
            wingInfo = WingManager.instance.WingInfo;
        if (wingcfg == null && wingInfo!= null)
            wingcfg = WingManager.instance.GetWingcfg(wingInfo.cfg_id);
        if (wingFashionCfg == null && wingInfo != null)
            wingFashionCfg = WingManager.instance.GetWingFashionCfg(wingInfo.fashion);
        if (wingInfo == null || wingcfg == null)
            return ;
        imgJieji.spriteName = "CB_" + wingcfg.lv + "jie";
        // upCond must have at least one entry, since the first one is the default cost item.
        UseMaterialSprite.spriteName = ItemManager.instance.GetGoodsSpriteName(wingcfg.upCond[0].goodsId);
        if (wingFashionCfg!=null)
        {
            wingLoader.SetAsset(wingFashionCfg.resourceBig);
            txtWingName.text = wingFashionCfg.name;
        }
        else
        {
            wingLoader.SetAsset("p_100");
            txtWingName.text = wingcfg.name;
        }
        needCostNum = wingcfg.upCond[0].num;
        hasNum = ItemManager.instance.SpecifyItemCount(wingcfg.upCond[0].goodsId);
        string color="[a3bed1]";
        // If items fall short and a second condition exists that the player's currency covers, the
        // label, the sprite and LevelUp all switch to it. For example, needing 10 items with 3
        // owned, but 500 currency against a cost of 200, shows 500/200 in the normal colour.
        if (hasNum < needCostNum)
        {
            color = "[ff4848]";
            if (wingcfg.upCond.Count > 1)
            {
                int num = PlayerManager.instance.GetCurrencyNum(wingcfg.upCond[1].goodsId);
                int conum = wingcfg.upCond[1].num;
                if (num >= conum)
                {
                    hasNum = num;
                    needCostNum = conum;
                    color = "[a3bed1]";
                    UseMaterialSprite.spriteName = ItemManager.instance.GetGoodsSpriteName(wingcfg.upCond[1].goodsId);
                }
            }
        }
        txtOneTimeCostLabel.text = color + CurrencyUtil.GetCurrencyNum(hasNum,true,false,true) + "[-][a3bed1]/" + needCostNum;
        // While the upgrade stage is showing, the level and activation sections are left
        // untouched.
        if (WingUpgradeStage.gameObject.activeSelf)
            return;
        // The wing's required player level decides between the level-up controls and the
        // activation prompt.
        if (wingcfg.reqPlayerLv <= PlayerManager.me.lv)
        {
            objLevelUp.SetActive(true);
            objActive.SetActive(false);
        }
        else
        {
            txtActiveLv.text = "Lv" + wingcfg.reqPlayerLv + "激活";
            objLevelUp.SetActive(false);
            objActive.SetActive(true);
        }
    }
}

public class WingPanel : Panel
{
    public GameObject btnTmplet;
    public UIGrid btnGrid;
    public GameObject viewCon;
    public GameObject cloneTmplet;
    /// <summary>
    /// btnNameList, btnViewPathList and redPointIds are parallel arrays, and index i of each
    /// describes the same tab.
    /// </summary>
    private string[] btnNameList = { "升级", "幻化"};
    private string[] btnViewPathList = { "UI/Prefab/Wing/WingLevelupPanel", "UI/Prefab/Wing/WingFashionPanel" };
    private List<UIButton> btnList = new List<UIButton>();
    private List<GameObject> viewList = new List<GameObject>();
    private string[] redPointIds = { "OS_WING_LEVEL_UP", "OS_WING_FASION" };
    protected override void _OnEnable()
    {
        for (int i = 0; i < btnNameList.Length; i++)
        {

            GameObject tempBtn = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
            UIButton btn = tempBtn.GetComponent<UIButton>();
            btn.SetButtonLabel(btnNameList[i]);
            RedPointManager.instance.bindView(redPointIds[i], btn.hint);
            btnList.Add(btn);
            GameObject tempView = NGUITools.AddChild(viewCon, cloneTmplet);
            // Each tab's view is a ClonePrefab given its prefab path, and toggling the button
            // activates that view.
            tempView.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[i];
            tempBtn.GetComponent<UIToggledObjects>().activate.Add(tempView);
            viewList.Add(tempView);
        }

        // Tab 1 is the fashion tab. Clicking it refreshes the fashion red point through
        // WingManager.
        RedPointManager.instance.openOnceState(btnList[1].hint.id);
        Pool.GetComponent<UIEventListener>(btnList[1]).onClick = delegate (GameObject go)
        {
            WingManager.instance._UpdateWingFasionRedPoint(true);
        };
        
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);
        btnGrid.Reposition();
        // The first tab is selected when the panel opens.
        ToggleActive(0);
    }

    private void ToggleActive(int index)
    {
        if (index < btnList.Count)
        {
            btnList[index].GetComponent<UIToggle>().value = true;
        }
    }

    public override void _FunPanel(string funType)
    {
        // funType must be a decimal tab index, or int.Parse throws. Indexes past the last tab are
        // ignored.
        int index = int.Parse(funType);
        if (index < btnList.Count)
        {
            btnList[index].GetComponent<UIToggle>().value = true;
        }
    }
}

public class WingScene : Scene
{
    public Transform birthPos;  // 翅膀站立位置
}

public class WingUpPanel : Panel
{
    public UIButton closeButton;
    public UIButton UGButton;
    public UIButton AutoUGButton;
    public UIButton StopAutoUGButton;
    public UILabel curwingname;
    public UILabel nextwingname;
    public UILabel curwingpower;
    public UILabel nextwingpwoer;

    public UISprite winglooks;

    public UISlider wingupProgressBar;
    public List<UILabel> curPropertyList= new List<UILabel>();
    public List<UILabel> nextPropertyList = new List<UILabel>();
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeButton).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(UGButton).onClick = OnClickUpgrade;
        Pool.GetComponent<UIEventListener>(AutoUGButton).onClick = OnClickAutoUpgrade;
        Pool.GetComponent<UIEventListener>(StopAutoUGButton).onClick = OnClickCancelAutoUG;
    }

    private void OnClickCancelAutoUG(GameObject go)
    {
        CancelAutoUG();
    }

    private void CancelAutoUG()
    {
        UGButton.gameObject.SetActive(true);
        AutoUGButton.gameObject.SetActive(true);
        StopAutoUGButton.gameObject.SetActive(false);
        // CancelInvoke with no arguments stops every Invoke scheduled on this component, including
        // the repeating RequestUpgrade.
        CancelInvoke();
    }

    private void OnClickAutoUpgrade(GameObject go)
    {
        StartAutoUG();
    }

    private void StartAutoUG()
    {
        UGButton.gameObject.SetActive(false);
        AutoUGButton.gameObject.SetActive(false);
        StopAutoUGButton.gameObject.SetActive(true);
        // Calls RequestUpgrade at once and then every 1.5 seconds until CancelAutoUG runs.
        InvokeRepeating("RequestUpgrade", 0, 1.5f);
    }

    void OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification(WingNotes.WING_SHOW_UG_PANEL, false);
        Facade.Instance.SendNotification("ROLE_SHOW_PANEL");
    }

    void OnClickUpgrade(GameObject go)
    {
        // Sends a notification named WingCommand.NAME with type WING_UPGRADE, which WingCommand
        // routes by type to WingProxy.
        Facade.Instance.SendNotification(WingCommand.NAME, null, WingNotes.WING_UPGRADE);
    }

    
    private void RequestUpgrade()
    {
        // Auto upgrading goes on only while the player holds this specific item. Once it is gone,
        // the buttons are restored.
        if (ItemManager.instance.SpecifyItem(1080004L) != null)
        {
            Facade.Instance.SendNotification(WingCommand.NAME, null, WingNotes.WING_UPGRADE);
        }
        else
        {
            CancelAutoUG();
        }
    }

    protected override void _OnDisable()
    {
        // Disabling the panel always stops auto upgrading.
        CancelAutoUG();
    }
}

public class WingCommand : SimpleCommand
{
    public static string NAME = "WingCommand";

    public override void Execute(INotification notification)
    {
        WingProxy proxy = Facade.RetrieveProxy(WingProxy.NAME) as WingProxy;

        // Dispatches on the notification's Type, not its Name. Only WING_UPGRADE does anything
        // here, passing the body to WingProxy.UpgradeWing.
        switch (notification.Type)
        {
            case WingNotes.WING_ACTIVE_WING:
                break;
            case WingNotes.WING_UPGRADE:
                proxy.UpgradeWing(notification.Body);
                break;
            case WingNotes.WING_NEW_ACTIVE_WING:
                break;
            case WingNotes.WING_NEW_REQ_UPGRADE:
                break;
            case WingNotes.WING_NEW_REQ_ONCEUP:
                break;
            case WingNotes.WING_NEW_REQ_WARE_WING:
                break;
        }
    }
}

public class WingMediator : Mediator
{
    public static string NAME = "WingMediator";

    public WingMediator(object data)
        : base(NAME)
    {
    }

    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        List<string> res = new List<string>();
        res.Add(WingNotes.WING_DATA_UPDATE);
        res.Add(WingNotes.WING_CHOOSE_ACTIVE_WING);
        res.Add(WingNotes.WING_CHOOSE_UPGRADE_WING);
        return res;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case WingNotes.WING_CHOOSE_ACTIVE_WING:
                break;
            case WingNotes.WING_CHOOSE_UPGRADE_WING:
                break;
        }
    }

    public override void OnRegister()
    {
        // Paired with the removal in OnRemove, so the listener lives only while the mediator is
        // registered.
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_PLAYER_GOODS_UPDATE_RESP, WingHintRs);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_PLAYER_GOODS_UPDATE_RESP, WingHintRs);
    }

    void WingHintRs(params object[] args)
    {
        int state = (int)args[0];
        if (state == 0)
        {
            NetProtocol.GoodsPlayerGoodsUpdateResp goodsUpdateResp = args[1] as NetProtocol.GoodsPlayerGoodsUpdateResp;
            if (goodsUpdateResp != null)
            {
            }
        }
    }
}


public class WingModule : BaseModule
{
    public WingModule() : base(null)
    {
    }

    override protected void _Start()
    {
        // Registers the proxy, mediator and command together. _Dispose removes the same three by
        // name.
        facade.RegisterProxy(new WingProxy());
        facade.RegisterMediator(new WingMediator(_data));
        facade.RegisterCommand(WingCommand.NAME, typeof(WingCommand));
    }

    override protected void _Dispose()
    {
        facade.RemoveProxy(WingProxy.NAME);
        facade.RemoveMediator(WingMediator.NAME);
        facade.RemoveCommand(WingCommand.NAME);
    }
}


// 翅膀升级
public class WingNotes
{
    public const string WING_SHOW_UG_PANEL = "WING_SHOW_UG_PANEL";      // 显示升级面板
    
    public const string WING_ACTIVE_WING = "WING_ACTIVE_WING";          // 激活翅膀
    public const string WING_ACTIVE_WING_FAIL = "WING_ACTIVE_WING_FAIL";         // 激活翅膀失败的情况下重置NGUI
    /// <summary>
    /// WingLevelupPanel listens for this on WingManager through EventManager, and WingMediator
    /// lists it among its interests.
    /// </summary>
    public const string WING_DATA_UPDATE = "WING_DATA_UPDATE";          // 翅膀的数据更新
    public const string WING_UPGRADE = "WING_UPGRADE";                  // 升级翅膀
    public const string WING_PROGRESS_UPDATE = "WING_PROGRESS_UPDATE";  // 翅膀进度更新
    public const string WING_CHOOSE_ACTIVE_WING = "WING_CHOOSE_ACTIVE_WING";    // 选择翅膀激活
    public const string WING_CHOOSE_UPGRADE_WING = "WING_CHOOSE_UPGRADE_WING";  // 选择翅膀升级
    public const string WING_LIST_UPDATED = "WING_LIST_UPDATED";		        // 翅膀列表刷新
    public const string WING_NEW_PREVIEW_UPDATE = "WING_NEW_PREVIEW_UPDATE";
    public const string WING_NEW_ACTIVE_WING = "WING_NEW_ACTIVE_WING";         // 激活翅膀
    public const string WING_QUERY_PROPERTY_RESP = "WING_QUERY_PROPERTY_RESP"; // 查看属性
    public const string WING_NEW_REQ_UPGRADE = "WING_NEW_REQ_UPGRADE";         // 请求升级翅膀
    public const string WING_NEW_REQ_ONCEUP = "WING_NEW_REQ_ONCEUP";           // 请求一键升级
    public const string WING_NEW_REQ_WARE_WING = "WING_NEW_REQ_WARE_WING";     // 请求佩戴

    public const int WING_UPCOST_ITEM = 6;
    public const int WING_UPCOST_BINDGOLD = 5;                        // 升级消耗-绑定元宝
    public const int WING_UPCOST_GOLD = 4;                            // 升级消耗-元宝
}
