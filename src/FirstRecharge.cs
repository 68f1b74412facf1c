/*
 * Shows a panel for gift 1. On each init it wires the close, recharge and claim buttons to
 * notifications, then shows either the recharge button or the claim button depending on whether
 * the gift can be claimed. On the first init only, it fills the reward slots from the gift's goods
 * list, skipping goods whose career is neither 0 nor the player's. The slots come from the
 * inspector's clone prefabs, which taskAwardItemList builds lazily the first time it is used.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

public class FirstRecharge : Panel
{
    public UIButton closeButton;
    public UIButton recharge;
    public UIButton getAward;

    //The items set in the inspector.
    public List<ClonePrefab> cloneTaskAwardItemList;

	//初始化控件
	protected override void _Init()
	{
        Pool.GetComponent<UIEventListener>(closeButton).onClick = this.OnClose;
        Pool.GetComponent<UIEventListener>(recharge).onClick = this.OnRecharge;
        Pool.GetComponent<UIEventListener>(getAward).onClick = this.OnGetAward;

        // This runs on every init, before the isInit check, so the button choice follows the
        // gift's current state each time the panel is initialised.
        if (ManagerTemplate<GiftManager>.instance.GetGiftState(1) == GiftManager.GiftState.CAN_GET)
        {
            recharge.gameObject.SetActive(false);
            getAward.gameObject.SetActive(true);
        }
        else
        {
            recharge.gameObject.SetActive(true);
            getAward.gameObject.SetActive(false);
        }

	    // isInit is per instance, so the reward slots are filled once for each instance of this
	    // panel.
	    if (isInit)
	        return;

        // This is set before the data lookup. If GetData returns null, the slots stay empty and
        // later inits do not try again.
        isInit = true;

        #region 刷新任务奖励
        Config.GiftData data = ManagerTemplate<GiftManager>.instance.GetData(1);
        if (data == null)
            return;
        
        int index;
        int shows = 0;
        Config.ItemReward reward = null;
        TaskAwardItem taskAwardItemListtem = null;
        // shows counts filled slots while index walks the goods. For example, 5 goods where goods
        // 2 and 4 belong to another career fill slots 0, 1 and 2 with goods 1, 3 and 5.
        for (index = 0; index < data.goods.Count; index++)
        {
            reward = data.goods[index];
            Config.Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(reward.gid);
            if (goods.career == 0 || goods.career == PlayerManager.me.career)
            {              
                taskAwardItemListtem = taskAwardItemList[shows];
                taskAwardItemListtem.IsShowTips = true;
                taskAwardItemListtem.IsShowName = false;

                taskAwardItemListtem.SetData(reward);
                shows ++;
                // Stops once every slot is filled, so any further matching goods are ignored.
                if (shows >= taskAwardItemList.Count)
                    return;
            }
    
        }
        #endregion
    }

    private void OnGetAward(GameObject go)
    {
        Facade.Instance.SendNotification(GiftCommand.NAME, 1, "get_gift_req");
    }

    private void OnRecharge(GameObject go)
    {
        Facade.Instance.SendNotification("recharge_show_panel");
    }

    private void OnClose(GameObject go)
    {
        Facade.Instance.SendNotification("gift_show_first_recharge_panel");
    }


    private List<TaskAwardItem> _taskAwardItemList;
    /// <summary>
    /// Created on first access from cloneTaskAwardItemList, with one TaskAwardItem per clone prefab
    /// in inspector order; later accesses reuse the same list.
    /// </summary>
    private List<TaskAwardItem> taskAwardItemList
    {
        get
        {
            if (_taskAwardItemList == null)
            {
                _taskAwardItemList = new List<TaskAwardItem>();
                cloneTaskAwardItemList.ForEach(e =>
                {
                    _taskAwardItemList.Add(e.GetObject<TaskAwardItem>(true));
                });
            }

            return _taskAwardItemList;
        }
    }

    private bool isInit = false;
}
