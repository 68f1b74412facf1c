/*
 * Panel showing the instant-message list. On first init it fills the container and hooks both
 * close buttons and the clear button. A refresh is requested from the mediator through the
 * INSTANTMESSAGE_REF_PANEL note.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;

public class InstantMessageView : Panel {
    public InstantMessageContainer messageContainer;
    public UIButton btnClose;
    public UIButton btnClose2;
    public UIButton btnClearList;

    protected override void _FirstInit()
    {
        messageContainer.RefreshMsgList();
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(btnClose2).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(btnClearList).onClick = OnClickbtnClearList;
    }

    public override void _RefreshPanel()
    {
        PureMVC.Patterns.Facade.Instance.SendNotification(InstantMessageNotes.INSTANTMESSAGE_REF_PANEL);
    }

    void OnClickClose(GameObject go)
    {
        // After a delay scheduled through DelayCallManager, this empties the container and sends
        // SHOW_PANEL. The mediator treats that note as a toggle, so the open panel closes.
        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            messageContainer.ClearMsgList();
            PureMVC.Patterns.Facade.Instance.SendNotification(InstantMessageNotes.INSTANTMESSAGE_SHOW_PANEL);
        }, null, 10, true, false, true);
    }

    void OnClickbtnClearList(GameObject go)
    {
        // Clears the manager's list first so that the refresh note redraws an empty list.
        ManagerTemplate<InstantMessageManager>.instance.ClearMsgList();
        PureMVC.Patterns.Facade.Instance.SendNotification(InstantMessageNotes.INSTANTMESSAGE_REF_PANEL);
    }
}
