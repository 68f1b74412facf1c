/*
 * Item data for one scroll row, holding a single reward info.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class NewVitalityScrollViewData : LoopScrollViewItemData
{
	public PlayerLivenessRewardInfo mPlayerLivenessRewardInfo;

    public void SetData(PlayerLivenessRewardInfo info)
    {
		mPlayerLivenessRewardInfo = info;
    }

    public PlayerLivenessRewardInfo GetData()
    {
		return mPlayerLivenessRewardInfo;
    }

    /// <summary>
    /// 比较是否需要重新设置数据
    /// </summary>
    public int Compare(PlayerLivenessRewardInfo info)
    {
        if (mPlayerLivenessRewardInfo == null || info == null)
        {
            return 0;
        }
        if (mPlayerLivenessRewardInfo.index == info.index &&
			mPlayerLivenessRewardInfo.status== info.status &&
			mPlayerLivenessRewardInfo.no == info.no
		)
        {
            return -1;
        }
        mPlayerLivenessRewardInfo = info;
        return 0;
    }
}
