/*
 * Lists the daily login gift days in a scrolling panel, building one row per frame.
 * BuildDailyLoginGiftComponentList hides the existing rows, resets the counters and queues a copy
 * of the server entries. Update then takes one entry a frame, and CreateItem places a pooled or
 * new OneDayLoginGift row, fills it from the config table by day and sets its claim state. Rows
 * are reused by position, so a rebuild overwrites the earlier rows in order.
 */
using System;
using System.Collections.Generic;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class DailyLoginGiftView : Panel
{
    public UIScrollView dragscrollview;

    public UIPanel DailyLoginGiftPanel;

    public UIButton btnClose;

    public GameObject OneDayLoginObj;

    public LoginRewardConfigTbl loginRewardTbl;
    List<CommonItemSlot> mListSlot = new List<CommonItemSlot>();
    public List<OneDayLoginGift> oneDayLoginGiftList = new List<OneDayLoginGift>();
    public Dictionary<int, OneDayLoginGift> myDictionary = new Dictionary<int, OneDayLoginGift>();

    List<PlayerLoginRewardDataInfo> initList;
    PlayerLoginRewardDataResp stateData;
    int index = 0;
    int day = 0;
    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickBtnClose;

        loginRewardTbl = ManagerTemplate<DailyLoginGiftManager>.instance.getLoginRewardTbl;
    }

    protected override void _Init()
    {
        UpdatePanel();
        dragscrollview.ResetPosition();
    }

    public void UpdatePanel()
    {
        PlayerLoginRewardDataResp response = ManagerTemplate<DailyLoginGiftManager>.instance.responeData;
        BuildDailyLoginGiftComponentList(response);
    }

    private void OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification(DailyLoginGiftNotes.CLOSE_PANEL);
    }

    void Update()
    {
        // Taking one entry per frame spreads row creation over several frames.
        if (initList != null && initList.Count > 0)
        {
            // day is counted before CreateItem, so the first entry is day 1, and skipped entries
            // still advance it.
            day++;
            CreateItem(initList[0]);
            initList.RemoveAt(0);
        }
    }

    private void CreateItem(PlayerLoginRewardDataInfo playerLoginRewardDataInfo)
    {
        // Status-2 entries get no row and do not advance index, so the rows after them close the
        // gap. Example: statuses 2, 1 put day 2 in row 0.
        if (playerLoginRewardDataInfo.status == 2)
        {
            return;
        }
        Vector3 vector = Vector3.zero;
        // Each row sits 170 units below the one before it, starting at the template's own
        // position.
        vector.y = index * 170;
        GameObject go = null;
        OneDayLoginGift _OneDayLoginGift = null;

        if (oneDayLoginGiftList.Count <= index)
        {
            go = Instantiate(OneDayLoginObj.gameObject);
            _OneDayLoginGift = go.GetComponent<OneDayLoginGift>();
            oneDayLoginGiftList.Add(_OneDayLoginGift);
        }
        else
        {
            go = oneDayLoginGiftList[index].gameObject;
            _OneDayLoginGift = oneDayLoginGiftList[index];
        }
        go.SetActive(true);
        go.transform.parent = OneDayLoginObj.gameObject.transform.parent;
        go.transform.localPosition = OneDayLoginObj.gameObject.transform.localPosition - vector;
        go.transform.localScale = OneDayLoginObj.transform.localScale;

        LoginRewardData cfgData = GetCfgData(day);
        if (cfgData != null)
        {
            _OneDayLoginGift.setOneDayLoginPanelDeta(cfgData);
        }

        if (day <= this.stateData.login_reward_data.Length)
        {
            _OneDayLoginGift.SetState(playerLoginRewardDataInfo);
        }

        index++;
    }

    LoginRewardData GetCfgData(int day)
    {
        if (loginRewardTbl == null || loginRewardTbl.data == null) { return null; }
        // Returns the config entry whose id equals the day count, or null if there is none.
        return loginRewardTbl.data.Find((LoginRewardData e) => { return e.id == day; });
    }

    public void BuildDailyLoginGiftComponentList(PlayerLoginRewardDataResp resp)
    {
        index = 0;
        day = 0;
        stateData = resp;
        for (int i = 0; i < oneDayLoginGiftList.Count; i++)
        {
            oneDayLoginGiftList[i].gameObject.SetActive(false);
        }
        if (loginRewardTbl != null && resp != null)
        {
            // The array is copied so Update can remove entries without touching the response. With
            // no table or no response, the queue is not refilled.
            initList = new List<NetProtocol.PlayerLoginRewardDataInfo>(resp.login_reward_data);
        }
    }
}
