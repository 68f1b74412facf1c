/*
 * Base for reward-claiming activity panels. _Init wires the buttons, builds a fixed set of
 * maxrewardnum slots from RewardTemplate, then calls _SubInit. Subclasses supply setup, closing
 * and claiming through the three virtual hooks, which do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class TakeRewardActivityView : Panel
{
	public GameObject RewardTemplate;
	public UIButton btnClose;
	public UIButton btnGetReward;
	public UIGrid grid;
    public GameObject tipsPlace;
	private bool isbuild = false;

	private int maxrewardnum = 4;

    private List<CommonItemSlot> rewardslotlist = new List<CommonItemSlot>(); 
	protected override void _Init()
    { 
        if (btnClose != null)
        {
            // The close button is optional; btnGetReward has no such check, so it must be
            // assigned.
            Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
        }
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickbtnGetReward;
        BuildRewardList() ;           
        _SubInit();
	}

    void OnClickbtnClose(GameObject go)
    {            
        _ClosePanel(); 
    }

    void OnClickbtnGetReward(GameObject go)
    {
        _GetReward();
    }

    void BuildRewardList()
    {       
        // isbuild stops a repeated build from adding another maxrewardnum slots.
        if (!isbuild)
        {
            for (int i = 0; i < maxrewardnum; ++i)
            {
                GameObject itemobj = NGUITools.AddChild(grid.gameObject, RewardTemplate);
                CommonItemSlot commonslot = itemobj.GetComponent<CommonItemSlot>();
                rewardslotlist.Add(commonslot);
            }
            grid.Reposition();
            isbuild = true;
        }  
    }

    public void FillRewardList(List<InvGameItem> itemlist)
    {
        // Slot i gets item i and the remaining slots are cleared with id 0: two items fill slots 0
        // and 1 and clear 2 and 3, and items past the slot count are not shown.
        for (int i = 0; i < rewardslotlist.Count;++i )
        {
            if (i < itemlist.Count)
            {
                rewardslotlist[i].UpdateSlotWithLocalNameLabel(itemlist[i].itemcfg.id, itemlist[i].total, tipsPlace, true);
            }
            else
            {
                rewardslotlist[i].UpdateSlotWithLocalNameLabel(0, 0, null, false);
            }
        }    
    }
    #region 子类实现

    /// <summary>
    /// 子类专用初始化
    /// </summary>
    protected virtual void _SubInit()
    {
        
    }

    /// <summary>
    /// 子类专用关闭接口
    /// </summary>
    protected virtual void _ClosePanel()
    {

    }

    /// <summary>
    /// 子类专属领取奖励接口
    /// </summary>
    protected virtual void _GetReward()
    {

    }
    #endregion
}
