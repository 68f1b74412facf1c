/*
 * Fills the achievement summary panel from AchievementManager: the power label, one label per
 * configured achievement type showing finished over total for the player's career, and a fixed set
 * of labels for the most recently finished achievements. UpdateContent does all the drawing. It
 * runs again whenever the manager dispatches its update event while the panel is enabled. The
 * listener is added in OnEnable and removed in OnDisable, so a hidden panel does not redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using Config;

/// <summary>
/// The achievement overview: achievement power, finished count per type, and the latest finished
/// achievements.
/// </summary>
public class AchievementBriefsView : MonoBehaviour
{
    public UILabel powerLabel;
    public List<UILabel> typeLabels;
    public List<UILabel> latestLabels;

    // While shown, a claim or update refreshes the power, the counts and the latest list.
    void OnEnable() { EventManager.instance.AddEventListener(ManagerTemplate<AchievementManager>.instance, "EVENT_ACHIEVEMENT_UPDATE", OnAchievementUpdate); }
    void OnDisable() { EventManager.instance.RemoveEventListener(ManagerTemplate<AchievementManager>.instance, "EVENT_ACHIEVEMENT_UPDATE", OnAchievementUpdate); }
    private void OnAchievementUpdate(params object[] args) { UpdateContent(); }

    public void UpdateContent()
    {
        AchievementManager mgr = ManagerTemplate<AchievementManager>.instance;
        if (powerLabel != null) powerLabel.text = mgr.achievementPower.ToString();
        // A null type list behaves as empty, which hides every type label.
        List<CfgAchievementTypeInfo> types = mgr.achievementTypeConfigs ?? new List<CfgAchievementTypeInfo>();
        for (int i = 0; typeLabels != null && i < typeLabels.Count; i++)
        {
            bool show = i < types.Count;
            typeLabels[i].gameObject.SetActive(show);
            if (!show) continue;
            // The total counts only configs of this type for the current career; a type missing
            // from achievementTypeDict shows a total of 0.
            int total = mgr.achievementTypeDict.ContainsKey(types[i].type) ? mgr.achievementTypeDict[types[i].type].FindAll(e => e.career == PlayerManager.me.career).Count : 0;
            typeLabels[i].text = types[i].name + " " + mgr.GetFinishedAchievementsNumByType(types[i].type) + "/" + total;
        }
        int count = latestLabels == null ? 0 : latestLabels.Count;
        List<NetProtocol.AchievementFinished> latest = mgr.GetLatestFinishedAchievements(count);
        for (int i = 0; i < count; i++)
        {
            // Newest first.
            int index = latest.Count - 1 - i;
            // The latest list is read from its end backwards: with 2 entries and 3 labels, i = 0
            // and 1 read indices 1 and 0, and i = 2 gives -1, so that label is hidden.
            CfgAchievement cfg = index >= 0 ? mgr.GetAchievementInfo(latest[index].key) : null;
            latestLabels[i].gameObject.SetActive(cfg != null);
            if (cfg != null) latestLabels[i].text = cfg.name;
        }
    }
}
