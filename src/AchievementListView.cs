/*
 * Builds the scrollable achievement list for one type, optionally narrowed to a subtype.
 * CreateContent filters AchievementManager's configs by type, subtype and the player's career,
 * orders them by status through Rank and then by id, and lifts the requested id to the front. It
 * then wraps each config in an AchievementScrollViewData and hands the list to LoopScrollView,
 * whose OnItemInit callback fills each row. While the view is enabled, the manager's update event
 * redraws the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using Config;

/// <summary>
/// The achievement list of one type/subtype: a looping scroll list of this career's
/// achievements, claimable ones first, then those in progress, then finished ones; the asked-for
/// achievement is moved to the top and marked.
/// </summary>
public class AchievementListView : MonoBehaviour
{
    public LoopScrollView loopScrollView;

    // While shown, a claim or update redraws the rows in place (claimed rows show as claimed).
    void OnEnable() { EventManager.instance.AddEventListener(ManagerTemplate<AchievementManager>.instance, "EVENT_ACHIEVEMENT_UPDATE", OnAchievementUpdate); }
    void OnDisable() { EventManager.instance.RemoveEventListener(ManagerTemplate<AchievementManager>.instance, "EVENT_ACHIEVEMENT_UPDATE", OnAchievementUpdate); }
    /// <summary>
    /// Only redraws the rows already built; the status order is computed in CreateContent alone, so
    /// a row whose status changes keeps its place until CreateContent runs again.
    /// </summary>
    private void OnAchievementUpdate(params object[] args) { loopScrollView.UpdateData(d => 0, true); }

    public void CreateContent(int type, int subType = 0, int id = 0)
    {
        if (loopScrollView == null) loopScrollView = GetComponentInChildren<LoopScrollView>();
        if (loopScrollView == null) return;
        AchievementManager mgr = ManagerTemplate<AchievementManager>.instance;
        // A subType of 0 accepts every subtype of the type.
        List<CfgAchievement> cfgs = mgr.achievementConfigs.FindAll(e =>
            e.type == type && (subType == 0 || e.subType == subType) && e.career == PlayerManager.me.career);
        // Rank asks the manager for the status on every comparison, not once per config.
        cfgs.Sort((a, b) =>
        {
            int ra = Rank(a), rb = Rank(b);
            return ra != rb ? ra.CompareTo(rb) : a.id.CompareTo(b.id);
        });
        int index = cfgs.FindIndex(e => e.id == id);
        // Index 0 is already first and -1 means the id is absent, so both leave the sorted order
        // as it is; an id found at index 4 moves to 0, and the rows at 0 to 3 each shift down one.
        if (index > 0)
        {
            CfgAchievement cfg = cfgs[index];
            cfgs.RemoveAt(index);
            cfgs.Insert(0, cfg);
        }
        List<LoopScrollViewItemData> datas = new List<LoopScrollViewItemData>();
        for (int i = 0; i < cfgs.Count; i++)
        {
            AchievementScrollViewData data = new AchievementScrollViewData();
            data.SetConfigInfo(cfgs[i]);
            data.SetIsActive(cfgs[i].id == id);
            datas.Add(data);
        }
        loopScrollView.Clean();
        loopScrollView.Init(datas, OnItemInit);
    }

    /// <summary>
    /// CAN_AWARD sorts first (0), GOING second (1), and every other status, FINISHED included, last
    /// (2).
    /// </summary>
    private static int Rank(CfgAchievement cfg)
    {
        int extra = 0;
        switch (ManagerTemplate<AchievementManager>.instance.GetAchievementStatus(cfg, ref extra))
        {
            case AchievementManager.AchievementStatus.CAN_AWARD: return 0;
            case AchievementManager.AchievementStatus.GOING: return 1;
            default: return 2;
        }
    }

    private void OnItemInit(LoopScrollViewObject item, LoopScrollViewItemData itemData)
    {
        AchievementScrollViewData data = itemData as AchievementScrollViewData;
        AchievementScrollView view = item.mWidget.GetComponent<AchievementScrollView>();
        // Rows whose data or widget are not of the expected types are left untouched.
        if (data != null && view != null) view.SetData(data.GetConfigInfo(), data.GetIsActive());
    }
}
