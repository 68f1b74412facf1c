/*
 * Wing fashion list pieces. WingScrollView shows one config through its WingFashionItem.
 * WingScrollViewData holds a config and an active flag for a loop scroll view item.
 * NewDailyRewardItem shows a reward icon with its count.
 */
using UnityEngine;
using Config;

public class WingScrollView : MonoBehaviour 
{
    public WingFashionItem mWingFashionItem;

    public void SetData(WingFashionCfg info, bool isActive)
    {
        InitItem(info,isActive);
    }

    public void UpdateActive(bool isActive)
    {
        mWingFashionItem.SetSelect(isActive);
    }

    private void InitItem(WingFashionCfg info, bool isActive)
    {
        // A null config leaves the item showing what it had.
        if (info == null)
            return;
        mWingFashionItem.SetInfo(info, isActive);
    }
}

public class WingScrollViewData : LoopScrollViewItemData
{
    public bool mIsActive = false;
    public WingFashionCfg mMountFashionCfg;

    public void SetData(WingFashionCfg info)
    {
        mMountFashionCfg = info;
    }

    public void SetActive(bool isActive)
    {
        mIsActive = isActive;
    }

    public WingFashionCfg GetData()
    {
        return mMountFashionCfg;
    }

    public bool GetActive()
    {
        return mIsActive;
    }
}

public class NewDailyRewardItem : MonoBehaviour
{
    public CommonItemSlot icon;
    public UILabel count;

    public void SetInfo(int goodsId, int _count)
    {
        icon.UpdateSlotWithNum(goodsId, Vector3.zero, -1, null,false);
        // Counts of 10000 and more are shown in units of ten thousand with one decimal and the 万
        // suffix: 15000 gives 1.5万, while 9999 stays 9999.
        if (_count >= 10000)
        {
            count.text = (_count / 10000.0f).ToString("f1") + "万";
        }
        else
        {
            count.text = _count.ToString();
        }

    }
}
