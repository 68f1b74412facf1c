/*
 * Runs an equipment transfer page. The player picks a strengthened base item into costslot and a
 * target item into previewslot. From both items' levels and the base's strengthen level, the page
 * looks up a transfer config and shows its material and currency costs, colored by whether the
 * player has enough, plus a success rate. UpdateCurrrey sets the baseItem/nextItem affordability
 * flags and normalsuc, which ClickMe and OnClickbtnTransfer later read, so costs must be refreshed
 * before a transfer is sent. The request goes out as a PureMVC notification. The failure animation
 * is chained: TransferFail, _TransferFail, FirstPos_Finish, SecondPos_Finish, then MissInvoke.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CraftPageTransfer : UIViewBase
{
    public const string COLOR_RED = "[fe393a]";

    #region VO
    // 美术排版生成字段
    /// <summary>
    /// 继承材料按钮
    /// </summary>
    public UIButton InheritMetarialButton;
    /// <summary>
    /// 需要继承的材料label
    /// </summary>
    public UISprite UseMetarial;

    public UIButton btnTransfer;
    public UIButton btnHelp;

    public CommonItemSlot costslot;
    public CommonItemSlot previewslot;
    public UIItemStorage storage;

    public CraftPageTransferCompleteView nTransferCompleteView;
    public GameObject nParentFailObj;
    public GameObject nTransferFailObj;
    public GameObject nNextPos;
    public GameObject nNormalPos;
    public List<GameObject> nTransferObjList = new List<GameObject>();

    public GameObject nArrow;

    public UILabel nCostMetiValueLabel;
    public UISprite nCosMetitSp;
    public UILabel nCostMetiCurrencyLabel;    
    public UISprite nCosMetitCurrencySp;
    public GameObject n_m2;

    public UIButton nGoldBt;
    public UISprite nGsp;
    public UILabel nCostGoldValueLabel;
    public UISprite nCosGoldSp;
    public UILabel nCostGoldGoodsLabel;
    public UISprite nCosGoldGoodsSp;

    public GameObject n_g2;

	public UIButton nIsNeedTipsBt;
	public UISprite nIsNeedTipsSp;
    public UILabel nSuccessLabel;

    /// <summary>
    /// Toggled only by OnClickbtnTips, which also shows or hides nIsNeedTipsSp to match.
    /// </summary>
    public bool isChooseTips = false;
	
    public InvGameItem baseItem;
    public InvGameItem nextItem;

    //result Effect vo
    public GameObject transferEffect_left = null;
    public GameObject transferEffect_right = null;
    public GameObject transferEffectSuccessEffect_tips = null;
    public GameObject transferEffectFailEffect_tips = null;
    public GameObject UIEffectPanel;
    #endregion
    // 是否可以传承 材料
    bool isCanTransferMeti_1 = false;
    // 是否可以传承 金钱
    bool isCanTransferGold_1 = false;
    // 最终结果可以传承
    bool isCanTransfer = false;
    /// <summary>
    /// 是否使用元宝
    /// </summary>
    bool isActive = false;
    /// <summary>
    /// 传承类型，1为元宝传承，0为普通传承
    /// </summary>
    byte TransferType;
    /// <summary>
    /// 普通成功率
    /// </summary>
    int normalsuc;

	/// <summary>
	/// Wires every button and slot click. The TOUCH_UI subscription made here is removed in
	/// OnDestroy, so the listener lives exactly as long as this object.
	/// </summary>
	void Start()
	{
        Pool.GetComponent<UIEventListener>(btnTransfer).onClick = OnClickbtnTransfer;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;
        Pool.GetComponent<UIEventListener>(nIsNeedTipsBt).onClick = OnClickbtnTips;
        
		//control arrow to chage pos
		EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", nArrowDis);

        costslot.OnClickCommonItemSlot = OnClickbtnCostSlot;
        previewslot.OnClickCommonItemSlot = OnClickbtnPreviewSlot;
        Pool.GetComponent<UIEventListener>(nGoldBt).onClick = this.ClickUp;
        
        Pool.GetComponent<UIEventListener>(InheritMetarialButton).onClick = this.OnClickInheritMetarialButton;
	}

    /// <summary>
    /// Clears the gold toggle, both slots, the selection and the currency row each time the page is
    /// shown. baseItem is nulled before OnFillTransferStorage(null), so the storage lists every
    /// strengthenable item with strengthen above 0 rather than targets for an old base.
    /// </summary>
    void OnEnable()
    {
        isActive = false;
        nGsp.gameObject.SetActive(isActive);
        costslot.ResetSlotStyle();
        this.ResetPreview(false);
        baseItem = null;
        nextItem = null;
        SetCostGoldActive(false);
        OnFillTransferStorage(null);
    }

    /// <summary>
    /// 传承完成回调方法
    /// </summary>
    /// <param name="completeItem">背包传承完成后的装备</param>
    public void TransferComplete(InvGameItem completeItem)
    {
        if (completeItem != null)
        {
            SetCommonItemSolt(previewslot, completeItem);
        }
    }

    /// <summary>
    /// Plays the second TweenPosition on nParentFailObj from its start; _TransferFail plays the
    /// first one, so nParentFailObj needs at least two TweenPosition components in that order.
    /// </summary>
    public void FirstPos_Finish()
    {
        TweenPosition[] PosList = this.nParentFailObj.GetComponents<TweenPosition>();
        PosList[1].ResetToBeginning();
        PosList[1].PlayForward();
    }

    /// <summary>
    /// Hands the final stage of the failure animation to the MissInvoke coroutine.
    /// </summary>
    public void SecondPos_Finish()
    {
        StartCoroutine(MissInvoke());
    }
    /// <summary>
    /// Delays the failure display by 0.5 s. Invoke finds the method by its string name, so renaming
    /// _TransferFail breaks this without a compile error.
    /// </summary>
    public void TransferFail()
    {
        Invoke("_TransferFail", 0.5f);
    }
    /// <summary>
    /// The layout is restored before the fail object is shown, so the tweens start from known
    /// positions. StopAllCoroutines cancels any MissInvoke still running from an earlier failure,
    /// which would otherwise hide the object partway through this one.
    /// </summary>
    public void _TransferFail()
    {
        RestPosAndRor();
        nTransferFailObj.SetActive(true);
        StopAllCoroutines();
        TweenPosition[] PosList = this.nParentFailObj.GetComponents<TweenPosition>();
        PosList[0].ResetToBeginning();
        PosList[0].PlayForward();
    
    }
    /// <summary>
    /// Shows the completion view 2 s later through the string-named Change.
    /// </summary>
    public void ChangeAfter()
    {
        Invoke("Change", 2.0f);
    }

    /// <summary>
    /// Activating an inactive page runs OnEnable first. Passing isTrasDone true keeps the preview
    /// slot's item visible, for example the item that was just transferred.
    /// </summary>
    public void PreparePage(bool isTrasDone = false)
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        Facade.Instance.SendNotification("CRAFT_FILL_TRANSFER_STORAGE", null);
        costslot.ResetSlotStyle();
        this.ResetPreview(isTrasDone);
        baseItem = null;
        nextItem = null;
    }

    /// <summary>
    /// The cast assumes every storage slot is a CraftTransferStorageSlot; any other slot type
    /// yields null and throws here. The affordability flags and normalsuc are left as they are.
    /// </summary>
    public void ResetPreview(bool isEvaDone = false)
    {
        storage.slotlist.ForEach(e => 
                                    {
                                        CraftTransferStorageSlot slot = e as CraftTransferStorageSlot;
                                        slot.ChooseMark.SetActive(false);
                                    }
                                );
        if (!isEvaDone)
        {
            previewslot.ResetSlotStyle();
        }

        nCostMetiValueLabel.text = string.Empty;

        nCosMetitSp.spriteName = "empty";

        nCostMetiCurrencyLabel.text = string.Empty;
        nCosMetitCurrencySp.spriteName = "empty";

        nCostGoldValueLabel.text = string.Empty;
        nCosGoldSp.spriteName = "empty";

        nCostGoldGoodsLabel.text = string.Empty;
        nCosGoldGoodsSp.spriteName = "empty";


        nArrow.gameObject.SetActive(false);
        nSuccessLabel.text = "成功率: 0%";

        UIEffectPanel.SetActive(false);
    }

    /// <summary>
    /// Builds the name as goods name, then a bracketed color code forming an NGUI color tag, then
    /// "+" and the strengthen level. For strengthen 5 the text ends in "[code]+5", so only the "+5"
    /// takes the item's color.
    /// </summary>
    void SetCommonItemSolt(CommonItemSlot itemSolt, InvGameItem item) 
    {
        itemSolt.UpdateCommonItemSlot(item, false, CommonItemSlot.ShowLevelType.strength);
        string colorCode = ManagerTemplate<ItemManager>.instance.GetColorCode(item.itemcfg);
        itemSolt.txtItemName.gameObject.SetActive(true);
        itemSolt.txtItemName.text = item.itemcfg.goodsName + "[" + colorCode + "]+" + item.miteminfo.strengthen;
    }

    /// <summary>
    /// The first non-null item becomes baseItem in costslot and clears the preview. Each later item
    /// becomes nextItem in previewslot, replacing the previous one. Null input is ignored.
    /// </summary>
    public void UpdatePreview(InvGameItem item)
    {
        if (item != null)
        {
            if (baseItem != null)
            {
                nextItem = item;
                SetCommonItemSolt(previewslot, item);
                // Costs and the rate are refreshed only for a base with strengthen above 0; at 0
                // the cost labels keep their current text.
                if (baseItem.miteminfo.strengthen > 0)
                {
                    InvGameItem tempItem = ManagerTemplate<AuctionManager>.instance.StrengthLuck(item.itemcfg.id, baseItem.miteminfo.strengthen, (byte)item.luck, 1);
                    tempItem.miteminfo.rand_property_list = item.miteminfo.rand_property_list;
                    UpdateCurrrey();
                }
            }
            else
            {
                baseItem = item;
                previewslot.ResetSlotStyle();
                SetCommonItemSolt(costslot, item);
                Facade.Instance.SendNotification("CRAFT_TRANSFER_BASE_REFRESH", baseItem);
            }
        }
    }

    /// <summary>
    /// 控制铜币位置
    /// </summary>
    /// <param name="bActive"></param>
    void SetCostGoldActive(bool bActive)
    {
        if(nCostGoldValueLabel == null || nCostMetiValueLabel == null)
        {
            return;
        }
        Transform trans_1 = nCostMetiValueLabel.transform.parent.parent;
        Transform gold = nCostGoldValueLabel.transform.parent.parent;
        gold.gameObject.SetActive(bActive);
        if(bActive)
        {
            trans_1.transform.localPosition = new Vector3(-184.1f, 0, 0f);
        }
        else
        {
            trans_1.transform.localPosition = new Vector3(-42, 0, 0f);
        }
    }

    /// <summary>
    /// Does nothing unless both items are chosen and the base has item info. If no config matches,
    /// the flags and normalsuc keep their previous values, but ClickMe still rewrites the success
    /// label from them.
    /// </summary>
    public void UpdateCurrrey()
    {
        if (baseItem != null && nextItem != null)
        {
            if(baseItem.miteminfo == null)
            {
                return;
            }
            // The config is keyed by base item level, target item level and base strengthen level,
            // in that order.
            CfgStrengthenExtend data = ManagerTemplate<CraftManager>.instance.GetTransferCfgByLv(baseItem.itemcfg.level, nextItem.itemcfg.level, baseItem.miteminfo.strengthen);//保存传承配置
            if (data != null)
            {
                // Integer division, so ratio 7550 gives 75 and any remainder is dropped.
                normalsuc = data.ratio / 100;
                // Only the first material entry is shown or checked; further entries are ignored.
                if (data.generalGoodsCost.Count > 0)
                {
                    Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(data.generalGoodsCost[0].goodsId);
                    if (cfg != null)
                    {
                        nCosMetitSp.spriteName = cfg.icon;
                        nCosMetitSp.gameObject.SetActive(true);
                    }
                    int myItemCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(data.generalGoodsCost[0].goodsId);
                    string colorCode = ColorConst.colorString07;
                    // Owned count reaching the required amount switches the color; for example 3
                    // owned against 3 required counts as enough.
                    if (myItemCount >= data.generalGoodsCost[0].value)
                    {
                        colorCode = ColorConst.colorStringA;
                    }
                    isCanTransferMeti_1 = myItemCount >= data.generalGoodsCost[0].value;
                    // Label reads owned count in the chosen color, then "/" and the required count
                    // in colorStringA.
                    nCostMetiValueLabel.text = colorCode + myItemCount + ColorConst.colorStringA + "/" + data.generalGoodsCost[0].value;
                }
                if (data.successCurrencyCost.Count > 0)
                {
                    nCosGoldSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(data.successCurrencyCost[0].type);
                    nCosGoldSp.gameObject.SetActive(true);
                    int myItemGold = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(data.successCurrencyCost[0].type);
                    string colorCode = ColorConst.colorString07;
                    if (myItemGold >= data.successCurrencyCost[0].value)
                    {
                        colorCode = ColorConst.colorStringA;
                    }
                    isCanTransferGold_1 = myItemGold >= data.successCurrencyCost[0].value;
                    // Unlike the material label, this shows only the required amount, colored by
                    // whether the player's money of that type covers it.
                    nCostGoldValueLabel.text = colorCode + data.successCurrencyCost[0].value;
                }

                // The currency row is visible only when the config has a currency cost.
                SetCostGoldActive(data.successCurrencyCost.Count > 0);
            }
            ClickMe();
        }
    }
    /// <summary>
    /// 0.不需要播放什么 1.播放成功   2.失败 
    /// </summary>
    /// <param name="type"></param>
    public void PlayStrengthenSuccessAni(int type)
    {
        UIEffectPanel.SetActive(false);
        transferEffectSuccessEffect_tips.SetActive(false);
        transferEffectFailEffect_tips.SetActive(false);

         if (type == 1)
        {
            Invoke("PlaySuccessEffect", 0f);
        }
        else if (type == 2)
        {
            Invoke("PlayFailEffect", 0);
        }
        else if (type == 3)
        {
            //播放点击一次就产生的点击
            transferEffect_left.SetActive(false);
            transferEffect_right.SetActive(false);
            Invoke("PlayClickEffect", 0f);
        }
    }

    public void PlaySuccessEffect()
    {
        UIEffectPanel.SetActive(true);
        transferEffectSuccessEffect_tips.SetActive(true);
    }

    public void PlayFailEffect()
    {
        UIEffectPanel.SetActive(true);
        transferEffectFailEffect_tips.SetActive(true);
    }

    public void PlayClickEffect()
    {
        UIEffectPanel.SetActive(true);
        transferEffect_left.SetActive(true);
        transferEffect_right.SetActive(true);
    }

    /// <summary>
    /// Parses UseMetarial's sprite name as an output-way id and searches MaterialOutPutInfo.data
    /// linearly by id. Returns null when the manager, its data or the sprite name is missing, or
    /// when no entry matches.
    /// </summary>
    MaterialOutPutWayCfg GetMaterialOutPutWayCfg()
    {
        if (ManagerTemplate<ItemManager>.instance == null || ManagerTemplate<ItemManager>.instance.MaterialOutPutInfo == null || ManagerTemplate<ItemManager>.instance.MaterialOutPutInfo.data == null)
        {
            return null;
        }
        if (UseMetarial == null || string.IsNullOrEmpty(UseMetarial.spriteName))
        {
            return null;
        }
        int outPutId = Convert.ToInt32(UseMetarial.spriteName);
        List<MaterialOutPutWayCfg> cfgList = ManagerTemplate<ItemManager>.instance.MaterialOutPutInfo.data;
        int count = cfgList.Count;
        for (int i = 0; i < count; i++)
        {
            MaterialOutPutWayCfg cfg = cfgList[i];
            if (cfg.id == outPutId)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// The material sprite name doubles as the output-way id. An empty name or "empty" means no
    /// material is shown, so the click does nothing. The craft panel prefab path travels in
    /// CloseParam.
    /// </summary>
    void OnClickInheritMetarialButton(GameObject go)
    {
        if (UseMetarial.spriteName.Length < 1 || UseMetarial.spriteName == "empty")
        {
            return;
        }
        int outPutId = Convert.ToInt32(UseMetarial.spriteName);
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Craft/CraftPanel2";
        TipsManager.ShowMaterialOutPutPanel(outPutId, closeParam);
    }
	
	/// <summary>
	/// 选择 是否需要Tips.
	/// </summary>
	/// <param name="go"></param>
	private void OnClickbtnTips(GameObject go)
	{
		this.isChooseTips = !this.isChooseTips;
		this.nIsNeedTipsSp.gameObject.SetActive (this.isChooseTips);
	}

    /// <summary>
    /// Waits 0.3 s, replays every TweenPosition and TweenRotation under nTransferFailObj from its
    /// start, and waits 1.5 s more. It then hides the object and restores the layout, about 1.8 s
    /// in all.
    /// </summary>
    IEnumerator MissInvoke()
    {
        yield return new WaitForSeconds(0.3f);
        TweenPosition[] PosList = nTransferFailObj.GetComponentsInChildren<TweenPosition>();
        TweenRotation[] RotList = nTransferFailObj.GetComponentsInChildren<TweenRotation>();
        for (int i = 0; i < PosList.Length; i++)
        {
            TweenPosition tp = PosList[i];
            tp.ResetToBeginning();
            tp.PlayForward();
        }
        for (int i = 0; i < RotList.Length; i++)
        {
            TweenRotation tr = RotList[i];
            tr.ResetToBeginning();
            tr.PlayForward();
        }
        yield return new WaitForSeconds(1.5f);
        nTransferFailObj.SetActive(false);
        RestPosAndRor();
    }

    /// <summary>
    /// Needs at least four entries in nTransferObjList. The positions written here are the resting
    /// layout that the failure tweens start from.
    /// </summary>
    void RestPosAndRor()
    {
        nParentFailObj.transform.localPosition = new Vector3(-168f, 175f, 0f);
        nTransferObjList[0].transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
        nTransferObjList[0].transform.localPosition = new Vector3(0f, 0f, 0f);
        nTransferObjList[1].transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
        nTransferObjList[2].transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
        nTransferObjList[3].transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
        nTransferObjList[3].transform.localPosition = new Vector3(264f, 0f, 0f);
    }

    /// <summary>
    /// Toggles gold mode. isActive also decides the transfer type and which affordability flags
    /// OnClickbtnTransfer requires.
    /// </summary>
    void ClickUp(GameObject go)
    {
        isActive = !isActive;
        nGsp.gameObject.SetActive(isActive);
        ClickMe();
    }

    /// <summary>
    /// Leaves the label alone until both items are chosen. Gold mode always shows 100%; normal mode
    /// shows normalsuc from the last UpdateCurrrey.
    /// </summary>
    void ClickMe()
    {
        if (this.baseItem != null && this.nextItem != null)
        {
            if (!isActive)
            {
                this.nSuccessLabel.text = ("成功率: " + this.normalsuc + "%");
            }
            else
            {
                this.nSuccessLabel.text = ("成功率: 100%");
            }
        }
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", nArrowDis);
    }

    /// <summary>
    /// Clears the selection and hides a half-played failure animation, so reopening starts from the
    /// resting layout.
    /// </summary>
    void OnDisable()
    {
        baseItem = null;
        nextItem = null;
        nTransferFailObj.SetActive(false);
        RestPosAndRor();
    }

    /// <summary>
    /// Clears both items when the base slot holds one, since a target is only valid for a chosen
    /// base. Both slots and the preview are reset even when the slot was empty.
    /// </summary>
    void OnClickbtnCostSlot(GameObject go)
    {
        if (costslot.slotitem != null)
        {
            baseItem = null;
            nextItem = null;
            Facade.Instance.SendNotification("CRAFT_REMOVE_TRANSFER_BASE_ITEM", costslot.slotitem);
            Facade.Instance.SendNotification("CRAFT_FILL_TRANSFER_STORAGE", null);
        }
        costslot.ResetSlotStyle();
        this.ResetPreview();
    }

    /// <summary>
    /// Clears only the target. The cost labels and success label from the last UpdateCurrrey stay
    /// until another item is chosen or the preview is reset.
    /// </summary>
    void OnClickbtnPreviewSlot(GameObject go)
    {
        if (previewslot.slotitem != null)
        {
            nextItem = null;
            Facade.Instance.SendNotification("CRAFT_REMOVE_TRANSFER_NEXT_ITEM", previewslot.slotitem);
        }
        previewslot.ResetSlotStyle();
    }

    void OnClickbtnHelp(GameObject go)
    {
        TextTip.show(8);
    }

    void Change()
    {
        this.nTransferCompleteView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Normal mode (type 0) needs only the material flag. Gold mode (type 1) needs both the
    /// material and currency flags. Both flags come from the last UpdateCurrrey.
    /// </summary>
    void OnClickbtnTransfer(GameObject go)
    {

        if (baseItem == null || nextItem == null)
        {
            TipsManager.ShowTip("请放入需要传承的物品.");
            return;
		}

        isCanTransfer = false;

		if(!isActive)
		{
			isCanTransfer = isCanTransferMeti_1;
            TransferType = 0;
		}
		else
		{
			isCanTransfer = isCanTransferGold_1&&isCanTransferMeti_1;
            TransferType = 1;
		}

		if(isCanTransfer)
		{
            NetProtocol.EquipStrengthenExtendReq param = new NetProtocol.EquipStrengthenExtendReq();
            // The base item's id goes in extend_equip_id and the target's in equip_id, each cast
            // to int.
            param.extend_equip_id = (int)baseItem.miteminfo.id;
            param.equip_id = (int)nextItem.miteminfo.id;
            param.type = TransferType;
            Facade.Instance.SendNotification(CraftCommand.NAME, param, "CRAFT_TRANSFER_REQ");
            // The click effect plays as soon as the request is sent, before any reply.
            PlayStrengthenSuccessAni(3);
        }
        else
        {
            // When the cost isn't covered, this falls back to the same material-source panel as
            // OnClickInheritMetarialButton, and stays silent when no material is shown.
            if (UseMetarial.spriteName.Length < 1 || UseMetarial.spriteName == "empty")
            {
                return;
            }
            int outPutId = Convert.ToInt32(UseMetarial.spriteName);
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/Craft/CraftPanel2";
            TipsManager.ShowMaterialOutPutPanel(outPutId, closeParam);
        }
    }
    /// <summary>
    /// Any TOUCH_UI event hides the arrow; the arguments are ignored.
    /// </summary>
    void nArrowDis(params object[] args)
    {
        nArrow.gameObject.SetActive(false);
    }

    /// <summary>
    /// With no argument, the reference item is baseItem when it has item info. Without a reference,
    /// the list keeps strengthened items that could act as a base. With one, it keeps items of at
    /// least its level and lower strengthen, so the base itself, with equal strengthen, drops out.
    /// </summary>
    void OnFillTransferStorage(InvGameItem item_sunny = null)
    {
        if (item_sunny == null && this.baseItem != null && this.baseItem.miteminfo != null)
        {
            item_sunny = this.baseItem;
        }
        // EquipList is copied so that AddRange and RemoveAll don't alter the manager's list; the
        // items themselves are shared.
        List<InvGameItem> equiplist = new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.EquipList);//装备物品列表
        List<InvGameItem> fashionlist = ManagerTemplate<ItemManager>.instance.GetItemlistByType(1);
        List<InvGameItem> allitemlist = new List<InvGameItem>();//要展示传承的装备物品列表
        allitemlist.AddRange(equiplist);
        allitemlist.AddRange(fashionlist);
        //<过滤物品> 过滤掉不可以强化的物品列表
        allitemlist.RemoveAll(e => e.itemcfg.canStrengthen == 0);
        // 如果序列为空就过滤掉没有强化的装备
        if (item_sunny == null)
        {
            allitemlist.RemoveAll(e => e.miteminfo.strengthen <= 0);
        }
        else
        {
            // 过滤低于自身星级的，以及强化等级不低于自身的
            allitemlist.RemoveAll(e => e.itemcfg.level < item_sunny.itemcfg.level);
            allitemlist.RemoveAll(e => e.miteminfo.strengthen >= item_sunny.miteminfo.strengthen);
        }
        int count;
        // Renumbers location from 1 in filtered order, writing into the shared item objects.
        for (count = 0; count < allitemlist.Count; count++)
        {
            allitemlist[count].location = (short)(count + 1);
        }
        int currcnt = allitemlist.Count;//选择传承装备可是装备个数
        // Rounds up to a multiple of 3, then raises the result to at least
        // CraftMediator.StorageCount. For example, 7 items give 9 slots, and 0 items give 0, then
        // StorageCount.
        currcnt = currcnt % 3 == 0 ? currcnt : (currcnt + 3 - currcnt % 3);
        currcnt = currcnt >= CraftMediator.StorageCount ? currcnt : CraftMediator.StorageCount;
        storage.Bulid_Sunny(currcnt);//传承装备台的个数
        this.storage.Fill(allitemlist, CommonItemSlot.ShowLevelType.strength, false);
        int index = 0;
        // The slot reset sits inside the item loop, so it runs only when at least one item was
        // listed. Filled slots lose the equipped mark, the new-item icon and the red hint; empty
        // slots get red-hint status 0.
        foreach (InvGameItem item in allitemlist) 
        {
            this.storage.slotlist.ForEach(e =>
                                        {
                                            if (e.slotItem != null)
                                            {
                                                CraftTransferStorageSlot slot = e as CraftTransferStorageSlot;
                                                slot.isEq.SetActive(false);
                                                slot.mCommonItemSlot.icoNewAdd.gameObject.SetActive(false);
                                                slot.nRedHit.gameObject.SetActive(false);
                                                slot.nRedHit.status = 0;
                                            }
                                            else 
                                            {
                                                CraftTransferStorageSlot slot = e as CraftTransferStorageSlot;
                                                slot.nRedHit.status = 0;
                                            }
                                        });
            index++;
        }

        List<InvGameItem> temp = ManagerTemplate<ItemManager>.instance.EquipList;//装备物品列表

        // Marks as equipped each slot whose item id matches an entry of EquipList, and hides its
        // new-item icon.
        foreach (InvGameItem i in temp)
        {
            this.storage.slotlist.ForEach(e =>
                                        {
                                            if (e.slotItem != null)
                                            {
                                                if(e.slotItem.miteminfo.id == i.miteminfo.id)
                                                {
                                                    CraftTransferStorageSlot slot = e as CraftTransferStorageSlot;
                                                    slot.isEq.SetActive(true);
                                                    slot.mCommonItemSlot.icoNewAdd.gameObject.SetActive(false);
                                                }
                                            }
                                        });
        }


        // Scrolls the refilled storage back to its start.
        storage.scrollviewContainer.ResetPosition();
    }
}
