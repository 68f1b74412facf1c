/*
 * Manages the red badges for donations and applications and the close button of the guild window.
 * The apply badge refreshes on GET_APPLIED_PLAYER_LIST_COMP and the donate badge on
 * CONTRIBUTE_TO_GUILD_COMP; both also refresh once at Start, and OnDestroy removes the same two
 * handlers. Closing sends GUILD_SHOW_PANEL through the PureMVC facade.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildButtonGroup : MonoBehaviour
{
    public UIButton BtnClose;

    public UIToggle BtnGuildInfo;
    public UIToggle BtnManager;
    public UIToggle BtnDonate;
    public UIToggle BtnApply;
    public UIToggle BtnArea;
    public UIToggle BtnRank;

    public RedHintView DonateRedHintView;
    public RedHintView ApplyRedHintView;

    void Start()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", SetApplyRedHint);
        EventManager.instance.AddEventListener(EventManager.instance, "CONTRIBUTE_TO_GUILD_COMP", SetDonateRedHint);
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
        SetDonateRedHint();
        SetApplyRedHint();
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", SetApplyRedHint);
        EventManager.instance.RemoveEventListener(EventManager.instance, "CONTRIBUTE_TO_GUILD_COMP", SetDonateRedHint);
    }

    void SetApplyRedHint(params object[] args)
    {
        // The badge is visible only for members allowed to handle applications, and only when at
        // least one applicant is pending; the applicant count is passed as the number either way.
        ApplyRedHintView.ShowHint(ManagerTemplate<GuildManager>.instance.CanEditApplied() && ManagerTemplate<GuildManager>.instance.appliedPlayerDict.Count > 0, ManagerTemplate<GuildManager>.instance.appliedPlayerDict.Count);
    }
    void SetDonateRedHint(params object[] args)
    {
        int count =ManagerTemplate<GuildManager>.instance.GetDonateCountData() + ManagerTemplate<GuildManager>.instance.GetDonateCountData();
        // The badge is shown only when the computed count is above zero.
        DonateRedHintView.ShowHint(count > 0, count);
    }

    void OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("GUILD_SHOW_PANEL");
    }
}
