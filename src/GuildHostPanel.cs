/*
 * Switches between two guild windows: the apply window for joining and the main guild window.
 * Refreshing only sends GUILD_REF_HOST_PANEL with the panel's function type, leaving the choice of
 * window to whatever handles that notification. Each Show method creates its window through
 * UIManager the first time, and on later calls hides the other window and reactivates its own.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildHostPanel : Panel
{
    public GameObject CreateGuildPanel;
    public GameObject ManageGuildPanel;

    public override void _RefreshPanel()
    {
        Facade.Instance.SendNotification("GUILD_REF_HOST_PANEL", GetFunType());
    }

    /// <summary>
    /// 显示申请工会的界面
    /// </summary>
    public void ShowApplyView()
    {
        // On first creation, the other window is not hidden here; only the else branch deactivates
        // it.
        if (CreateGuildPanel == null)//申请工会的界面
            CreateGuildPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildApplyPanel", true, string.Empty, 0, GetCloseParam(), 100, false);
        else
        {
            if (ManageGuildPanel != null)
                ManageGuildPanel.gameObject.SetActive(false);
            CreateGuildPanel.gameObject.SetActive(true);
        }
    }

    public void ShowManagerView(string funType = null)
    {
        if (ManageGuildPanel == null)
            ManageGuildPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildPanel", true, string.Empty, 0, GetCloseParam(), 100, false);
        else
        {
            if (CreateGuildPanel != null)
                CreateGuildPanel.gameObject.SetActive(false);
            ManageGuildPanel.gameObject.SetActive(true);
        }

        // A function type opens a specific page through GuildView, so the GuildPanel prefab must
        // carry that component.
        if (funType != null)
        {
            ManageGuildPanel.GetComponent<GuildView>().FunPanel(funType);
        }
    }
}
