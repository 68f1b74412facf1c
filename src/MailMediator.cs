/*
 * Opens, closes and refreshes the mail panel in answer to PureMVC notifications, finding the panel
 * through the UIManager by its prefab path; it reacts only to the show-panel and refresh notes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class MailMediator : Mediator {

    public new static string NAME = "MailMediator";
    private MailScene _scene;
    private MailView _UI;
    

	public MailMediator(object data):base(NAME)
	{

	}

    /// <summary>
    /// Only these two names are delivered to HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> notifications = new List<string>();
        notifications.Add(MailNotes.MAIL_SHOW_PANEL);
        notifications.Add(MailNotes.MAIL_REFRESH);

        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case MailNotes.MAIL_SHOW_PANEL: ShowPanel(); break;
            case MailNotes.MAIL_REFRESH: RefreshPanel(); break;
        }
    }

    /// <summary>
    /// Nothing happens when the panel is not currently found, so a refresh sent while the panel is
    /// closed is dropped.
    /// </summary>
    private void RefreshPanel()
    {
        MailPanel mailPanel = (MailPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Mail/MailPanel");
        if (mailPanel)
        {           
            mailPanel.ResMail();
        }
 
    }

    

    /// <summary>
    /// Acts as a toggle: if the panel is found it is closed, otherwise it is shown.
    /// </summary>
    private void ShowPanel()
    {
        MailPanel p = (MailPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Mail/MailPanel");
        if (p != null)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Mail/MailPanel", true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mail/MailPanel");
        }
    }

    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {

    }

}
