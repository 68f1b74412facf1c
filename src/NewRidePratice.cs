/*
 * Handles single and one-key mount training outside the main panel, with the same guards as
 * NewRidePanel: mount info from sendTheResp, player level, the final-stage limit and a VIP check
 * for one-key. It differs in how affordability is judged: UpdateRide looks for the first listed
 * condition whose item count is met. A failed check shows a shortage tip instead of opening the
 * material source panel. A successful check sends MOUNT_PRACTICE through NewRideCommand and
 * disables the pressed button.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;

public class NewRidePratice : MonoBehaviour
{
    /// <summary>
    /// Set by UpdateRide and read right after it by both handlers.
    /// </summary>
    bool mCanUp = false;
    MountGetResp info;
    public ClonePrefab nCloneBuy;

    public UIButton btClickup;

    public UIButton OneKeyLevelUpBtn;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btClickup).onClick = ClickToUp;
        Pool.GetComponent<UIEventListener>(OneKeyLevelUpBtn).onClick = OnClickOneKeyLevelUpBtn;
    }
    void BtRefreshCD()
    {
        // Invoke finds Refreshbt by name after 0.3 seconds, so renaming that method breaks the
        // delay.
        Invoke("Refreshbt", 0.3f);
    }
    void Refreshbt()
    {
        btClickup.isEnabled = true;
    }
    void OnDisable()
    {
        // Re-enables only the single training button when the component is disabled.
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
            TipsManager.ShowTip("玩家等级要求达到" + cfg.reqPlayerLv + "级");
            return;
        }
        // A config at its last star with no points and no next id cannot be trained further, so
        // the press is ignored.
        if (info.star == cfg.starsPerId && info.point == 0 && cfg.nextId == 0)
        {
            return;
        }
        re.type = 0;
        UpdateRide(re, cfg);
        if (mCanUp)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, re, NewRideNotes.MOUNT_PRACTICE);
            btClickup.isEnabled = false;
        }
        else
        {
            TipsManager.ShowTip("升级材料不足，请去宝藏秘境副本获取或在商城购买后升级！");
        }
    }

    /// <summary>
    /// 道具修改
    /// </summary>
    void UpdateRide(MountPracticeReq re, Config.Mountcfg cfg)
    {
        // Tries conditions in list order, all against item counts, and the first one covered wins.
        // Example: with conditions of 5 of item A and 2 of item B, and counts of 3 and 4, B is
        // sent. If the last condition tried fails, mCanUp ends false.
        int need = 0;
        for (int i = 0; i < cfg.upCond.Count; i++)
        {
            need = cfg.upCond[i].num;
            int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.upCond[i].goodsId);
            if (count >= need)
            {
                re.item = cfg.upCond[i].goodsId;
                mCanUp = true;
                return;
            }
            else
            {
                mCanUp = false;
            }
        }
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
        int vip = PlayerManager.me.vip;

        int? availableLevel = ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel(V_Function.V_OPERATE_MOUNT_TRAIN_ONEKEY);
        string message;

        // With no VIP level configured for one-key training, an error is shown and the handler
        // stops.
        if (availableLevel.HasValue == false)
        {
            message = "数据配置错误，无法找到功能开启VIP等级";

            JumpVIPPanel.Show(message);
            return;
        }
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/Mount/MountPanel";
        closeParam.funEx = "0";
        // Players below the configured VIP level are sent to the VIP panel, with a close parameter
        // naming MountPanel.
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
        // Type 1 marks one-key training, against 0 in ClickToUp.
        re.type = 1;
        UpdateRide(re, cfg);
        if (mCanUp)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, re, NewRideNotes.MOUNT_PRACTICE);
            OneKeyLevelUpBtn.isEnabled = false;
        }
        else
        {
            TipsManager.ShowTip("升级材料不足，无法升级！");
        }
    }
}
