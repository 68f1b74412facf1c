/*
 * Scroll-list cell that forwards an achievement config and its active flag to the item it holds,
 * skipping null configs.
 */
using UnityEngine;
using Config;

public class AchievementScrollView : MonoBehaviour
{
    public AchievementInfoItem mAchievementItem;

    public void SetData(CfgAchievement info, bool isActive )
    {
        InitItem(info, isActive);
    }

    void InitItem( CfgAchievement info, bool isActive)
    {
        if (info == null)
            return;

        mAchievementItem.SetData(info, isActive);
    }
}
