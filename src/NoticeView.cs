/*
 * Shows the guild notice in an input field and submits edits to it. On enable and on
 * "GET_GUILD_INFO_COMP" it loads the notice, remembers it as lastNotice, and makes the field
 * editable only when CanEditNotice allows. Submitting, losing focus or disabling the view all call
 * OnClickConfirmNotice. That method sends "EDIT_GUILD_NOTICE" only when the text differs from
 * lastNotice.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class NoticeView : MonoBehaviour
{
    public UIInput txtContent;

    public UIButton btnModifyNotice;

    /// <summary>
    /// Holds the text last loaded or sent, and is compared with the field to detect an edit.
    /// </summary>
    private string lastNotice = string.Empty;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.btnModifyNotice).onClick = new UIEventListener.VoidDelegate(this.OnModifyNotice);
        Pool.GetComponent<UIEventListener>(this.txtContent).onSubmit = new UIEventListener.VoidDelegate(this.OnSubmitNotice);
        Pool.GetComponent<UIEventListener>(this.txtContent).onSelect = new UIEventListener.BoolDelegate(this.OnSubmitSelect);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", new EventListener(this.OnUpdateGuildInfo), false, false);
    }

    private void OnModifyNotice(GameObject go)
    {
        // Toggles focus; deselecting fires onSelect with false, which then submits.
        this.txtContent.isSelected = !this.txtContent.isSelected;
    }

    private void OnSubmitSelect(GameObject go, bool state)
    {
        if (!state)
        {
            this.OnClickConfirmNotice(null);
        }
    }

    private void OnSubmitNotice(GameObject go)
    {
        this.OnClickConfirmNotice(null);
    }

    private void OnUpdateGuildInfo(params object[] args)
    {
        this.ShowNotice();
        this.InitView();
    }

    private void InitView()
    {
        if (ManagerTemplate<GuildManager>.instance.memberInfo != null)
        {
            this.btnModifyNotice.gameObject.SetActive(ManagerTemplate<GuildManager>.instance.CanEditNotice());
            // The input follows the button's visibility, which also depends on whether its parents
            // are active.
            this.txtContent.enabled = this.btnModifyNotice.gameObject.activeInHierarchy;
        }
    }

    private void OnClickConfirmNotice(GameObject go)
    {
        // Unchanged text sends nothing, so several triggers after a single edit send it only once.
        if (this.txtContent.value == this.lastNotice)
        {
            return;
        }
        // Updated before sending, so a submit followed at once by a deselect does not send the
        // notice twice.
        this.lastNotice = this.txtContent.value;
        Facade.Instance.SendNotification(GuildCommand.NAME, this.txtContent.value, "EDIT_GUILD_NOTICE");
    }

    private void ShowNotice()
    {
        if (ManagerTemplate<GuildManager>.instance.guildInfo != null)
        {
            this.txtContent.value = ManagerTemplate<GuildManager>.instance.guildInfo.notice;
            this.lastNotice = ManagerTemplate<GuildManager>.instance.guildInfo.notice;
        }
    }

    private void OnEnable()
    {
        this.OnUpdateGuildInfo(null);
    }

    private void OnDisable()
    {
        // Disabling the view commits any pending edit.
        this.OnClickConfirmNotice(null);
    }

    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", new EventListener(this.OnUpdateGuildInfo));
    }
}
