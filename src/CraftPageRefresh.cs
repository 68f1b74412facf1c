/*
 * Drives the equipment refresh-and-transfer page. The player fills two slots: a first equipment
 * and a cost equipment. The player then picks mode 0 (refresh) or mode 1 (transfer) and presses
 * one button, which sends the matching request through the PureMVC facade. UpdatePreview fills the
 * slots in order. CraftPageRefreshCostView works out whether the cost can be paid and stores the
 * answer in isCan. The two CraftPageRefreshPropertyView instances hold the chosen property rows.
 * indexInfo is shared by all handlers: -1 means no mode, 0 refresh, 1 transfer. A static instance
 * is set in Awake and cleared in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

public class CraftPageRefresh : UIViewBase
{
    /// <summary>
    /// Set by Awake and cleared by OnDestroy, so Instance() returns null while no page exists.
    /// </summary>
    private static CraftPageRefresh gInstance;

    public UILabel EquipName;
    public UILabel EquipScore;
    public UILabel EquipProperty;
    public UIButton EquipDisappearHintCheckButton;
    public UIButton EquipDisappearHintCancelButton;
    public CommonItemSlot EquipDisappearCommonItemSlot;
    public GameObject EquipDisappearHint;

    public UIButton btnRefreshTransfer; // 可以理解是enable，不是false则unenable

    public UIButton btnHelp;	//帮助
    public UIButton nIsNeedTipsBt;//是否显示提示按钮
    public UISprite nIsNeedTipsSp;//是否显示提示选中状态

	//物品栏
    public UIItemStorage storage;
	//消耗数据
    public CraftPageRefreshCostView nCostView;
	//装备任意属性
	public CraftPageRefreshPropertyView nFirstPropertyView;
	//雕文消耗属性
	public CraftPageRefreshPropertyView nCostPropertyView;
	//装备1
	public InvGameItem nFirstItem;
	//装备2
	public InvGameItem nCostItem;
	//洗练显示减少时表现效果
	public GameObject nRefreshSpsObj;
	//转移显示数据
	public GameObject nTransferSpsObj;
	//成功洗练图
	public GameObject nSuccessEffect;
	//显示类型
	public UILabel nCostTypeLabel;
	//背景
	public UISprite nBgSp;
	//基础属性/随机属性
	public UIToggle nBaseToggle;
	//不可操作提示
	public UILabel nTipsLable;
    //是否选中
    public bool isCan;
	//是否选中提示
    public bool isChooseTips;
	//右侧雕文描述信息
	public UILabel conDesc;
	//右侧装备描述信息
	public UILabel costConDesc;
	//选择的类型
	public List<UIToggle> nCostToggleList = new List<UIToggle>();
	//分类
	public List<UIButton> nCostBtList = new List<UIButton>();
	//选择的类型
	private int indexInfo = -1;

    public static CraftPageRefresh Instance()
    {
        return gInstance;
    }
	
	//界面刷新
    public void PreparePage(bool isTrasDone = false)
    {

         // The page may be prepared while hidden; activating it here runs OnEnable when its
         // parents are active.
         if (!this.gameObject.activeInHierarchy)
         {
             this.gameObject.SetActive(true);
         }

        // 显示初始页面
        conDesc.gameObject.SetActive(nFirstItem==null);
        // This and the line above read the slots before they are cleared below, so the hints
        // reflect the previous selection until the mode selection further down sets them again.
        costConDesc.gameObject.SetActive(nCostItem == null);

        //请求物品栏装备
        Facade.Instance.SendNotification("CRAFT_FILL_REFRESH_STORAGE");

        //重置所有信息
        this.nFirstItem = null;
        this.nCostItem = null;

        this.nFirstPropertyView.RestSlot_Cdec();
        this.nCostPropertyView.RestSlot_Cdec();
        this.nCostView.RestCostSlot();

        // Mode is set to refresh before the click below derives it again from nCostBtList[0];
        // nCostBtList and nCostToggleList each need at least two entries for the lines that
        // follow.
        this.indexInfo = 0;

        //重置装备1和装备2
        this.nFirstItem = null;
        this.nCostItem = null;

        OnClickbtnCostType(nCostBtList[0].gameObject);
        nCostToggleList[0].value = true;
        nCostToggleList[1].value = false;

        // Clears the chosen property rows in both views so the next request starts with no row
        // chosen.
        this.nFirstPropertyView.ResetChooseIndex();
        this.nCostPropertyView.ResetChooseIndex();
		
		//洗练装备
        if ( ManagerTemplate<CraftManager>.instance.GetRefreshItem01() != null && ManagerTemplate<CraftManager>.instance.GetRefreshItem02() != null )
        {
            // OnClickbtnTips flips the flag, so calling it only while the flag is set turns the
            // tip choice off.
            if (isChooseTips)
            {
                OnClickbtnTips(null);
            }

            // Pending items held by CraftManager are replayed as choose notifications, first then
            // second, matching the order in which UpdatePreview fills the slots. Each is cleared
            // right after, so a later PreparePage does not replay it.
            Facade.Instance.SendNotification("CRAFT_CHOOSE_REFRESH_ITEM", ManagerTemplate<CraftManager>.instance.GetRefreshItem01());
            ManagerTemplate<CraftManager>.instance.SetRefreshItem01(null);
            Facade.Instance.SendNotification("CRAFT_CHOOSE_REFRESH_ITEM", ManagerTemplate<CraftManager>.instance.GetRefreshItem02());
            ManagerTemplate<CraftManager>.instance.SetRefreshItem02(null);
        }
    }

    /// <summary>
    /// Clears the operation tip so a reopened page does not show a message about earlier equipment.
    /// </summary>
    void OnDisable()
    {
        //重置界面提示
        nTipsLable.text = string.Empty;

    }

    //更新预览界面 
    public void UpdatePreview(InvGameItem item , bool isRespUpdate = false)
    {
        //重置
        if (item == null)
        {

            //显示初始化界面
            conDesc.gameObject.SetActive(nFirstItem==null);
            // A null item only refreshes the description hints from the current slot state.
            costConDesc.gameObject.SetActive(nCostItem == null);

        }
        else
        {
            // The item is looked up again by id so the slots hold ItemManager's current instance;
            // if the lookup fails, nothing changes. Slots fill in order: the first item becomes
            // nFirstItem, the same item again is ignored, and any other item replaces nCostItem.
            item = ManagerTemplate<ItemManager>.instance.locateItem(item.miteminfo.id);
			
			//洗练b
            if(item != null )
            {
                if (nFirstItem == null)
                {
                    conDesc.gameObject.SetActive(false);
                    nFirstItem = item;
                    nFirstPropertyView.SetInfo(item, 1);

                    //请求洗练材料
                    Facade.Instance.SendNotification("CRAFT_FILL_REFRESH_COST_STORAGE", item);
                    // Placing the first equipment turns nBaseToggle on and shows a green hint
                    // about which equipment qualifies.
                    nBaseToggle.value = true;
                    nTipsLable.text = "同部位，同职业的装备可以洗炼[-]";
                    nTipsLable.color = Color.green;

                }
                else if( item == nFirstItem)
                {
                    // Without this return, placing the first equipment again would make it the
                    // cost equipment as well.
                    return;
                }
                else
                {
                    nCostItem = item;
                    nCostPropertyView.SetInfo(item, 2);

                    // The cost lookup receives the higher-level equipment: first level 40 and cost
                    // level 50 pass the cost item, and equal levels pass the first. isCan is what
                    // OnClickbtnRefreshTransfer checks before sending.
                    InvGameItem higherLevelEquip = (nFirstItem.itemcfg.level < nCostItem.itemcfg.level ? nCostItem : nFirstItem);
                    isCan = nCostView.SetInfo(indexInfo, higherLevelEquip, nFirstItem);
                    // With isReplaceCost equal to 1, the red tip says the cost equipment
                    // disappears after refreshing, and the button then asks for confirmation
                    // through EquipDisappearHint.
                    if (ConfigDataManage.getInstance().DataContant.isReplaceCost == 1)
                    {
                        nTipsLable.text = "洗练后该装备消失[-]";
                        nTipsLable.color = Color.red;
                    }
                    else
                    {
                        nTipsLable.text = "请手动选择一条属性传递[-]";
                        nTipsLable.color = Color.green;
                    }
                }
				
				//更新花费数据
                nCostView.SetInfo( indexInfo, (item == nCostItem && nFirstItem.itemcfg.level < nCostItem.itemcfg.level) ? nCostItem : nFirstItem, nFirstItem);
                // The cost redraw just above passes the cost item only when it was the item just
                // placed and outranks the first. Its result is not stored, so isCan keeps the
                // value set in the cost-slot branch. In mode 0 both property views switch to
                // refresh display and the hints hide; in mode 1 they show.
                if (indexInfo != -1)
                {
                    bool isRefresh = (indexInfo == 0) ? true : false;

                    //更新 S和C级
                    nFirstPropertyView.UpdateSec_cdec(isRefresh);
                    nCostPropertyView.UpdateSec_cdec(isRefresh);

                    conDesc.gameObject.SetActive(!isRefresh);
                    costConDesc.gameObject.SetActive(!isRefresh);
                }

                // The background sprite is hidden once any equipment is placed.
                nBgSp.gameObject.SetActive(false);
            }
        }
    }

    // 重置装备1
    public void RestSlot_CDEC(byte type)
    {
        // Type 1 clears both slots; any other value clears only the cost slot and keeps the first
        // equipment and its cost display.
        if (type == 1)
        {
            this.nFirstItem = null;
            this.nCostView.RestCostSlot();
			
			//该功能主要是重置性能 不修改性能显示
            this.nFirstPropertyView.RestSlot_Cdec();
			//设置为初始时候显示
            conDesc.gameObject.SetActive(true);
        }

        this.nCostItem = null;

        this.nCostPropertyView.RestSlot_Cdec();

        nBgSp.gameObject.SetActive(false);
        costConDesc.gameObject.SetActive(true);
		nTipsLable.text = string.Empty;
    }

    //重置选择  
    public void RestClickMask()
    {
        // Every storage slot is cast to CraftRefreshStorageSlot, so the storage is expected to
        // hold only that slot type.
        List<UIStorageSlot> itemList = storage.slotlist;

        itemList.ForEach(delegate(UIStorageSlot e)
        {
            //去掉背包的选中
            CraftRefreshStorageSlot sltStorage = e as CraftRefreshStorageSlot;

            sltStorage.ChooseMark.SetActive(false);
            
        });
    }

    public void RefreshTransferButtonRunCD(bool isCD)
    {
        // The callback re-enables the button when the delay runs out.
        DelayCallManager.MsgCallback cr = new DelayCallManager.MsgCallback(RefreshTransferButtonEanble);

        if (isCD)
        {
            // The delay is counted in frames from the current frame time: at deltaTime 0.02 it is
            // (int)(3 / 0.02) + 1 = 151 frames, which lasts about three seconds only while the
            // frame rate holds.
            this.btnRefreshTransfer.isEnabled = false;

            //保证CD为3秒 定时器  时间由帧时间而定
            DelayCallManager.Instance().AddDelay(cr, null, (int)(3f / Time.deltaTime) + 1);
        }
        else
        {
            // Ending the cooldown early re-enables the button and removes the pending callback; it
            // does nothing if the button is already enabled.
            if (!this.btnRefreshTransfer.isEnabled)
            {
                this.btnRefreshTransfer.isEnabled = true;

                DelayCallManager.Instance().RemoveDelay(cr);
            }
        }
    }

    //设置成功洗练展现的贴图 主要是用于随机转变到选定时候进行的贴图
    public void SetIsEnableEffect(bool isEnable)
    {
        // Hidden first, so a call with false always leaves the effect off.
        nSuccessEffect.SetActive(false);
        if (!isEnable)
        {
            return;
        }
        // The effect is placed on the row chosen in the first property view.
        int iIndex = this.nFirstPropertyView.GetChooseIndex();

        //错误查询 你点击洗练时候 有用到这个要是检查条件判断
        if (iIndex < 0)
        {
            // A negative index means no row is chosen, and the effect stays hidden.
            JZLog.LogError("Here has Error , normally we can not get iIndex < 0!!!", string.Empty);
            return;
        }

        //这是这个特效的初始位置
        Vector3 iniLocalPos = new Vector3(-234f, 91f, 0f);
        // Each row moves the effect down one grid cell: with cellHeight 40 and iIndex 2 the
        // position is (-234, 91 - 80, 0) = (-234, 11, 0).
        Vector3 sumLocalPos = new Vector3(0f, -this.nFirstPropertyView.nGrid.cellHeight, 0f);

        nSuccessEffect.gameObject.transform.localPosition = iniLocalPos + sumLocalPos * iIndex;

        //添加进入转移或洗练通道的延迟
        DelayCallManager.Instance().AddDelay(delegate(object msg)
        {
            // Shown again through DelayCallManager after a delay of 1 rather than immediately.
            nSuccessEffect.SetActive(true);
        }, null, 1);
    }

    void Awake()
    {
        gInstance = this;
    }

    void Start()
    {
        // Handlers are attached through the UIEventListener component on each button.
        Pool.GetComponent<UIEventListener>(btnRefreshTransfer).onClick = OnClickbtnRefreshTransfer;

        Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;

        Pool.GetComponent<UIEventListener>(nIsNeedTipsBt).onClick = OnClickbtnTips;

        Pool.GetComponent<UIEventListener>(EquipDisappearHintCheckButton).onClick = OnClickEquipDisappearHintCheckButton;
        
        Pool.GetComponent<UIEventListener>(EquipDisappearHintCancelButton).onClick = delegate(GameObject go)
        {
            EquipDisappearHint.SetActive(false);
        };

        ListUtils.ForEach(ref nCostBtList, delegate(UIButton e)
        {
            // Every mode button shares OnClickbtnCostType, which tells them apart by GameObject.
            Pool.GetComponent<UIEventListener>(e).onClick = OnClickbtnCostType;
        });

        // The page starts with the refresh visuals, matching mode 0.
        nRefreshSpsObj.gameObject.SetActive(true);
        nTransferSpsObj.gameObject.SetActive(false);

        //重置界面提示
        this.conDesc.gameObject.SetActive(true);
        this.costConDesc.gameObject.SetActive(true);
        EquipDisappearHint.SetActive(false);
    }

    void OnEnable()
    {
        // Clears any cooldown left from a previous opening of the page.
        RefreshTransferButtonEanble(null);
       
        //重置成功效果
        SetIsEnableEffect(false);

        // Mode 0 is selected again after a delay of 1 instead of at once; PreparePage also selects
        // it directly.
        DelayCallManager.Instance().AddDelay(
            delegate(object msg)
            {
                OnClickbtnCostType(nCostBtList[0].gameObject);
            },
            null, 1);

    }
    

    void OnDestroy()
    {
        gInstance = null;
    }

    //点击显示消耗 
    void OnClickbtnTips(GameObject go)
    {
        //设置显示
        isChooseTips = !isChooseTips;
        // The checkmark follows the flag, which PreparePage reads.
        nIsNeedTipsSp.gameObject.SetActive(isChooseTips);
    }
	
	//点击洗练或转移
    void OnClickbtnCostType(GameObject go)
    {
        // Starts at -1, so a GameObject that matches no button leaves no mode selected and skips
        // the update below. PreparePage and OnEnable pass nCostBtList[0], which gives mode 0.
        indexInfo = -1;
        ListUtils.ForEach(ref nCostBtList, delegate(UIButton e, int i)
        {
            if (e.gameObject == go)
            {
                // Index i is shared by buttons and toggles, so nCostToggleList must be at least as
                // long as nCostBtList.
                nCostToggleList[i].value = true;
                indexInfo = i;
            }
            else
            {
                nCostToggleList[i].value = false;
            }
        });

        if (indexInfo != -1)
        {
            if (indexInfo == 0) //洗练
            {
                this.btnRefreshTransfer.SetButtonLabel("洗炼", true);
				
				//修改类型
                this.nCostTypeLabel.text = "消耗:";
            }
            else if (indexInfo == 1)
            {
                this.btnRefreshTransfer.SetButtonLabel("转移", true);
				
				//修改类型
                this.nCostTypeLabel.text = "消耗:";
            }
			
			//如果装备1和装备都放入
            if (nFirstItem !=null  && nCostItem != null)
            {
                // With both slots filled, the cost uses the higher-level equipment and isCan is
                // refreshed. With only the first filled, the cost is shown for it but isCan keeps
                // its old value. With neither, the cost lines are hidden.
                InvGameItem higherLevelEquip = ( nFirstItem.itemcfg.level < nCostItem.itemcfg.level ? nCostItem : nFirstItem );
		        isCan = nCostView.SetInfo( indexInfo,higherLevelEquip , nFirstItem );
            }
			//装备1 
			else if(nFirstItem != null)
			{
				nCostView.SetInfo( indexInfo,nFirstItem , nFirstItem );
			}
			else
			{
				//重置消耗选项   
				nCostView.RestCostSlot();
			}

            
            // Refresh display applies only in mode 0 with a first item placed.
            bool isUpdate = (indexInfo == 0 && !(nFirstItem == null)) ? true : false;

            //更新 S和C级
            nFirstPropertyView.UpdateSec_cdec(isUpdate);
            nCostPropertyView.UpdateSec_cdec(isUpdate);

            UpdateSec_LGD(indexInfo);
        }
    }

    //M 恢复输入状态
    void RefreshTransferButtonEanble(object msgArg)
    {
        // Used both as the cooldown expiry callback and from OnEnable; the argument is ignored.
        this.btnRefreshTransfer.isEnabled = true;
    }

    void OnClickEquipDisappearHintCheckButton(GameObject go)
    {
        // Confirmation path for when the cost equipment disappears: sends the rows chosen at this
        // moment in both property views.
        SendRefreshReqHandle(nFirstPropertyView.GetChooseIndex(), nCostPropertyView.GetChooseIndex());
        EquipDisappearHint.SetActive(false);
    }

    void SendRefreshReqHandle(int firstChoose, int costChoose)
    {
        EquipReplaceReq req = new EquipReplaceReq();
        // Ids are cast to int, and the zero-based row indices become one-based bytes: rows 0 and 2
        // send index 1 and index_rep 3.
        req.equip_id = (int)nFirstItem.miteminfo.id;
        req.equip_rep_id = (int)nCostItem.miteminfo.id;
        req.index = (byte)(firstChoose + 1);
        req.index_rep = (byte)(costChoose + 1);
        Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_REFRESH_2_REQ");
		
	    //加入CD 防止多次点击
        this.RefreshTransferButtonRunCD(true);

        //恢复重置状态
        SetIsEnableEffect(false);
    }

    void OnClickbtnRefreshTransfer(GameObject go)
    {
        // Checks run in order: both slots filled, then isCan from the last cost calculation, then
        // the mode.
        if (nFirstItem!=null && nCostItem != null)
        {

            //判断是否可行  例如是否材料超过消耗 或者是装备性能满足
            if (isCan)
            {
                //洗炼
                if (indexInfo == 0)
                {
                    int first = nFirstPropertyView.GetChooseIndex();
                    int cost = nCostPropertyView.GetChooseIndex();

                    // Each view returns -1 while no row is chosen in it.
                    if ( first == -1 || cost == -1)
                    {
                        TipsManager.ShowTip("请选择右侧装备一条目标属性，传承至左侧装备指定位置并覆盖");
                    }
                    else
                    {
                        if (ConfigDataManage.getInstance().DataContant.isReplaceCost == 1)
                        {
                            // The confirmation panel copies the cost equipment's name, score and
                            // chosen property from its property view. It shows the equipment's
                            // icon, or an empty slot if the view has no current item.
                            EquipName.text = nCostPropertyView.nItemNameLabel.text;
                            EquipScore.text = nCostPropertyView.nItemPowerLabel.text;
                            EquipProperty.text = nCostPropertyView.GetChoosePropertyDesc();
                            InvGameItem item = nCostPropertyView.GetCurrentGoodsInfo();
                            if (item == null)
                                EquipDisappearCommonItemSlot.ResetSlotStyle();
                            else
                            {
                                EquipDisappearCommonItemSlot.UpdateCommonItemSlot(item, true, false, false, CommonItemSlot.ShowLevelType.strength, true);
                                EquipDisappearCommonItemSlot.txtItemNum.gameObject.SetActive(false);
                            }
                            EquipDisappearHint.SetActive(true);
                        }
                        else
                        {
                            SendRefreshReqHandle(first, cost);
                        }
                    }
                }

                //转移
                else if (indexInfo == 1)
                {
                    EquipAttrExtendReq req = new EquipAttrExtendReq();
                    // Transfer sends the first equipment as child_equip_id and the cost equipment
                    // as equip_id.
                    req.child_equip_id = (int)nFirstItem.miteminfo.id;
                    req.equip_id = (int)nCostItem.miteminfo.id;
                    Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_TRANSFER_2_REQ");
					
					//加入CD 防止多次点击
                    this.RefreshTransferButtonRunCD(true);
                }

                //非操作类型提示
                else
                {
                    TipsManager.ShowTip("请选择操作类型.");
                }
            }
            else
            {
                if ( indexInfo == 0 || indexInfo == 1 )
                {
                    // When the cost cannot be paid, the first active cost line's goods sprite name
                    // gives a material id for the source panel; -1 means none could be read.
                    int itemType = nCostView.CurrentUseCostItem();

                    if (itemType != -1)
                    {
                        int id = itemType; CloseParam cp = new CloseParam();
						
						// The close parameters identify this craft panel and its open type for the
						// material panel.
						cp.name = "UI/Prefab/Craft/CraftPanel2";
						cp.funEx = ((int)CloseParam.OpenType.CraftPanel).ToString();
						
                        TipsManager.ShowMaterialOutPutPanel(id ,cp);
                    }
                    else
                    {
                        TipsManager.ShowTip("消耗材料不足.");
                    }
                }

                //未选择类型
                else
                {
                    TipsManager.ShowTip("请选择操作类型.");
                }
            }
        }
        else
        {
            TipsManager.ShowTip("请先放入装备.");
        }
    }

    // 点击帮助按钮
    void OnClickbtnHelp(GameObject go)
    {
        // The help entry depends only on whether the first mode toggle is on.
        TextTip.show(nCostToggleList[0].value ? 5 : 9);
    }

    // 更新S和C级总体名字
    void UpdateSec_LGD(int type)
    {
        // Type 0 shows the description hints only for empty slots and shows the refresh visuals;
        // any other type hides both hints and shows the transfer visuals.
        if( type == 0 )
        {
            conDesc.gameObject.SetActive(nFirstItem == null);
            costConDesc.gameObject.SetActive(nCostItem == null);

            nRefreshSpsObj.SetActive(true);
            nTransferSpsObj.SetActive(false);
        }
        else
        {
            conDesc.gameObject.SetActive(false);
            costConDesc.gameObject.SetActive(false);

            nRefreshSpsObj.SetActive(false);
            nTransferSpsObj.SetActive(true);
        }
    }
}
