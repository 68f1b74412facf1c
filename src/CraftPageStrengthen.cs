/*
 * Drives the equipment-strengthening page of the craft panel. Awake wires the buttons, and each
 * time the page is shown it asks through PureMVC notifications for the storage to be filled with
 * worn or backpack equipment. Picking an item runs UpdatePreview, which sets mStrengthenItem and
 * then fills the level limit, costs, success rate and slot marks from CraftManager configs. Those
 * cached values (basecost, buychancecost, mStrengthenInfo, ratio, lvRatio, isMeterialFulfill, stl)
 * are later read by the click handlers, so a preview must come before any strengthen, buy or
 * safety click. A strengthen request is sent as a notification and the click effect plays at once,
 * while success and fail effects come through PlayStrengthenSuccessAni.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using PrireLin;
using PrireLin.Managers;

public class CraftPageStrengthen : UIViewBase 
{
    public UIButton StrengthenMetarialButton;
    public UIButton StrengthenGoldButton;
    public UISprite UseMaterial;

    public InvStorage invStorage;

    public UIButton  btnBackpack;
    public UIButton  btnRole;
    public UIButton  btnHelp;

    public UIButton  btnStrengthen;         //强化按钮
    public UIButton  btnBuyChance;          //一键购买强化次数按钮

    //安全选项
    public UIButton  btnChooseSafety;       //选择安全强化
    public UIToggle  togSafety;             //选择安全强化复选框

    public CommonItemSlot  PreviewItemSlot;
    public UILabel txtPreviewItemName;

    public StrengthenLvView strLvView;
    public GameObject StrengthenHint2;

    public UILabel   txtBaseCost;           //强化消耗标签
    public UISprite  costMeterialIcon;      //强化材料图标
    public UILabel   costMeterialCount;     //消耗材料数量标签
    public UILabel   txtSuccessPrecentage;  //成功率标签
    public UILabel   txtSafetyCost;         //安全强化费用
    public UILabel   txtLevelDownTip;       //强化等级会降低提示标签
    public UILabel   txtBuyChanceCost;      //一键购买强化费用标签

    public UISprite  spBuyChanceMoney;      //一键购买强化的钱币图标
    public UISprite  spBuyChanceMeterial;   //一键购买强化的材料图标
    public UISprite  spSafetyMoney;         //安全强化的钱币图标
    public UISprite  spSafetyMeterial;      //安全强化的材料图标

    public GameObject StrengthenDetail;

    public UIToggle  togRoleEquip;

    public GameObject strengthenEffect;
    public GameObject strengthenLastEffect;
    public GameObject strengthenSuccessEffect_tips;
    public GameObject strengthenFailEffect_tips;
    public GameObject UIEffectPanel;

    public UILabel   txtStrengthenHint;

    /// <summary>
    /// The three level caps that have their own x position for the level view; any other cap falls
    /// back to the level-10 position.
    /// </summary>
    private int maxLv10 = 10;
    private int maxLv12 = 12;
    private int maxLv15 = 15;

    /// <summary>
    /// x positions for strLvView, chosen in UpdatePreview by cap, e.g. a cap of 12 places it at
    /// -405.
    /// </summary>
    private int maxStrengthenLv10_x = -350;
    private int maxStrengthenLv12_x = -405;
    private int maxStrengthenLv15_x = -450;
    /// <summary>
    /// Starts at 15 and is overwritten by stl.lv whenever a level limit is found; if an item has no
    /// limit, the value set for an earlier item (or 15) stays.
    /// </summary>
    private int max_strength_lv = 15;
    /// <summary>
    /// Read-only view of max_strength_lv; passed as the first argument of ShowStrenthenLv.
    /// </summary>
    private int maxStrLV 
    {
        get
        {
           int _level = max_strength_lv;
           return _level;
        }
    }
    public ClonePrefab nCloneCheck;   

    /// <summary>
    /// Set only in UpdateStrengthenCostAndPrecent when the level ratio lists goods; when false, the
    /// strengthen button opens the material source panel instead of sending a request.
    /// </summary>
    private bool isMeterialFulfill = true;

    // StrengthenInfo
    private Config.Strengthen mStrengthenInfo;

    // EquipInfo
    private InvGameItem mStrengthenItem;

    // Safety
    private int mSaftyItem;
    /// <summary>
    /// Coin cost of one strengthen, derived in UpdateStrengthenCostAndPrecent and compared with the
    /// player's coin on click.
    /// </summary>
    private int basecost;
    private int safetycost;
    /// <summary>
    /// Currency cost of buying a strengthen chance, compared with the player's money of
    /// buyBase.type in OnClickbtnBuyChance.
    /// </summary>
    private int buychancecost;

    private Config.GoodsList meterial;
    private Config.StrengthenRatio ratio;
    private Config.DataStrengthenLvRatio lvRatio;
    private Config.StrenLvLimit stl;

    /// <summary>
    /// Set true by each of the three effect methods and reset in OnEnable; PlayLastEffect only
    /// shows its effect while this is false.
    /// </summary>
    private bool isRetrunedResult = false;  // 是否是服务器返回的强化结果

    /// <summary>
    /// Handlers are assigned with "=", so each replaces any earlier onClick delegate on the same
    /// listener.
    /// </summary>
    void Awake()
    {
        invStorage.OnBuildFinish = OnInvStorageBuildFinish;
        Pool.GetComponent<UIEventListener>(btnBackpack).onClick = OnClickbtnBackpack;
        Pool.GetComponent<UIEventListener>(btnRole).onClick     = OnClickbtnRole;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick     = OnClickbtnHelp;

        Pool.GetComponent<CommonItemSlot>(PreviewItemSlot).OnClickCommonItemSlot = OnClickPreviewItemSlot;

        Pool.GetComponent<UIEventListener>(btnChooseSafety).onClick             = OnClickbtnChooseSafety;
        Pool.GetComponent<UIEventListener>(btnStrengthen).onClick               = OnClickbtnStrengthen;
        Pool.GetComponent<UIEventListener>(btnBuyChance).onClick                = OnClickbtnBuyChance;
        Pool.GetComponent<UIEventListener>(StrengthenMetarialButton).onClick    = OnClickStrengthenMetarialButton;
        Pool.GetComponent<UIEventListener>(StrengthenGoldButton).onClick        = OnClickStrengthenGoldButton;
    }

    /// <summary>
    /// The material icon's sprite name is parsed as the goods id, so it must be a numeric string or
    /// Convert.ToInt32 throws.
    /// </summary>
    private void OnClickStrengthenMetarialButton(GameObject go)
    {
        int goodsId = Convert.ToInt32(UseMaterial.spriteName);
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Craft/CraftPanel2";
        TipsManager.ShowMaterialOutPutPanel(goodsId, param);
    }
    /// <summary>
    /// Opens the source panel for coins, with the craft panel prefab path passed in CloseParam.
    /// </summary>
    private void OnClickStrengthenGoldButton(GameObject go)
    {
        int goldId = ConfigGroup.CURRENCY_GOODS_ID_COIN;
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Craft/CraftPanel2";
        TipsManager.ShowMaterialOutPutPanel(goldId, param);
    }

    /// <summary>
    /// The storage fill waits for the coroutine's end-of-frame yield, while the effects are hidden
    /// and the result flag is cleared at once in this call.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(OnEnableYield());
        strengthenEffect.SetActive(false);
        strengthenLastEffect.SetActive(false);
        strengthenSuccessEffect_tips.SetActive(false);
        strengthenFailEffect_tips.SetActive(false);
        isRetrunedResult = false;
    }

    void OnDisable()
    {
        ResetPreview();
    }

    //强化材料含有绑定提示
    private void ShowTiShi()
    {
        // Sets up the shared confirm dialog for bound materials: confirm runs StartStengthen and
        // hides it, cancel only hides it.
        TiShiView view = nCloneCheck.instance as TiShiView;
        view.setEvent(ComfirmDeCom, CloseDecom);
        view.setBtName("确 定", "取 消");
        view.setDec("你所用于强化的材料中含有[ff0000]绑定[-]的材料\n绑定材料会使强化的装备变成绑定状态\n是否确定强化？");
        nCloneCheck.SetActive(true);        
    }

    private void ComfirmDeCom(GameObject obj)
    {
        StartStengthen();
        nCloneCheck.SetActive(false);
    }

    /// <summary>
    /// Does nothing without a selected item and its info; otherwise it builds the request, sends it
    /// to CraftCommand and plays the click effect before any result is known.
    /// </summary>
    private void StartStengthen()
    {
        if(mStrengthenItem != null && mStrengthenItem.miteminfo != null)
        {
            GoodsStrengthenEquipReq message = new GoodsStrengthenEquipReq();
            message.id = mStrengthenItem.miteminfo.id;
            // Status 0 is a plain strengthen; it becomes 1 only when the safety toggle is on and
            // the item is above level 0.
            message.status = 0;
            // 强化的时候，就讲安全强化设置成False

            if(togSafety.value && mStrengthenItem.miteminfo.strengthen != 0)    // 强化到0级的装备不支持安全强化
            {
                message.status = 1;
            }
            // mSaftyItem is only set in UpdateStrengthenCostAndPrecent, and only when the player
            // can pay the safety cost.
            message.type = mSaftyItem;
            Facade.Instance.SendNotification(CraftCommand.NAME, message, "CRAFT_START_STRENGTHEN");

            // 直接先播放成功动画, 是否成功会在播放的过程中被截获继续增强
            PlayStrengthenSuccessAni(3);
        }
    }

    private void CloseDecom(GameObject obj)
    {
        nCloneCheck.SetActive(false);
    }

    /// <summary>
    /// Checks in order: material shortfall, then coin shortfall, then the level cap, and only then
    /// sends the request.
    /// </summary>
    private void OnClickbtnStrengthen(GameObject go)
    {   
        if (isMeterialFulfill)
        {
            // Not enough coin opens the coin source panel rather than sending a request.
            if (PlayerManager.me.coin < basecost)
            {
                OnClickStrengthenGoldButton(StrengthenGoldButton.gameObject);
            }
            else
            {
                if(mStrengthenItem != null)
                {
                    // A cap of stl.lv blocks the request once the item's level has reached it,
                    // e.g. cap 12 with the item at +12 shows the tip and returns.
                    if(stl != null && stl.lv <= mStrengthenItem.miteminfo.strengthen)
                    {
                        TipsManager.ShowTip("该物品已达最大强化等级！(物品等级越高，强化等级会相应提升)");
                        return;
                    }
                    StartStengthen();
                }
            }
        }
        else
        {
            // meterial is null until a preview whose level ratio lists goods has run, so in that
            // case the click does nothing.
            if (meterial != null)
            {
                int goodsId = meterial.goodsId;
                CloseParam param = new CloseParam();
                param.name = "UI/Prefab/Craft/CraftPanel2";
                TipsManager.ShowMaterialOutPutPanel(goodsId, param);
            }
        }
    }

    /// <summary>
    /// Needs mStrengthenInfo, ratio and lvRatio from a prior preview. It pays with the item when
    /// enough is held, otherwise with currency (type 0), or sends the player to top up if gold is
    /// short.
    /// </summary>
    private void OnClickbtnBuyChance(GameObject go)
    {
        // An empty buyBaseMaterial list makes both counts 0, which skips the item branch.
        int haveCount = mStrengthenInfo.buyBaseMaterial.Count <= 0 ? 0 : ManagerTemplate<ItemManager>.instance.SpecifyItemCount(mStrengthenInfo.buyBaseMaterial[0].goodsId);
        // Same rounding as the coin cost: e.g. num 10, ratio 2, lvRatio 150 gives 3000 * 0.001 =
        // 3, minus 0.01 is 2.99, ceiling 3; the small subtraction keeps float noise above an exact
        // integer from rounding up.
        int costCount = mStrengthenInfo.buyBaseMaterial.Count <= 0 ? 0 : (int)Math.Ceiling(mStrengthenInfo.buyBaseMaterial[0].num * ratio.ratio * lvRatio.ratio * 0.001f - 0.01f);
        // The item is used only when the cost is nonzero and fully covered; otherwise the currency
        // checks below decide.
        if (costCount != 0 && haveCount >= costCount)
        {
            //发送购买材料次数协议
            if (mStrengthenItem != null)
            {
                GoodsBuyStrengthenNumReq message = new GoodsBuyStrengthenNumReq();
                message.id = mStrengthenItem.miteminfo.id;
                message.type = 1;   //1物品 0钱币
                Facade.Instance.SendNotification(CraftCommand.NAME, message, "CRAFT_BUY_STRENGTHEN_CHANCE");
            }
        }
        else if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(mStrengthenInfo.buyBase.type) < buychancecost)
        {
            // The money of buyBase.type was already short; gold is then checked against the same
            // cost before the top-up panel is shown.
            if (PlayerManager.me.gold < buychancecost)
            {
                // The currency's display name is looked up under the key "<type>_origin" and
                // filled into tip 2321.
                string origin = mStrengthenInfo.buyBase.type + "_origin";
                string goldName = OTManager.instance.GetOT(origin);
                TipsManager.ShowTip(2321, goldName);

                CloseParam param = new CloseParam();
                param.name = "UI/Prefab/Craft/CraftPanel2";
                param.funEx = "2";
                JumpChargePanel.Show(param);
            }
            else
            {
                //发送购买钱币次数协议
                if (mStrengthenItem != null)
                {
                    GoodsBuyStrengthenNumReq message = new GoodsBuyStrengthenNumReq();
                    message.id = mStrengthenItem.miteminfo.id;
                    message.type = 0;   //1物品 0钱币
                    Facade.Instance.SendNotification(CraftCommand.NAME, message, "CRAFT_BUY_STRENGTHEN_CHANCE");
                }
            }
        }
        else
        {
            //发送购买钱币次数协议
            if (mStrengthenItem != null)
            {
                GoodsBuyStrengthenNumReq message = new GoodsBuyStrengthenNumReq();
                message.id = mStrengthenItem.miteminfo.id;
                message.type = 0;   //1物品 0钱币
                Facade.Instance.SendNotification(CraftCommand.NAME, message, "CRAFT_BUY_STRENGTHEN_CHANCE");
            }
        }
    }

    /// <summary>
    /// Gold is compared with successBase.value of the current config, so a preview must have run
    /// first.
    /// </summary>
    private void OnClickbtnChooseSafety(GameObject go)
    {
        // When gold suffices, only the shown success rate changes; the toggle state itself comes
        // from the UIToggle.
        if (PlayerManager.me.gold >= mStrengthenInfo.successBase.value)
        {
            CheckSafety();
        }
        else
        {
            togSafety.value = false;
            //跳转到充值页面
            CloseParam param = new CloseParam();
            param.name = "UI/Prefab/Craft/CraftPanel2";
            param.funEx = "2";
            JumpChargePanel.Show(param);
        }
    }

    /// <summary>
    /// Shows 100% while the safety toggle is on, else the configured chance.
    /// </summary>
    private void CheckSafety()
    {
        if(mStrengthenInfo != null)
        {
            if (togSafety.value)
            {
                txtSuccessPrecentage.text = "100%";
            }
            else
            {
                // chance is stored in hundredths of a percent: 8550 becomes 85.5 and is shown as
                // "85.5%".
                float fSucc = mStrengthenInfo.chance / 100f;
                txtSuccessPrecentage.text = fSucc.ToString() + "%";
            }
        }        
    }

    private void OnClickPreviewItemSlot(GameObject go)
    {
    }

    private void OnClickbtnHelp(GameObject go)
    {
        TextTip.show(4);
    }

    /// <summary>
    /// Waiting for the end of the frame lets togRoleEquip hold its value before choosing which
    /// equipment list to load.
    /// </summary>
    IEnumerator OnEnableYield()
    {
        yield return new WaitForEndOfFrame();
        if (togRoleEquip.value)
        {
            Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
        }
        else
        {
            Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP");
        }
    }

    private void OnClickbtnBackpack(GameObject go)
    {
        Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP");
    }

    private void OnClickbtnRole(GameObject go)
    {
        Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
    }
        
    /// <summary>
    /// Activates the page if needed, loads worn equipment, selects the role tab and clears any
    /// previous preview.
    /// </summary>
    public void PreparePage()
    {
        if(!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
        btnRole.GetComponent<UIToggle>().value = true;
        ResetPreview();
    }

    /// <summary>
    /// Once storage slots are built the page switches to the worn-equipment tab and refills it.
    /// </summary>
    private void OnInvStorageBuildFinish(GameObject go)
    {
        togRoleEquip.value = true;
        Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
    }

    /// <summary>
    /// Looks the item up by id; a failed lookup that yields null is ignored by the overload below.
    /// </summary>
    public void UpdatePreview(long id)
    {
        InvGameItem item = ManagerTemplate<ItemManager>.instance.locateItem(id);
        UpdatePreview(item);        
    }

    /// <summary>
    /// Rebuilds the whole preview for a newly chosen item; the reference check means passing null
    /// or the same instance again changes nothing.
    /// </summary>
    public void UpdatePreview(InvGameItem item)
    {
        if (mStrengthenItem != item && item != null)
        {
            mStrengthenItem = item;
            // The level limit depends on the item's own level, so a higher-level item may have a
            // higher cap.
            stl = ManagerTemplate<CraftManager>.instance.GetStrengthLimitByLv(mStrengthenItem.itemcfg.level);
            if(stl != null)
            {
                max_strength_lv = stl.lv;
            }
            // Items already at the cap hide the detail and level view, and
            // UpdateStrengthenCostAndPrecent then leaves costs as they were.
            if (mStrengthenItem.miteminfo.strengthen < max_strength_lv)
            {
                StrengthenDetail.SetActive(true);
                strLvView.gameObject.SetActive(true);

                // Defaults to the level-10 position when the cap is none of 10, 12 or 15.
                int posX = maxStrengthenLv10_x;

                if (maxLv10 == max_strength_lv)
                {
                    posX = maxStrengthenLv10_x;
                }
                else if (maxLv12 == max_strength_lv)
                {
                    posX = maxStrengthenLv12_x;
                }
                else if (maxLv15 == max_strength_lv)
                {
                    posX = maxStrengthenLv15_x;
                }

                // Only x is changed; y and z keep their scene values.
                strLvView.transform.localPosition = new Vector3(posX, strLvView.transform.localPosition.y, strLvView.transform.localPosition.z);
                strLvView.ShowStrenthenLv(maxStrLV, mStrengthenItem.miteminfo.strengthen, max_strength_lv);
                UpdateStrengthenHint(mStrengthenItem);
            }
            else
            {
                StrengthenDetail.SetActive(false);
                strLvView.gameObject.SetActive(false);
            }            

            PreviewItemSlot.ResetSlotStyle();
            PreviewItemSlot.UpdateCommonItemSlot(mStrengthenItem, true, true, true, CommonItemSlot.ShowLevelType.strength, true);
            
            var blueList = ManagerTemplate<ItemManager>.instance.EquipList;

            // The item counts as equipped when an entry with the same id is in ItemManager's
            // EquipList.
            InvGameItem i = blueList.Find((InvGameItem e) => { return e.miteminfo.id == mStrengthenItem.miteminfo.id; });
            PreviewItemSlot.UpdateEquippedIconShow(i == null ? false : true);

            string head = ManagerTemplate<ItemManager>.instance.GetColorCode(mStrengthenItem.itemcfg);
            // Builds the name as "[colorcode]" + existing slot name + " +N", e.g. " +7" for a
            // level-7 item; it relies on UpdateCommonItemSlot having just set the name text.
            PreviewItemSlot.txtItemName.text = "[" + head + "]" + PreviewItemSlot.txtItemName.text + " +" +  mStrengthenItem.miteminfo.strengthen;

            UpdateStrengthenHint(mStrengthenItem);
            UpdateStrengthenCostAndPrecent(mStrengthenItem);

            // 角色装备强化会更新角色装备，所以在这里专门更新一下装备列表显示
            UpdateChooseSlot();
        }        
    }

    /// <summary>
    /// Clears the selection and returns the panel to its empty state, with the default hint shown
    /// and the safety toggle off.
    /// </summary>
    private void ResetPreview()
    {
        _ResetEffect();
        mStrengthenItem = null;
        PreviewItemSlot.ResetSlotStyle();
        PreviewItemSlot.UpdateCommonItemSlot(null, false, CommonItemSlot.ShowLevelType.strength);
        strLvView.ShowStrenthenLv(max_strength_lv, 0, max_strength_lv);
        strLvView.gameObject.SetActive(false);
        txtStrengthenHint.gameObject.SetActive(true);
        txtStrengthenHint.text = ColorConst.colorStringA + OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT6");
        StrengthenHint2.SetActive(false);
        StrengthenDetail.SetActive(false);
        togSafety.value = false;
    }

    private void _ResetEffect()
    {
        strengthenEffect.SetActive(false);
        strengthenLastEffect.SetActive(false);
        strengthenSuccessEffect_tips.SetActive(false);
        strengthenFailEffect_tips.SetActive(false);
    }

    /// <summary>
    /// Hides the hints while the item can still be raised, shows the maxed hint at the cap, and
    /// shows the default hint when no item is given.
    /// </summary>
    private void UpdateStrengthenHint(InvGameItem equip)
    {
        if(equip != null )
        {
            if (equip.miteminfo.strengthen < max_strength_lv)
            {
                StrengthenHint2.SetActive(false);
                txtStrengthenHint.gameObject.SetActive(false);
            }
            else
            {
                txtStrengthenHint.text = ColorConst.colorString06 + OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT2");
                txtStrengthenHint.gameObject.SetActive(true);
            }
        }
        else
        {
            txtStrengthenHint.gameObject.SetActive(true);
            txtStrengthenHint.text = ColorConst.colorStringA + OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT6");
        }
    }

    /// <summary>
    /// Caches the next level's config and the part and level ratios, then fills cost, material,
    /// level-down, success and safety labels from them.
    /// </summary>
    private void UpdateStrengthenCostAndPrecent(InvGameItem equip)
    {
        if (equip.miteminfo.strengthen < max_strength_lv)
        {
            // Costs are for reaching the next level, so a +4 item reads the level-5 config.
            mStrengthenInfo = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(equip.miteminfo.strengthen + 1);
            ratio = ManagerTemplate<CraftManager>.instance.GetStrengthenRatioConfig(equip.itemcfg.subtype);
            lvRatio = ManagerTemplate<CraftManager>.instance.GetStrengthenLVRatioConfig(equip.itemcfg.level, equip.itemcfg.color);

            // e.g. currencyBase 500, ratio 2, lvRatio 3 gives 3000 * 0.001 = 3.0.
            float fResult = (mStrengthenInfo.currencyBase * ratio.ratio * lvRatio.ratio) * 0.001f;

            // Subtracting 0.01 before the ceiling keeps an exact 3.0 computed as 3.0000002 from
            // becoming 4; a true 3.4 still becomes 4.
            int costMoney = (int)(Math.Ceiling(fResult - 0.01f));
            basecost = costMoney;

            string s1 = SimpleCalculator.FormatNum_Tenthousand(costMoney);

            if (PlayerManager.me.coin < basecost)
            {
                txtBaseCost.text = ColorConst.colorString07 + s1;
            }
            else
            {
                txtBaseCost.text = ColorConst.colorStringA + s1;
            }

            // stone[0] is the one material shown, so every config reached here needs at least one
            // stone entry.
            var goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(mStrengthenInfo.stone[0].goodsId);
            if(goodsCfg != null)
            {
               ManagerTemplate<AniResManager>.instance.SetItemIcon(costMeterialIcon, goodsCfg.icon);
            }
            var haveCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(mStrengthenInfo.stone[0].goodsId);
            // Shows "have/need", e.g. "2/5", with the held count in the shortage colour when it is
            // below the need.
            if(haveCount < mStrengthenInfo.stone[0].num)
            {
                costMeterialCount.text = ColorConst.colorString07 + haveCount + ColorConst.colorStringA + "/" + mStrengthenInfo.stone[0].num ;
            }
            else
            {
                costMeterialCount.text = ColorConst.colorStringA + haveCount + "/" + mStrengthenInfo.stone[0].num;
            }

            // CraftManager decides from the current level whether a failure can lower it, and that
            // picks which of the two tip texts is shown.
            txtLevelDownTip.text = !ManagerTemplate<CraftManager>.instance.StrenthenMayLevelDown(equip.miteminfo.strengthen) ? ColorConst.colorString06 + OTManager.Get("CRAFT_STRENTHEN_LEVEL_DOWN1") : ColorConst.colorString04 + OTManager.Get("CRAFT_STRENTHEN_LEVEL_DOWN2");

            // Same hundredths-of-a-percent scale as CheckSafety; CheckSafety then overrides the
            // text with 100% if the safety toggle is on.
            float fSuccPrecentage = mStrengthenInfo.chance / 100f;
            txtSuccessPrecentage.text = fSuccPrecentage.ToString() + "%";
            // The safety button is enabled only for rates below 100%, and this method never
            // disables it.
            if(fSuccPrecentage < 100)
            {
                btnChooseSafety.isEnabled = true;
            }
            CheckSafety();
            spSafetyMoney.gameObject.SetActive(true);
            spSafetyMeterial.gameObject.SetActive(false);      

            // 安全强化钱
            int SaftyMoney = mStrengthenInfo.successBase.value;
            safetycost = SaftyMoney;

            string s2 = SimpleCalculator.FormatNum_Tenthousand(SaftyMoney);

            int coin = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(mStrengthenInfo.successBase.type);

            // mSaftyItem is set to 0 only when the safety currency covers the cost; otherwise it
            // keeps its earlier value.
            if(coin >= safetycost)
            {
                txtSafetyCost.text = ColorConst.colorStringA + s2;

                mSaftyItem = 0;
            }
            else
            {
                txtSafetyCost.text = "[ff0000]" + s2;
            }

            // The one-click chance costs buyBase, scaled by the part and level ratios as the strengthen cost is.
            buychancecost = (int)(Math.Ceiling(mStrengthenInfo.buyBase.value * ratio.ratio * lvRatio.ratio * 0.001f - 0.01f));
            // Uses the normal colour when the player's money of buyBase.type covers the cost and
            // the shortage colour otherwise.
            txtBuyChanceCost.text = (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(mStrengthenInfo.buyBase.type) >= buychancecost ? ColorConst.colorStringA : ColorConst.colorString07) + SimpleCalculator.FormatNum_Tenthousand(buychancecost);

            // The material check only runs when the level ratio lists goods; otherwise
            // isMeterialFulfill keeps its earlier value.
            if (lvRatio.goods.Count > 0)
            {
                meterial = mStrengthenInfo.stone[0];

                int unBlendID = ManagerTemplate<ItemManager>.instance.SpecifyItemUnBlend(meterial.goodsId);
                InvGameItem good = new InvGameItem(meterial.goodsId, 0, (short)meterial.num);
                int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(meterial.goodsId);

                string strCount = string.Empty;

                // The need scales with the part ratio: e.g. num 3 and ratio 2 need 6, so holding 5
                // sets isMeterialFulfill to false.
                int needNum = meterial.num * ratio.ratio;
                if(count >= needNum)
                {
                    isMeterialFulfill = true;
                    strCount = ColorConst.colorStringA + count.ToString() + "/" + needNum.ToString();                   
                }
                else
                {
                    isMeterialFulfill = false;
                    strCount = "[ff0000]" + count.ToString() + "/" + needNum.ToString();
                }                
            }
        }
    }

    public void UpdateChooseSlot()
    {
        // Each slot is cast to CraftStrengthenStorageSlot without a check, so the storage is
        // expected to hold only that slot type.
        List<UIStorageSlot> list = invStorage.slotlist;

        // 将所有的 slot 红点都隐藏
        ListUtils.ForEach<UIStorageSlot>(ref list, delegate(UIStorageSlot e)
            {
                CraftStrengthenStorageSlot _e = e as CraftStrengthenStorageSlot;
                _e.mCommonItemSlot.icoNewAdd.gameObject.SetActive(false);
                _e.nRedHit.gameObject.SetActive(false);
            });

        // Shared by the closure below and reset at the start of each slot, so one slot's result
        // never carries over to the next.
        bool bCheck = false;
        bool bRedHit = false;

        ListUtils.ForEach<UIStorageSlot>(ref list, delegate(UIStorageSlot e)
        {
            bCheck = false;
            bRedHit = false;
            CraftStrengthenStorageSlot _e = e as CraftStrengthenStorageSlot;
            if (_e.slotItem != null)
            {
                _e.nRedHit.gameObject.SetActive(false);

                // ItemManager decides whether the slot's item can be strengthened; that sets the
                // red dot status to 1.
                if (ManagerTemplate<ItemManager>.instance.HasEquipSlotCanStrengthen(_e.slotItem))
                {
                    bRedHit = true;    
                }

                // The checkmark follows the selected item by id, not by reference, so it survives
                // a refreshed item instance.
                if (mStrengthenItem != null && mStrengthenItem.miteminfo != null && _e.slotItem.miteminfo.id == mStrengthenItem.miteminfo.id)
                {
                    bCheck = true;
                }
            }

            // An active mark is switched off first, so a mark that stays on is deactivated and
            // activated again.
            if (_e.checkmark.activeInHierarchy)
            {
                _e.checkmark.SetActive(false);
            }
            // Empty slots end with status 0 and no checkmark.
            _e.nRedHit.status = bRedHit ? 1 : 0;
            _e.checkmark.SetActive(bCheck);
        });

    }

    private void OnStorageFillFinish(GameObject go)
    {
        UpdateChooseSlot();
    }


    //播放强化成功动画
    public void PlayStrengthenSuccessAni(int type)
    {
        // Type 1 plays success, 2 plays fail and 3 plays the click effect; any other value does
        // nothing.
        if (type == 1)
        {
            Invoke("PlaySuccessEffect", 0.0f);
        }
        else if (type == 2)
        {
            Invoke("PlayFailEffect", 0.0f);
        }
        else if (type == 3)
        {
            Invoke("PlayClickEffect", 0.0f);
        }
    }

    public void PlaySuccessEffect()
    {
        strengthenFailEffect_tips.SetActive(false);
        // Deactivating before activating makes Unity run OnEnable again, so the tip replays even
        // if it was already shown.
        strengthenSuccessEffect_tips.SetActive(false);
        strengthenSuccessEffect_tips.SetActive(true);
        isRetrunedResult = true;
    }

    public void PlayFailEffect()
    {
        strengthenSuccessEffect_tips.SetActive(false);
        strengthenFailEffect_tips.SetActive(false);
        strengthenFailEffect_tips.SetActive(true);
        isRetrunedResult = true;
    }

    /// <summary>
    /// Hides the last effect, schedules PlayLastEffect in 0.5 seconds, replays the strengthen
    /// effect and sets the result flag.
    /// </summary>
    public void PlayClickEffect()
    {
        strengthenLastEffect.SetActive(false);
        // Invoke finds the method by its name string, so renaming PlayLastEffect would stop the
        // call without a compile error.
        Invoke("PlayLastEffect", 0.5f);

        strengthenEffect.SetActive(false);      
        strengthenEffect.SetActive(true);
        isRetrunedResult = true;
    }

    /// <summary>
    /// Runs from the delayed Invoke and only shows the last effect while the result flag is false.
    /// </summary>
    private void PlayLastEffect()
    {
        if (!isRetrunedResult && strengthenLastEffect != null)
        {
            strengthenLastEffect.SetActive(true);
        }       
    }
}
