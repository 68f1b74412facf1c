/*
 * Rebuilds the level-reward list on each refresh. For every open-server reward config, it finds
 * the player's reward record and adds a row at once when HasAward is false, holding the rest in
 * buffer to append afterwards. Rows with HasAward true therefore sit at the bottom, and each group
 * keeps config order.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;

public class NewActivityLevelPanel : NewActivityChild
{
    public PoolViewItem poolLevelItems;

    override protected void OnUpdatePanel()
    {
        poolLevelItems.Init();

        ActivityInfo info = ManagerTemplate<NewActivityManager>.instance.GetActivityInfo((int)ActivityReward.ActEnum.LVL);
        List<Tuple<Config.AcitivityConditionData, NetProtocol.ActivityReward>> buffer = new List<Tuple<Config.AcitivityConditionData, NetProtocol.ActivityReward>>();
        ManagerTemplate<NewActivityManager>.instance.OpenServerListReward.ForEach(e =>
        {
            NetProtocol.ActivityReward reward = ManagerTemplate<NewActivityManager>.instance.GetActivityReward(info, e.id);
            if (ManagerTemplate<NewActivityManager>.instance.HasAward(reward))
            {
                buffer.Add(Tuple<Config.AcitivityConditionData, NetProtocol.ActivityReward>.Create(e, reward));
            }
            else
            {
                ActivityLevelItem item = poolLevelItems.Add<ActivityLevelItem>();
                item.SetInfo(e, reward, 1);
            }
        });

        buffer.ForEach(e =>
        {
            ActivityLevelItem item = poolLevelItems.Add<ActivityLevelItem>();
            item.SetInfo(e.Item1, e.Item2, 1);
        });
        poolLevelItems.Reposition();
    }
}
