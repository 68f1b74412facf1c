/*
 * PureMVC mediator for the settings window, reacting to three SettingNotes. SHOW_SETTING_PANEL
 * toggles the settings panel open or closed. SHOW_SELECT_PANEL toggles its item-picker sub-panel.
 * SELECT_ITEM closes the picker and hands the chosen item to the panel's AutoATKView.
 * SettingSelectPanel records whether this mediator has opened the picker, and ShowSelectPanel uses
 * it to decide which way to toggle.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using NetProtocol;
using Config;

public class SettingMediator : Mediator
{
    public static new string NAME = "SettingMediator";
    private GameObject SettingPanel;
    SettingItemPanel SettingSelectPanel;
 

    public SettingMediator(System.Object data)
        : base(NAME)
    {
        // Construction fails with a UnityException when no Scene instance exists.
        if (null == Scene.Instance)
        {
            throw new UnityException("App Error: Not exist Scene's instance.");
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();

        notes.Add(SettingNotes.SHOW_SETTING_PANEL);
        notes.Add(SettingNotes.SELECT_ITEM);
        notes.Add(SettingNotes.SHOW_SELECT_PANEL);
        return notes;
    }

    public override void HandleNotification(INotification notification)
    {
        string type = notification.Name;
        switch (type)
        {
            case SettingNotes.SHOW_SETTING_PANEL:

                ShowPanel();
                break;

            case SettingNotes.SHOW_SELECT_PANEL://显示选择面板
                {
                    // The body must be a string; the cast throws otherwise.
                    ShowSelectPanel((string)notification.Body);
                }
                break;
            case SettingNotes.SELECT_ITEM:
                {
                    OnSelectRecoveryItem(notification.Body as InvGameItem);
                }
                break;

        }

    }
    private void ShowSelectPanel(string type)
    {
        // With no picker open, an empty type does nothing; with one open, any type, empty or not,
        // closes it.
        if (SettingSelectPanel == null)
        {
            if (type != string.Empty)
            {
                // Keeps the panel's SettingItemPanel as the open picker before showing the
                // requested type.
                SettingPanelView settingPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Setting/SettingPanel") as SettingPanelView;
                SettingSelectPanel = settingPanel.SettingItemPanel;
                settingPanel.ShowSettingItemPanel(true);
                SettingSelectPanel.Show(type);
            }
        }
        else
        {
            SettingPanelView settingPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Setting/SettingPanel") as SettingPanelView;
            settingPanel.ShowSettingItemPanel(false);
            SettingSelectPanel = null;
        }

    }

    private void OnSelectRecoveryItem(InvGameItem item)
    {
        // An empty type closes the picker if it is open and does nothing otherwise.
        ShowSelectPanel(string.Empty);
        SettingPanelView settingPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Setting/SettingPanel") as SettingPanelView;
        settingPanel.AutoATKView.setItem(item);
     

    }

    private void ShowPanel()
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Setting/SettingPanel"))
        {
            SettingPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Setting/SettingPanel");
        }
        else
        {
            // The picker closes first, while the panel is still registered (its page saves on disable).
            ShowSelectPanel(string.Empty);
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Setting/SettingPanel");
            SettingPanel = null;
        }
    }





    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
    }
}
