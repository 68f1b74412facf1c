/*
 * Data record for an achievement scroll-list cell: the achievement config and whether it is
 * active, with get and set accessors for both.
 */
using UnityEngine;
using Config;

public class AchievementScrollViewData : LoopScrollViewItemData
{
    public bool mIsActive = false;

    public CfgAchievement mConfigInfo = null;

    public void SetConfigInfo(CfgAchievement value) {
        mConfigInfo = value;
    }

    public CfgAchievement GetConfigInfo()
    {
        return mConfigInfo;
    }

    public void SetIsActive(bool value) {
        mIsActive = value;
    }

    public bool GetIsActive() {
        return mIsActive;
    }
}
