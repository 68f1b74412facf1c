/*
 * Lets a guild officer tick members in a list and submit one batch appointment or removal for all
 * of them. OnGetMemberList rebuilds the MemberEditItem rows from the member list carried by the
 * "GET_MEMBER_LIST_COMP" event. Each action button stores its kind in sumbitType and switches the
 * view into confirm mode. In confirm mode the confirm and cancel buttons and every active row's
 * check toggle are shown, and the action buttons are hidden. OnClickComfirm collects the ids of
 * the ticked rows and sends them, with the action as a byte, as an "APPOINT_PLAYER" notification
 * to GuildCommand.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class MemberAccessView : MonoBehaviour
{
    public UIImageButton btnComfirm;

    public UIImageButton btnCancel;

    public UIImageButton btnAppointLeader;

    public UIImageButton btnAppointViceLeader;

    public UIImageButton btnQuitMember;

    public UIImageButton btnAppointTeamLeader;

    public MemberEditObj.editType sumbitType;

    public GameObject listParent;

    private void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so rows are still rebuilt while the view
        // is disabled.
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.OnGetMemberList), false, false);
    }

    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", new EventListener(this.OnGetMemberList));
    }

    private void OnEnable()
    {
        this.showComfirm(false);
    }

    private void OnGetMemberList(params object[] args)
    {
        // The event's first argument must be a List<MemberInfo>; with anything else the cast
        // yields null and li.Count throws.
        List<MemberInfo> li = args[0] as List<MemberInfo>;
        // Passing true also finds inactive rows, so hidden rows go back to the pool with the rest.
        MemberEditItem[] memberEditItemGroup = this.listParent.GetComponentsInChildren<MemberEditItem>(true);
        if (memberEditItemGroup.Length > 0)
        {
            for (int j = memberEditItemGroup.Length - 1; j >= 0; j--)
            {
                MemberEditItem item = memberEditItemGroup[j];
                Pool.Recycle(item.gameObject, false);
            }
        }
        for (int i = 0; i < li.Count; i++)
        {
            GameObject memberItem = Pool.Get("UI/Prefab/Guild/MemberInfoEditItem", this.listParent.transform);
            // Row i sits at y = -60 * i, so the third row (i = 2) lands at -120; x and z keep the
            // prefab's values.
            memberItem.transform.localPosition = new Vector3(memberItem.transform.localPosition.x, -60 * i, memberItem.transform.localPosition.z);
            // SetData hides the row's check toggle, so a freshly built row starts without it.
            memberItem.GetComponent<MemberEditItem>().SetData(li[i]);
        }
    }

    public void OnClickAppointLeader()
    {
        this.sumbitType = MemberEditObj.editType.appointLeader;
        this.showComfirm(true);
    }

    /// <summary>
    /// Both modes are switched in one place. The view calls this with false on enable, on cancel
    /// and after a successful submit.
    /// </summary>
    private void showComfirm(bool isShow = true)
    {
        this.btnComfirm.active = isShow;
        this.btnCancel.active = isShow;
        this.btnAppointLeader.active = !isShow;
        this.btnAppointViceLeader.active = !isShow;
        this.btnQuitMember.active = !isShow;
        this.btnAppointTeamLeader.active = !isShow;
        // Without the includeInactive flag only active rows are found, so hidden pooled rows keep
        // their toggle state.
        MemberEditItem[] memberEditItemGroup = this.listParent.GetComponentsInChildren<MemberEditItem>();
        for (int i = 0; i < memberEditItemGroup.Length; i++)
        {
            MemberEditItem item = memberEditItemGroup[i];
            item.btnCheck.active = isShow;
        }
    }

    public void OnClickAppointViceLeader()
    {
        this.sumbitType = MemberEditObj.editType.appointViceLeader;
        this.showComfirm(true);
    }

    public void OnClickAppointTeamLeader()
    {
        this.sumbitType = MemberEditObj.editType.appointTeamLeader;
        this.showComfirm(true);
    }

    public void OnClickQuitMember()
    {
        this.sumbitType = MemberEditObj.editType.quit;
        this.showComfirm(true);
    }

    public void OnClickComfirm()
    {
        List<long> li = this.GetCheckedItemList();
        // When nothing is ticked, nothing is sent and the view stays in confirm mode.
        if (li.Count > 0)
        {
            MemberEditObj data = new MemberEditObj();
            data.ids = li;
            // The enum's numeric value is sent, e.g. appointLeader becomes 7 and quit becomes 1.
            data.type = (byte)this.sumbitType;
            Facade.Instance.SendNotification(GuildCommand.NAME, data, "APPOINT_PLAYER");
            this.showComfirm(false);
        }
    }

    public void OnClickCancel()
    {
        this.showComfirm(false);
    }

    private List<long> GetCheckedItemList()
    {
        MemberEditItem[] memberEditItemGroup = this.listParent.GetComponentsInChildren<MemberEditItem>();
        List<long> li = new List<long>();
        for (int i = 0; i < memberEditItemGroup.Length; i++)
        {
            MemberEditItem item = memberEditItemGroup[i];
            // A row counts when its toggle's value is true; only active rows are checked.
            if (item.btnCheck.value)
            {
                li.Add(item.info.id);
            }
        }
        return li;
    }
}

/// <summary>
/// Payload of the "APPOINT_PLAYER" notification: the ids of the chosen members and the action's
/// editType as a byte.
/// </summary>
public class MemberEditObj
{
    /// <summary>
    /// Values count from 0 in declared order, none = 0 through appointLeader = 7; changing the
    /// order changes the bytes that are sent.
    /// </summary>
    public enum editType
    {
        none,
        quit,
        apply,
        reject,
        appointViceLeader,
        appointTeamLeader,
        appointNormal,
        appointLeader
    }

    public List<long> ids;

    public byte type;
}

/// <summary>
/// One selectable row in the appointment list, holding the MemberInfo it shows.
/// </summary>
public class MemberEditItem : MonoBehaviour
{
    public UIToggle btnCheck;

    public UILabel txtName;

    public UILabel txtLV;

    public UILabel txtPosition;

    public UILabel txtContribute;

    public UILabel txtCareer;

    public MemberInfo info;

    private void Start()
    {
    }

    internal void SetData(MemberInfo memberInfo)
    {
        this.info = memberInfo;
        this.txtName.text = memberInfo.name;
        this.txtLV.text = memberInfo.level.ToString();
        // The position text is looked up by key, e.g. position 2 uses "guild_member_position2".
        this.txtPosition.text = OTManager.instance.GetOT("guild_member_position" + memberInfo.position, new string[0]);
        this.txtContribute.text = memberInfo.donate.ToString();
        this.txtCareer.text = memberInfo.career.ToString();
        this.btnCheck.active = false;
    }
}
