/*
 * Fills the points shop window. UpdateInfo shows the player's points and the description and date
 * range of time activity 20, then rebuilds the list of exchange entries. The list is sorted so
 * that exchangeable entries tend to come first, and each visible cell is filled through
 * PointShopScrollView and PointShopItem. Closing dispatches an update event and a notification
 * before hiding the window.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;
using System.Text;

public class PointShopView : MonoBehaviour
{
    private UIButton _btnClose;
    private UILabel _txtDesc;
    private UILabel _txtTime;
    private UILabel _txtMyPoints;
    private LoopScrollView _loopScrollView;
    private bool _firstOpen;


    void Awake()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _txtDesc = UIUtil.GetChildByName<UILabel>(gameObject, "txtDesc");
        _txtTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtTime");
        _txtMyPoints = UIUtil.GetChildByName<UILabel>(gameObject, "txtMyPoints");
        _loopScrollView = UIUtil.GetChildByName<LoopScrollView>(gameObject, "ScrollView");

        UIEventListener.Get(_btnClose.gameObject).onClick = _OnClickBtnClose;

    }

    private void _OnClickBtnClose(GameObject go)
    {
        
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "EXCHANGEINFO_UPDATE", null);
        
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_LAOHUJI_NEXT_SHOW_STATE", false);
        gameObject.SetActive(false);
    }

    public void UpdateInfo()
    {
        OneArmBanditExchangeInfoResp resp = LuckyRewardManager.instance.exchangeResp;

        _txtMyPoints.text = resp.point.ToString();

        CfgActivityActivityData ActConfig = NewActivityManager.instance.GetTimeActConfigByID(20);
        _txtDesc.text = "活动内容：" + ActConfig.desc;


        TimeActivityInfoResp timeInfo = NewActivityManager.instance.GetAllTimeActivityResp(20);
        // Without time info for the activity, the date line is left empty.
        if (timeInfo != null)
        {
            int start_time = timeInfo.time_act_info.start_time;
            int end_time = timeInfo.time_act_info.end_time;

            StringBuilder builder = new StringBuilder();
            builder.Append("活动时间：");
            builder.Append(TimeManager.instance.GetDataYMD_1(start_time));
            builder.Append("-");
            builder.Append(TimeManager.instance.GetDataYMD_1(end_time));

            _txtTime.text = builder.ToString();
        }
        else
        {
            _txtTime.text = string.Empty;
        }

        if (_firstOpen)
        {
            InitScrollViewDataLit();
            _firstOpen = false;
        }
        else
        {
            InitScrollViewDataLit();
        }
    }

    void OnEnable()
    {
        _firstOpen = true;
    }

    /// <summary>
    /// Clears the scroll view whenever the window is hidden, including through the close button.
    /// </summary>
    void OnDisable()
    {
        _loopScrollView.Clean();
    }

    void InitScrollViewDataLit()
    {
        List<CfgOneArmBanditExchange> superBoxDataList = LuckyRewardManager.instance.dataOneArmBanditExchangeTbl.data;
        List<LoopScrollViewItemData> mList = new List<LoopScrollViewItemData>();

        int num = superBoxDataList.Count;

        for (int i = 0; i < num; i++)
        {
            PointShopScrollViewViewData viewDataItem = new PointShopScrollViewViewData();
            viewDataItem.SetItemId(superBoxDataList[i].id);
            // Sort key: an exchangeable entry keeps its id and the others use ten times the id.
            // For example, ids 1, 2 and 3 with only 2 blocked give keys 1, 20 and 3, so the order
            // is 1, 3, 2. A blocked low id can still come before an open high one: id 1 blocked
            // (key 10) sorts before id 15 open (key 15).
            viewDataItem.Type = PointShopItem.CheckItemState(viewDataItem.GetItemId()) ? viewDataItem.mItemId : viewDataItem.mItemId * 10;

            mList.Add(viewDataItem);
        }

        mList.Sort(delegate(LoopScrollViewItemData a, LoopScrollViewItemData b)
        {
            // Sorts ascending by subtracting keys, which are ids or ten times ids.
            return ((a as PointShopScrollViewViewData).Type - (b as PointShopScrollViewViewData).Type);
        });
         
        _loopScrollView.SetIsDisableSpringPanel(true);
        _loopScrollView.SetItemMinNum(5);


        // When the view already holds as many rows as there are entries, the existing data objects
        // are relabelled in sorted order instead of being rebuilt. Each callback takes the front
        // id of mList and removes it, so the calls must come in list order and be no more than the
        // entries.
        if (_loopScrollView.GetItemMaxCount() == mList.Count)
        {
            _loopScrollView.UpdateData(delegate(LoopScrollViewItemData _data)
            {
                PointShopScrollViewViewData mdata = _data as PointShopScrollViewViewData;
                mdata.SetItemId((mList[0] as PointShopScrollViewViewData).GetItemId());
                mList.RemoveAt(0);
                return 0;
            }, true);
        }
        else
        {
            _loopScrollView.Init(mList, OnScrollViewItemInit);
        }
            
    }

    /// <summary>
    /// Called for each cell; casts its data to the points shop row and hands the id to the cell's
    /// component.
    /// </summary>
    void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        PointShopScrollViewViewData mdata = _data as PointShopScrollViewViewData;
        PointShopScrollView SelectItem = item.mWidget.GetComponent<PointShopScrollView>();
        SelectItem.SetData(mdata.GetItemId());
    }
}
