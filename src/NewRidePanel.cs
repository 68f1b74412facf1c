/*
 * Drives the main mount panel: toggling ride state, single and one-key training, and opening the
 * material source panel. Enabling the panel sends MOUNT_OPEN_PANEL, which makes the mediator
 * request fresh mount info, and resets the up and down buttons from MountManager.MountInfo.
 * Training needs info, which sendTheResp must supply first. Each training press checks player
 * level, the final-stage limit and UpdateRide's affordability result before sending a
 * MOUNT_PRACTICE request through NewRideCommand; if the player cannot afford it, the material
 * source panel opens instead.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class NewRidePanel : UIViewBase
{

    public UIButton RideMetarialButton;

    public NewRideProperty nRideProperty;

    public UIButton nUpRideBT;
    public UIButton nDownRideBT;


    MountGetResp cfg;

    /// <summary>
    /// 当前的丹药图片
    /// </summary>
    public UISprite materialIcon;

    /// <summary>
    /// Result of the last UpdateRide call, read right after that call by both training handlers.
    /// </summary>
    bool mCanUp = false;


    /// <summary>
    /// Set only through sendTheResp; both training handlers return early while it is null.
    /// </summary>
    MountGetResp info;
    public ClonePrefab nCloneBuy;

    public UIButton btClickup;

    public UIButton OneKeyLevelUpBtn;

    /// <summary>
    /// 坐骑状态修改
    /// </summary>
    public void UpDownRideBT()
    {
        MountUpDownWillingReq re = new MountUpDownWillingReq();
       // Requests the opposite of the current oper_type: 1 becomes 0, and any other value becomes
       // 1.
       re.oper_type = (byte)((ManagerTemplate<MountManager>.instance.MountInfo.oper_type == 1)?0:1);
        PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, re, NewRideNotes.MOUNT_UP_DOWN_WILL);
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btClickup).onClick = ClickToUp;
        Pool.GetComponent<UIEventListener>(OneKeyLevelUpBtn).onClick = OnClickOneKeyLevelUpBtn;
        Pool.GetComponent<UIEventListener>(RideMetarialButton).onClick = OnClickRideMetarialButton;

        // Opening the panel marks the MOUNT_MAIN red point as read when that node exists.
        RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("MOUNT_MAIN");
        if (node == null) return;
        node.OnRead();
    }

    void OnClickRideMetarialButton(GameObject go)
    {
        // The sprite name doubles as the item id, so it must be a numeric string; otherwise
        // Convert.ToInt32 throws.
        int itemId = System.Convert.ToInt32(materialIcon.spriteName);
        CloseParam c = new CloseParam();
        c.name = "UI/Prefab/Mount/MountPanel";
        TipsManager.ShowMaterialOutPutPanel(itemId, c);
    }

    void OnEnable()
    {
        PureMVC.Patterns.Facade.Instance.SendNotification(NewRideNotes.MOUNT_OPEN_PANEL);
        cfg = ManagerTemplate<MountManager>.instance.MountInfo;
        ReSetMountState();
    }

    void ReSetMountState()
    {
        if (ManagerTemplate<MountManager>.instance.MountInfo == null)
        {
            return;
        }
        // For oper_type 0 or 1 exactly one button shows, and for other values neither does; a null
        // MountInfo leaves the buttons as they were.
        nUpRideBT.gameObject.SetActive(ManagerTemplate<MountManager>.instance.MountInfo.oper_type == 0);
        nDownRideBT.gameObject.SetActive(ManagerTemplate<MountManager>.instance.MountInfo.oper_type == 1);
    }

    /// <summary>
    /// 坐骑状态
    /// </summary>
    /// <param name="rep"></param>
    public void UpDown(MountUpDownResp rep)
    {
        nUpRideBT.gameObject.SetActive(rep.oper_type==0);
        nDownRideBT.gameObject.SetActive(rep.oper_type==1);
    }

    public void ShowInfo(MountGetResp rep)
    {
        nRideProperty.showInfoProperty(rep);
    }

    /// <summary>
    /// 关闭坐骑
    /// </summary>
    public void ClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Ride/NewRidePanel");
    }


    public void _RefreshCoin()
    {
        nRideProperty._RefreshCoins();
        
    }

    void BtRefreshCD()
    {
        // Re-enables the single training button 0.3 seconds later through Unity's Invoke by method
        // name, so Refreshbt must keep that name.
        Invoke("Refreshbt", 0.3f);
    }
    void Refreshbt()
    {
        btClickup.isEnabled = true;
    }
    void OnDisable()
    {
        // Disabling the panel re-enables the single training button, so it does not stay locked
        // after a send.
        Refreshbt();
    }

    /// <summary>
    /// 点击培养
    /// </summary>
    /// <param name="go"></param>
    public void ClickToUp(GameObject go)
    {
        if (info == null)
        {
            ///判断坐骑为空状态
            return;
        }

        MountPracticeReq re = new MountPracticeReq();
        Config.Mountcfg cfg = ManagerTemplate<MountManager>.instance.GetMountCfg(info.cfg_id);

        if (cfg != null && cfg.reqPlayerLv > PlayerManager.me.lv)
        {
              TipsManager.ShowTip("玩家等级要求达到"+cfg.reqPlayerLv +"级");
            return;
        }
        // At the last star of a stage with no points and no next config, training stops without a
        // message.
        if (info.star == cfg.starsPerId && info.point == 0 && cfg.nextId==0)
        {
            return;
        }

        // Type 0 marks a single training request; the one-key handler sends 1.
        re.type = 0;
        UpdateRide(re,cfg);
        if (mCanUp)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, re, NewRideNotes.MOUNT_PRACTICE);
            // Blocks repeated presses until Refreshbt re-enables the button.
            btClickup.isEnabled = false;
        }
        else {
            OnClickRideMetarialButton(RideMetarialButton.gameObject);
        }
       
    }

    /// <summary>
    /// 道具修改
    /// </summary>
    void UpdateRide(MountPracticeReq re,Config.Mountcfg cfg)
    {
        // Uses the first condition when the item count covers it; otherwise it tries the second
        // condition against the player's currency. Example: needing 5 items with 3 in the bag, and
        // 100 currency with 150 held, sets item to the second goodsId and mCanUp to true. With
        // only 80 held, both fail and mCanUp becomes false.
        int need = cfg.upCond[0].num;
        int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.upCond[0].goodsId);
        if (need > count)
        {
            if (cfg.upCond.Count > 1)
            {
                need = cfg.upCond[1].num;
                count = ManagerTemplate<PlayerManager>.instance.GetCurrencyNum(cfg.upCond[1].goodsId);
                if (need <= count)
                {
                    mCanUp = true;
                    re.item = cfg.upCond[1].goodsId;
                    return;
                }
            }
        }
        else {
            mCanUp = true;
            re.item = cfg.upCond[0].goodsId;
            return;
        }
        mCanUp = false;
    }

    /// <summary>
    /// 弹出提示
    /// </summary>
    void ShowTiShi()
    {
        TiShiView munberCreamView = (TiShiView)nCloneBuy.instance;
        munberCreamView.setEvent(BuyRide, CloseRide);
        munberCreamView.setBtName("购 买", "关 闭", 0, 0, 1, string.Empty, string.Empty);
        munberCreamView.setDec(OTManager.instance.GetOT("mount.goods.cost.lack"), 0, 0);
        nCloneBuy.SetActive(true);
    }

    void BuyRide(GameObject obj)
    {
    }


    void CloseRide(GameObject obj)
    {
        nCloneBuy.SetActive(false);
    }



    public void sendTheResp(MountGetResp rep)
    {
        info = rep;
    }


    void OnClickOneKeyLevelUpBtn(GameObject go)
    {
        // Null means no VIP level is configured for one-key training, which shows an error and
        // stops.
        int? availableLevel = ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel(V_Function.V_OPERATE_MOUNT_TRAIN_ONEKEY);
        string message;

        if (availableLevel.HasValue == false)
        {
            message = "数据配置错误，无法找到功能开启VIP等级";

            JumpVIPPanel.Show(message);
            return;
        }
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Mount/MountPanel";
        closeParam.funEx = "0";
        // The VIP check runs before the info check, so a player below the required level is sent
        // to the VIP panel even with no mount data.
        if (availableLevel.Value > PlayerManager.me.vip)
        {
            message = OTManager.instance.GetOT("vip_too_low_for_function", new string[] { "一键培养坐骑" }) + "\n"
               + OTManager.instance.GetOT("level_up_vip_to_activate_function", new string[] { availableLevel.Value.ToString() });

            JumpVIPPanel.Show(message, closeParam);
            return;
        }

        if (info == null)
        {
            return;
        }

        MountPracticeReq re = new MountPracticeReq();
        Config.Mountcfg cfg = ManagerTemplate<MountManager>.instance.GetMountCfg(info.cfg_id);

        if (cfg != null && cfg.reqPlayerLv > PlayerManager.me.lv)
        {
            TipsManager.ShowTip("玩家等级要求达到" + cfg.reqPlayerLv + "级");
            return;
        }

        if (info.star == cfg.starsPerId && info.point == 0 && cfg.nextId == 0)
        {
            return;
        }

        // Type 1 marks the one-key request.
        re.type = 1;
        UpdateRide(re, cfg);
        if (mCanUp)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, re, NewRideNotes.MOUNT_PRACTICE);
            OneKeyLevelUpBtn.isEnabled = false;
        }
        else
        {
            OnClickRideMetarialButton(RideMetarialButton.gameObject);
        }
    }
}
