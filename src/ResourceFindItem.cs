/*
 * Drives one row of the resource find-back list for a single module. SetLocalData binds the static
 * config and button labels and must run before UpateView. UpateView reads the server reward entry,
 * fills the count and prices, and enables the buttons. Each button opens the shared confirmation
 * panel in coin or gold mode for this module, and the gold button is gated by VIP level.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class ResourceFindItem : MonoBehaviour
{
    public UILabel txtTitle;
    public UILabel txtTimes;
    public UIButton btnCoinFind;
    public UILabel nameBtnCoinFind;
    public UIButton btnGoldFind;
    public UILabel nameBtnGoldFind;
    public UIGrid gridResources;
    public GameObject itemTemplate;
    Config.CfgFindBack cfgData;
    /// <summary>
    /// Reward entry from the last refresh. It is null when the server has none for this module, and
    /// CanFindBack treats that as nothing to recover.
    /// </summary>
    NetProtocol.IdReward curRewardData;
    public CommonItemSlot rewardShow;
    List<GameObject> rewardItems = new List<GameObject>();
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnCoinFind).onClick = OnClickedCoinFind;
        Pool.GetComponent<UIEventListener>(btnGoldFind).onClick = OnClickedGoldFind;
    }

    void OnClickedCoinFind(GameObject go)
    {
        GameObject panel = UIManager.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty);
        panel.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.coin, cfgData);

    }

    void OnClickedGoldFind(GameObject go)
    {
        // A null required VIP level shows a jump prompt with a fixed message and no jump
        // parameters. A required level above the player's also stops here with a prompt; otherwise
        // the gold confirmation opens.
        int? needVip = NewActivityManager.instance.GetDiamondResourceFindBackAvailableVip();
        if (needVip == null)
        {
            string title = "数据配置错误，无法找到功能开启VIP等级";
            JumpVIPPanel.Show(title, null);
            return;
        }
        if (needVip.Value > PlayerManager.me.vip)
        {
            CloseParam param = new CloseParam();
            param.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
            param.funEx = "5";
            string title = OTManager.instance.GetOT("vip_too_low_for_function", new string[] { "钻石找回" }) + "\n" + OTManager.instance.GetOT("level_up_vip_to_activate_function", new string[] { needVip.Value.ToString() });
            JumpVIPPanel.Show(title, param);
            return;
        }
        GameObject panel = UIManager.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty);
        panel.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.gold, cfgData);
    }

    /// <summary>
    /// Resets the row to a zero count and disabled buttons; reward clones are hidden but kept.
    /// </summary>
    void CleanView()
    {
        txtTimes.text = "奖励数量 ：0[-]";
        btnCoinFind.isEnabled = false;
        btnGoldFind.isEnabled = false;
        foreach (GameObject item in rewardItems)
        {
            item.gameObject.SetActive(false);
        }
    }

    void SetRemoteData()
    {
        CleanView();
        NetProtocol.IdReward reward = NewActivityManager.instance.GetFindBackInfoById(cfgData.module);
        curRewardData = reward;
        if (reward != null)
        {
            txtTimes.text = "奖励数量 ：" + reward.times + "[-]";
            // Prices scale with remaining times. Example: coinCost 20 and 3 times show 60 on the
            // coin button, while 0 times leaves both buttons disabled.
            btnCoinFind.mLabel.text = (cfgData.coinCost * reward.times).ToString();
            btnGoldFind.mLabel.text = (cfgData.goldCost * reward.times).ToString();
            btnCoinFind.isEnabled = reward.times != 0;
            btnGoldFind.isEnabled = reward.times != 0; 
            
            rewardShow.UpdateSlot(cfgData.showIconId,Vector3.zero, null, true);
        }
        gridResources.Reposition();
        itemTemplate.SetActive(false);
    }

    public bool CanFindBack()
    {
        return curRewardData != null && curRewardData.times > 0 ;
    }

    public void SetLocalData(Config.CfgFindBack cfg)
    {
        cfgData = cfg;
        txtTitle.text = cfg.showName;
        // The labels are assigned here, before SetButtonLabel and before SetRemoteData writes the
        // prices through mLabel.
        btnCoinFind.mLabel = nameBtnCoinFind;
        btnCoinFind.SetButtonLabel(cfg.btn1, true);
        btnGoldFind.mLabel = nameBtnGoldFind;
        btnGoldFind.SetButtonLabel(cfg.btn2, true);
    }

    public void UpateView()
    {
        SetRemoteData();
    }
}
