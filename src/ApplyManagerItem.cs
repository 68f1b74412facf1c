/*
 * One entry in the guild's join-request list. SetData shows an applicant's InvoterInfo, and the
 * accept and deny buttons send that applicant's id to GuildCommand. The info button first tells
 * the owning list which row is selected, then asks for the player's details.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using Config;
using System;
using PrireLin.Managers;

public class ApplyManagerItem : MonoBehaviour {
    public UILabel txtName;
    public UILabel txtLV;
    public UILabel txtCareer;
    public UILabel txtApplyTime;
    public UILabel txtFight;
    public InvoterInfo info;

    public UIButton btnAccept;
    public UIButton btnDeny;
    public UIButton btnInfo;
    public UISprite spSelect;
    public UISprite badgeIcon;
    /// <summary>
    /// Assigned by the owner; while it is null, selection is not reported.
    /// </summary>
    public Action<ApplyManagerItem> OnItemSelected;

    void Start() {
        spSelect.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnAccept).onClick = OnClickbtnAccept;
        Pool.GetComponent<UIEventListener>(btnDeny).onClick = OnClickbtnDeny;
        Pool.GetComponent<UIEventListener>(btnInfo).onClick = OnClickbtnShowInfo;
    }

    void OnClickbtnShowInfo(GameObject go)
    {
        if (OnItemSelected != null) OnItemSelected(this);//通知外面的管理器调整选中项
        Facade.Instance.SendNotification("CHECKPLAYER_REQ_TARGET_DATA", info.id);
    }

    void OnClickbtnAccept(GameObject go)
    {
        // The id is sent in a one-element array, the same shape that APPLY_REJECT uses.
        Facade.Instance.SendNotification(GuildCommand.NAME, new long[] { info.id }, "APPLY_PASS");
    }

    void OnClickbtnDeny(GameObject go)
    {
        Facade.Instance.SendNotification(GuildCommand.NAME, new long[] { info.id }, "APPLY_REJECT");
    }

    public void SetData(InvoterInfo invoterInfo) {
        info = invoterInfo;
        _UpdateBadgeIcon(invoterInfo);
        txtName.text = info.name;
        txtLV.text = info.level.ToString();
        txtCareer.text = OTManager.Get("career" + info.career);
        txtFight.text = info.power.ToString();
        // When the player may not edit applications, the buttons are disabled rather than hidden.
        btnAccept.enabled = ManagerTemplate<GuildManager>.instance.CanEditApplied();
        btnDeny.enabled = ManagerTemplate<GuildManager>.instance.CanEditApplied();
        // time is taken as seconds added to 08:00 on 1970-01-01. For example, 86400 gives
        // 1970-01-02 08:00, shown as "1970-01-02".
        DateTime zero = System.DateTime.Parse("1970-1-1 8:00:00");
        DateTime dt = zero.AddSeconds(invoterInfo.time);
        txtApplyTime.text = dt.ToString("yyyy-MM-dd");
    }
    private void _UpdateBadgeIcon(InvoterInfo info)
    {
        // A badge of 0, or a badge with no title config, hides the icon so no sprite from earlier
        // data stays visible.
        if (info.badge == 0)
        {
            badgeIcon.gameObject.SetActive(false);
            return;
        }
        Titlecfg titleCfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(info.badge);
        if (titleCfg == null)
        {
            badgeIcon.gameObject.SetActive(false);
            return;
        }
        badgeIcon.spriteName = titleCfg.titleSceneId;
        badgeIcon.gameObject.SetActive(true);
    }
}
