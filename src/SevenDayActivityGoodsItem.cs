/*
 * Shows one reward good in the seven-day login activity. Awake finds the child widgets by name,
 * along with the item slot inside the cloned prefab. SetInfo fills the slot and chooses a dimmed,
 * highlighted or gotten look from the day distance and the activity status.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using System;
using Config;


public class SevenDayActivityGoodsItem : MonoBehaviour
{
    private UILabel _txtTarget;
    private UISprite _imgMask;
    private UISprite _imgGotten;
    private ClonePrefab _cloneItem;
    private CommonItemSlot _commonItemSlot;
    private NetProtocol.LoginActivityList _activityData;
    private Transform _aniGoodsFrame;

    void Awake()
    {
        _txtTarget = UIUtil.GetChildByName<UILabel>(gameObject, "txtTarget");
        _imgMask = UIUtil.GetChildByName<UISprite>(gameObject, "imgMask");
        _imgGotten = UIUtil.GetChildByName<UISprite>(gameObject, "imgGotten");
        _cloneItem = UIUtil.GetChildByName<ClonePrefab>(gameObject, "cloneItem");
        _aniGoodsFrame = UIUtil.GetChildByName<Transform>(gameObject, "aniGoodsFrame");
        _commonItemSlot = _cloneItem.instance.GetComponentInChildren<CommonItemSlot>();
    }

    public void SetInfo(string showDesc, LoginActivityRewardGoods goods, NetProtocol.LoginActivityList activityData, bool isCurrentActivity, int dayDis)
    {
        // Starts dimmed and masked; only the case checked below lifts that.
        _txtTarget.alpha = 0.5f;
        _imgMask.gameObject.SetActive(true);
        _activityData = activityData;
        // A description of "0" is shown as empty text.
        _txtTarget.text = !"0".Equals(showDesc) ? showDesc : string.Empty;      //没有配表的默认显示为0
        _commonItemSlot.UpdateCommonItemSlot(goods.goodsId, goods.number, true, false, CommonItemSlot.ShowLevelType.strength);

        // Undimmed only when dayDis is 0 or 1, the activity is current, data exists and the status
        // is not 3.
        if ((dayDis == 0 || dayDis == 1) && isCurrentActivity && _activityData != null && activityData.status != 3)
        {
            _txtTarget.alpha = 1.0f;
            _imgMask.gameObject.SetActive(false);
        }

        // The frame animation shows only under those same day conditions with status 2. Status 3
        // shows the gotten mark instead.
        _aniGoodsFrame.gameObject.SetActive((dayDis == 0 || dayDis == 1) && isCurrentActivity && _activityData != null && activityData.status == 2);
        _imgGotten.gameObject.SetActive(_activityData != null && _activityData.status == 3);
    }
}
