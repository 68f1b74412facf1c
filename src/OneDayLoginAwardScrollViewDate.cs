/*
 * Holds one day's reward info as a loop scroll data item.
 */
using PrireLin.Managers;
using NetProtocol;

public class OneDayLoginAwardScrollViewDate : LoopScrollViewItemData
{
    public PlayerLoginRewardDataInfo mPlayerLoginRewardDataInfo;

    public void SetData(PlayerLoginRewardDataInfo info)
    {
        mPlayerLoginRewardDataInfo = info;
    }

    public PlayerLoginRewardDataInfo GetData()
    {
        return mPlayerLoginRewardDataInfo;
    }

    /// <summary>
    /// Returns -1 when either side is null, or when day and status both match, leaving the stored
    /// info as it is. Otherwise it stores the new info and returns 0, so LoginAwardView's in-place
    /// update sees 0 exactly when an item changed.
    /// </summary>
    public int Compare(PlayerLoginRewardDataInfo info)
    {
        if (null == mPlayerLoginRewardDataInfo || null == info)
        {
            return -1;
        }

        if (mPlayerLoginRewardDataInfo.day == info.day
            && mPlayerLoginRewardDataInfo.status == info.status)
        {
            return -1;
        }
        else
        {
            mPlayerLoginRewardDataInfo = info;
            return 0;
        }
    }
}
