/*
 * Presents the daily login rewards as a recycled loop scroll list. UpdatePanel runs from Start,
 * OnEnable and the IViewDataUpdate hook. It filters the LoginAwardManager response and either
 * refreshes the existing loop items in place or rebuilds them, with OnScrollViewItemInit binding
 * each item to a OneDayLoginAwardScrollView. A second path, BuildDailyLoginGiftComponentList,
 * instead clones OneDayLoginAward cards one per frame through a coroutine. That path shares the
 * index, day and alreadyGetCount fields with CreateItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;
using NetProtocol;
using System.Linq;
public class LoginAwardView : UIViewBase ,IViewDataUpdate {


    public UIScrollView dragscrollview;
    public UIGrid gridView;
    public UIButton btnLeft;
    public UIButton btnRight;
    public UILabel loginAwardsIsEmpty;
    public UIPanel DailyLoginGiftPanel;
    public GameObject OneDayLoginObj;

    /// <summary>
    /// Copy of the response list consumed by the coroutine build.
    /// </summary>
    private List<PlayerLoginRewardDataInfo> initList;
    private List<CommonItemSlot> mListSlot = new List<CommonItemSlot>();
    private bool IsFirst = true;
    private List<OneDayLoginAward> oneDayLoginAwardList= new List<OneDayLoginAward>();
    
    private PlayerLoginRewardDataResp stateData;
    /// <summary>
    /// Build cursors shared by CreateAwardList and CreateItem: index is the next card slot, day the
    /// 1-based position in the response list, and alreadyGetCount counts entries skipped as already
    /// taken.
    /// </summary>
    private int index, day, alreadyGetCount;
    private LoginRewardConfigTbl loginRewardTbl;
    public LoopScrollView loopScrollView;
    

    /// <summary>
    /// Refreshes from the latest manager data and always reports success.
    /// </summary>
    public bool UpdateData(params object[] args)
    {
        UpdatePanel();
        return true;
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnLeft).onClick = OnClickScrollLeft;
        Pool.GetComponent<UIEventListener>(btnRight).onClick = OnClickScrollRight;
        // Cached once here; the coroutine build path does nothing until this is set.
        loginRewardTbl = ManagerTemplate<LoginAwardManager>.instance.getLoginRewardTbl;
        UpdatePanel();
        IsFirst = false;
    }

    void OnEnable()
    {
        UpdatePanel();
    }

    void OnDisable()
    {
        loopScrollView.Clean();
    }

    public void OnClickScrollLeft(GameObject go)
    {
        // Scrolls one fixed step left; the right button uses the same step with the opposite sign.
        dragscrollview.Scroll(-1.8f);
    }

    public void OnClickScrollRight(GameObject go)
    {
        dragscrollview.Scroll(1.8f);
    }

    public void UpdatePanel()
    {
        PlayerLoginRewardDataResp serverData = ManagerTemplate<LoginAwardManager>.instance.responeData;
        // Both the login-reward and the daily-login-gift responses must be present; otherwise the
        // list is left unchanged.
        if (serverData != null && ManagerTemplate<DailyLoginGiftManager>.instance.responeData != null)
        {
            List<PlayerLoginRewardDataInfo> listInfo = serverData.login_reward_data.ToList();
            // Drops past and current days whose status is not 1, keeping every future day plus
            // earlier days with status 1. With current_day 3, the entries (day 1, status 2), (day
            // 2, status 1) and (day 4, status 0) leave days 2 and 4.
            listInfo.RemoveAll(delegate(PlayerLoginRewardDataInfo e)
            {
                return e.day <= serverData.current_day && e.status != 1;
            });
            InitScrollViewDataLit(listInfo);
        }
    }

    private void CreateItem(PlayerLoginRewardDataInfo playerLoginRewardDataInfo)
    {
        // Status 2 entries get no card and do not advance index, so later cards fill the gap.
        if (playerLoginRewardDataInfo.status == 2)
        {
            alreadyGetCount++;
            return;
        }

        Vector3 pos=Vector3.zero;
        pos.x = index * 130;

        GameObject mNewtype = null;
        OneDayLoginAward dailyRewards = null;
        // Cards are pooled. One is cloned from the OneDayLoginObj template under its parent only
        // when the pool has none at this index; otherwise the earlier card is reused.
        if (oneDayLoginAwardList.Count <= index)
        {
            mNewtype = NGUITools.AddChild(OneDayLoginObj.gameObject.transform.parent.gameObject, OneDayLoginObj.gameObject);
            dailyRewards = mNewtype.GetComponent<OneDayLoginAward>();
            oneDayLoginAwardList.Add(dailyRewards);
        }
        else
        {
            mNewtype = oneDayLoginAwardList[index].gameObject;
            dailyRewards = oneDayLoginAwardList[index];
        }

        mNewtype.SetActive(true);
        // The config row is looked up by the 1-based list position set in CreateAwardList, not by
        // the entry's own day field.
        Config.LoginRewardData cfgData = GetCfgData(day);
        if (cfgData != null)
        {
            dailyRewards.setOneDayLoginPanelDeta(cfgData);
        }
        if (day <= stateData.login_reward_data.Length)
        {
            dailyRewards.SetState(playerLoginRewardDataInfo);
        }
        if (gridView != null)
        {
            gridView.Reposition();
        }

        // Advanced only after a card is filled, so index equals the number of cards shown so far.
        index++;
    }

    Config.LoginRewardData GetCfgData(int day)
    {
        // Returns null when the table is not loaded, and also when no row has this id.
        if (loginRewardTbl == null || loginRewardTbl.data == null)
        {
            return null;
        }

        return loginRewardTbl.data.Find(delegate(Config.LoginRewardData e)
        {
            return e.id == day;
        });
    }

    /// <summary>
    /// 这个是一次全部生成8个
    /// </summary>
    /// <param name="resp"></param>
    public void BuildDailyLoginGiftComponentList(PlayerLoginRewardDataResp resp)
    {
        index = 0;
        day = 0;

        stateData = resp;
        alreadyGetCount = 0;

        // Hides every pooled card first, so cards left over from a longer earlier list stay
        // hidden.
        for (int i = 0; i < oneDayLoginAwardList.Count; i++)
        {
            oneDayLoginAwardList[i].gameObject.SetActive(false);
        }

        
        if (loginRewardTbl != null && resp != null)
        {
            initList = new List<PlayerLoginRewardDataInfo>(resp.login_reward_data);
            // Stops any build still running, so two coroutines cannot write the shared cursors at
            // once.
            StopAllCoroutines();
            StartCoroutine(CreateAwardList(initList));
        }
    }

    IEnumerator CreateAwardList(List<PlayerLoginRewardDataInfo> initList)
    {
        for (int i = 0; i < initList.Count; i++)
        {
            day = i + 1;
            CreateItem(initList[i]);
            // Builds one card per frame.
            yield return 0;
        }
        yield return 0;
            // Resets the scroll position one frame after the last card is built.
            dragscrollview.ResetPosition();
    }

    private void InitScrollViewDataLit(List<PlayerLoginRewardDataInfo> listInfo)
    {
        // When the item count is unchanged, items are updated in place. iIndex advances once per
        // callback, so the nth callback compares against listInfo[n]. Compare returns 0 for an
        // item whose day or status changed.
        if (loopScrollView.mListData != null && listInfo.Count == loopScrollView.mListData.Count)
        {
            int iIndex = 0;
            loopScrollView.UpdateData(
                delegate(LoopScrollViewItemData _data)
                {
                    OneDayLoginAwardScrollViewDate data = _data as OneDayLoginAwardScrollViewDate;
                    return data.Compare(listInfo[iIndex++]);
                });
        }
        else
        {
            // A different count rebuilds all item data and re-initialises the loop view, with
            // OnScrollViewItemInit as the binder.
            List<LoopScrollViewItemData> listView = new List<LoopScrollViewItemData>();
            int count = listInfo.Count;
            for (int i = 0; i < count; i++)
            {
                OneDayLoginAwardScrollViewDate newData = new OneDayLoginAwardScrollViewDate();
                newData.SetData(listInfo[i]);
                listView.Add(newData);
            }
            loopScrollView.Init(listView, OnScrollViewItemInit);
        }
    }

    /// <summary>
    /// Binds a recycled widget to its data item by forwarding the stored reward info to the
    /// widget's OneDayLoginAwardScrollView.
    /// </summary>
    private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        OneDayLoginAwardScrollViewDate data = _data as OneDayLoginAwardScrollViewDate;
        OneDayLoginAwardScrollView itemView = item.mWidget.GetComponent<OneDayLoginAwardScrollView>();
        itemView.SetData(data.GetData());
    }
}
