/*
 * Mediator for the dungeon views. It listens for three notification names and turns each into a UI
 * action. DUNGEONS_SHOW_PANEL toggles the dungeon panel, SHOW_DUNGEON_TEAM_PANEL opens the floor
 * panel on its second page, and DUNGEONS_FLOOR_UPDATE expects an int body.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DungeonsMediator : Mediator
{
    public static string NAME = "DungeonsMediator";

    public DungeonsMediator(object data) : base(NAME)
    {
    }

    /// <summary>
    /// Looks the panel up through UIManager on every access and returns null when getPanel returns
    /// nothing or something other than a FloorPanel.
    /// </summary>
    public FloorPanel floorPanel
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Dungeons/FloorPanel") as FloorPanel; }
    }


    /// <summary>
    /// HandleNotification is only called for the names listed here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(DungeonsNotes.DUNGEONS_SHOW_PANEL);
        list.Add(DungeonsNotes.DUNGEONS_FLOOR_UPDATE);
        list.Add(DungeonsNotes.SHOW_DUNGEON_TEAM_PANEL);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case DungeonsNotes.DUNGEONS_SHOW_PANEL:
                {
                    OnShowPanel();
                }
                break;
            case DungeonsNotes.DUNGEONS_FLOOR_UPDATE:
                {
                    // The body is unboxed as int, so it must be a boxed int.
                    UpdateFloor((int)notification.Body);
                }
                break;
            case DungeonsNotes.SHOW_DUNGEON_TEAM_PANEL:
                {
                    ShowDungeonTeamPanel();
                }
                break;
        }
    }

    private void ShowDungeonTeamPanel()
    {
        // The getter runs twice here, once for the check and once for the call.
        if (floorPanel != null)
            floorPanel.OpenPanel(2);
    }

    private void UpdateFloor(int floorNum)
    {
    }

    //是否已经显示
    private void OnShowPanel()
    {
        // Acts as a toggle: the panel is shown when hidden and closed when already showing.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Dungeons/DungeonsPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true, "100#100", 0, null, 100);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true);
        }
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }
}
