/*
 * Draws one row of the guild member list and handles its arrange button and selection highlight.
 * SetData fills the labels, tints them by online status, shows the badge, and shows the arrange
 * button only when the local player may arrange members and the row is someone else with a larger
 * position number. A static LastSelectSp tracks the one highlighted row across all instances, so
 * highlighting a row through AddFriend clears the previous one.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class MemberInfoItem : MonoBehaviour
{
    public UILabel txtName;

    public UILabel txtLV;

    public UILabel txtPosition;

    public UILabel txtContribute;

    public UILabel txtCareer;

    public UILabel txtCombat;

    public UISprite SelectSP;

    public UIButton BtnArrange;

    public Color onlineColor;

    public Color offlineColor;

    public UISprite badgeIcon;

    public MemberInfo info;

    /// <summary>
    /// Shared by every row, so at most one selection sprite is remembered at a time.
    /// </summary>
    private static UISprite LastSelectSp;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.BtnArrange).onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
    }

    private void OnClickButton(GameObject go)
    {
        // Acts only on targets whose position number is greater than the local player's; e.g. a
        // player at position 2 may act on position 3, but not on 2 or 1.
        if (ManagerTemplate<GuildManager>.instance.CanArrangeMember() && this.info.position > ManagerTemplate<GuildManager>.instance.memberInfo.position)
        {
            Facade.Instance.SendNotification("ARRANGE_MEMBER_POSITION", this.info);
        }
        else
        {
            TipsManager.ShowOTTip("guild_limit_position", new string[0]);
        }
    }

    internal void SetData(MemberInfo memberInfo, int rank, int pagenum)
    {
        // Clears the shared highlight whichever row owns it, so re-filling any row drops the
        // current selection.
        this.HideSelectedEffect();
        this.info = memberInfo;
        this.txtName.text = memberInfo.name;
        this.txtLV.text = memberInfo.level.ToString();
        this.txtCombat.text = memberInfo.combat.ToString();
        this.txtPosition.text = OTManager.Get("guild_member_position" + memberInfo.position, new string[0]);
        this.txtContribute.text = memberInfo.contribute.ToString();
        this.txtCareer.text = OTManager.Get("career" + memberInfo.career, new string[0]);
        Color c = this.onlineColor;
        // Status 0 uses the offline color; any other status keeps the online color.
        if (memberInfo.status == 0)
        {
            c = this.offlineColor;
        }
        this.txtName.color = c;
        this.txtLV.color = c;
        this.txtContribute.color = c;
        this.txtPosition.color = c;
        this.txtCareer.color = c;
        this.txtCombat.color = c;
        if (ManagerTemplate<GuildManager>.instance.CanArrangeMember())
        {
            // The button is also hidden on the local player's own row.
            this.BtnArrange.gameObject.SetActive(PlayerManager.me.id != this.info.id && this.info.position > ManagerTemplate<GuildManager>.instance.memberInfo.position);
        }
        else
        {
            this.BtnArrange.gameObject.SetActive(false);
        }
        this._UpdateBadge(memberInfo);
    }

    private void _UpdateBadge(MemberInfo info)
    {
        // Badge 0 means no badge; an id with no title config also hides the icon.
        if (info.badge == 0)
        {
            this.badgeIcon.gameObject.SetActive(false);
            return;
        }
        Config.Titlecfg cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(info.badge);
        if (cfg == null)
        {
            this.badgeIcon.gameObject.SetActive(false);
            return;
        }
        this.badgeIcon.spriteName = cfg.titleSceneId;
        this.badgeIcon.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        // Clears the shared reference even when another row owns the highlight.
        this.SelectSP.gameObject.SetActive(false);
        MemberInfoItem.LastSelectSp = null;
    }

    /// <summary>
    /// Highlights this row, then requests the other player's details; on the player's own row it
    /// only highlights.
    /// </summary>
    public void AddFriend()
    {
        this.HideSelectedEffect();
        MemberInfoItem.LastSelectSp = this.SelectSP;
        this.SelectSP.gameObject.SetActive(true);
        if (PlayerManager.me.id == this.info.id)
        {
            return;
        }
        ManagerTemplate<PlayerManager>.instance.ReqOtherPlayerInfo(this.info.id);
    }

    private void HideSelectedEffect()
    {
        // The sprite is hidden only when it is still active in the hierarchy; the reference is
        // dropped either way.
        if (MemberInfoItem.LastSelectSp != null && MemberInfoItem.LastSelectSp.gameObject.activeInHierarchy)
        {
            MemberInfoItem.LastSelectSp.gameObject.SetActive(false);
        }
        MemberInfoItem.LastSelectSp = null;
    }
}
