/*
 * Lists every find-back module except the offline one as ResourceFindItem rows, and offers coin or
 * gold recovery of all modules at once. Start wires the buttons and builds the rows from the
 * template. UpdateData then refreshes the currency labels, asks each row to reload and hides rows
 * with nothing left. It enables the bulk buttons only when some row can still recover. Both bulk
 * buttons open FindBackComfirmPanel in an aggregate mode, and disabling this view raises the event
 * that closes that panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class ResourceFindView : UIViewBase, IViewDataUpdate
{
    public UIButton btnOneKey;
    public UIButton btnPerfect;
    public UIGrid gridItems;
    public UILabel txtInfo;
    public GameObject templateItem;
    public GameObject objNoFindTips;
    public UIScrollView scrollView;

    public UILabel coinCount;
    public UILabel bindGoldCount;
    public UILabel glodCount;

    List<ResourceFindItem> items = new List<ResourceFindItem>();

    /// <summary>
    /// Always returns true. OnEnable runs before Start, so on the first enable the row list is
    /// empty and only the currency labels change; InitGridItems calls this again once rows exist.
    /// With no recoverable rows, the no-find tip shows and both buttons stay disabled. The info
    /// text comes from the first table entry.
    /// </summary>
    public bool UpdateData(params object[] args)
    {
        coinCount.text = (PlayerManager.instance.GetPlayerMoney(Config.ConfigGroup.PLAYER_CURRENCY_COIN)).ToString();
        bindGoldCount.text = (PlayerManager.instance.GetPlayerMoney(Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD)).ToString();
        glodCount.text = (PlayerManager.instance.GetPlayerMoney(Config.ConfigGroup.PLAYER_CURRENCY_GOLD)).ToString();
  
        bool canFind = false;
        foreach (ResourceFindItem item in items)
        {
            if (item != null)
            {
                item.UpateView();
                item.gameObject.SetActive(item.CanFindBack());
                canFind = canFind || item.CanFindBack();
            }
        }
        btnOneKey.isEnabled = canFind;
        btnPerfect.isEnabled = canFind;

        objNoFindTips.SetActive(!canFind);
        List<Config.CfgFindBack> findBackCfg = NewActivityManager.instance.nFindBackTbl.data;
        txtInfo.text = findBackCfg[0].desc;

        gridItems.Reposition();
        return true;
    }


    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnOneKey).onClick = OnClickedCoinFind;
        Pool.GetComponent<UIEventListener>(btnPerfect).onClick = OnClickedGoldFind;
        InitGridItems();
    }

    void OnEnable()
    {
        UpdateData();
        EventManager.instance.AddEventListener(PlayerManager.instance, ProtocolEventName.UPDATE_PLAYER_INFO, _OnPlayerInfoUpdate);
    }

    void OnDisable()
    {
        // Raised before the listener is removed, so an open confirmation dialog closes together
        // with this view.
        EventManager.instance.DispatchEvent(EventManager.instance, "CLOSE_FIND_RESCOURE_PANEL");
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
    }

    /// <summary>
    /// Refreshes only the currency labels on player info changes; rows are not reloaded here.
    /// </summary>
    void _OnPlayerInfoUpdate(params object[] args)
    {
        coinCount.text = (PlayerManager.instance.GetPlayerMoney(Config.ConfigGroup.PLAYER_CURRENCY_COIN)).ToString();
        bindGoldCount.text = (PlayerManager.instance.GetPlayerMoney(Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD)).ToString();
        glodCount.text = (PlayerManager.instance.GetPlayerMoney(Config.ConfigGroup.PLAYER_CURRENCY_GOLD)).ToString();
    }

    /// <summary>
    /// Each clone gets its config before it is parented and is named after its module number.
    /// </summary>
    void InitGridItems()
    {
        List<Config.CfgFindBack> findBackCfg = NewActivityManager.instance.nFindBackTbl.data;
        foreach (Config.CfgFindBack cfg in findBackCfg)
        {
            if (cfg.module == Config.ConfigGroup.FIND_BACK_MODULE_OFF_LINE)
            {
                continue;
            }
            GameObject item = Instantiate(templateItem);
            item.GetComponent<ResourceFindItem>().SetLocalData(cfg);
            item.name = cfg.module.ToString();
            NGUITools.AddChild(templateItem.transform.parent.gameObject, item, false);
            items.Add(item.GetComponent<ResourceFindItem>());
        }
        gridItems.Reposition();
        templateItem.SetActive(false);

        UpdateData();
    }

    void OnClickedCoinFind(GameObject go)
    {
        GameObject panel = UIManager.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty);
        // The first table entry supplies the dialog text and the reward lookup that SetData checks
        // first; the amounts themselves cover all modules.
        panel.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.coinAll, NewActivityManager.instance.nFindBackTbl.data[0]);
    }

    void OnClickedGoldFind(GameObject go)
    {
        // Same VIP gate as the row's gold button, except the jump parameters are also passed when
        // the required level is null.
        int? needVip = NewActivityManager.instance.GetDiamondResourceFindBackAvailableVip();
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
        param.funEx = "5";
        if (needVip == null)
        {
            string title = "数据配置错误，无法找到功能开启VIP等级";
            JumpVIPPanel.Show(title, param);
            return;
        }
        if (needVip.Value > PlayerManager.me.vip)
        {
            string title = OTManager.instance.GetOT("vip_too_low_for_function", new string[] { "钻石找回" }) + "\n" + OTManager.instance.GetOT("level_up_vip_to_activate_function", new string[] { needVip.Value.ToString() });
            JumpVIPPanel.Show(title, param);
            return;
        }
        GameObject panel = UIManager.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty);
        panel.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.goldAll, NewActivityManager.instance.nFindBackTbl.data[0]);
    }
}
