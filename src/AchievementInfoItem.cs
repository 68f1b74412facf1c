/*
 * Draws a single achievement row from a CfgAchievement and the status AchievementManager reports
 * for it, and sends the claim request when the claim button is pressed. SetData must run before a
 * click does anything, because the click handler uses the config that SetData stored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using Config;

/// <summary>
/// One achievement row: icon, name, description, progress and state; a claimable achievement
/// offers the claim button (AchievementProxy).
/// </summary>
public class AchievementInfoItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel progressLabel;
    public UIButton claimBtn;
    public GameObject finishedMark;
    public GameObject activeMark;

    private CfgAchievement mCfg;

    void Awake()
    {
        // Bound once in Awake; SetData only toggles the button's visibility, so the handler stays
        // attached when the row is given new data.
        if (claimBtn != null) UIEventListener.Get(claimBtn.gameObject).onClick = OnClickClaim;
    }

    public void SetData(CfgAchievement info, bool isActive)
    {
        mCfg = info;
        if (iconSprite != null) iconSprite.spriteName = info.icon;
        if (nameLabel != null) nameLabel.text = info.name;
        if (descLabel != null) descLabel.text = info.desc;
        int extra = 0;
        AchievementManager.AchievementStatus status = ManagerTemplate<AchievementManager>.instance.GetAchievementStatus(info, ref extra);
        if (progressLabel != null)
        {
            // A finished row always shows full progress; otherwise the reported value is capped at
            // the target, so extra 12 against condition2 10 shows 10/10.
            progressLabel.text = status == AchievementManager.AchievementStatus.FINISHED
                ? info.condition2 + "/" + info.condition2
                : Mathf.Min(extra, info.condition2) + "/" + info.condition2;
        }
        // The claim button shows only for CAN_AWARD and the finished mark only for FINISHED, so
        // any other status shows neither.
        if (claimBtn != null) claimBtn.gameObject.SetActive(status == AchievementManager.AchievementStatus.CAN_AWARD);
        if (finishedMark != null) finishedMark.SetActive(status == AchievementManager.AchievementStatus.FINISHED);
        if (activeMark != null) activeMark.SetActive(isActive);
    }

    private void OnClickClaim(GameObject go)
    {
        if (mCfg == null) return;
        AchievementProxy proxy = Facade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
        if (proxy != null) proxy.RequestClaimAchievementRewards(mCfg.id);
    }
}
