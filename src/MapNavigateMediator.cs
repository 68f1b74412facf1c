/*
 * Mediator that keeps the pathway of the active path guide and uses it to show, hide or redraw the
 * map navigation panel. The constructor subscribes to PathGuideManager's START_PATH_GUIDE, which
 * stores the pathway. It also subscribes to JOY_STICK_MOVE_END and STOP_PATH_GUIDE, which drop the
 * pathway, clear the drawn path and reset PlayerManager.NavPassIndex. SHOW_PANEL toggles the panel
 * and draws the stored pathway when opening, and REFRESH_PANEL redraws it on an existing panel.
 * OnRegister and OnRemove add and remove the SCENE_ENTERED listener as a pair.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using Config;

public class MapNavigateMediator : Mediator
{
    public static string NAME = "MapNavigateMediator";
    private MapNavigateScene _scene;
    SimpleAI.Steering.PolylinePathway pathWay;

    public MapNavigateMediator(object data) : base(NAME)
    {
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.START_PATH_GUIDE, _OnGetPathGuideStart);

        EventManager.instance.AddEventListener(EventManager.instance, "JOY_STICK_MOVE_END", OnArrivedPosition);

        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnArrivedPosition);

    }
    /// <summary>
    /// Looked up from UIManager by prefab path on every access, so it is null whenever the manager
    /// has no such panel; callers check before use.
    /// </summary>
    private MapNavigatePanel _UI
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/MapNavi/MapNaviPanel") as MapNavigatePanel; }
    }
    
    public override IList<string> ListNotificationInterests()
    {
        var notificationList = new List<string>();
        notificationList.Add(MapNavigateNotes.MAPNANI_SHOW_PANEL);
        notificationList.Add(MapNavigateNotes.MAPNANI_REFRESH_PANEL);

        return notificationList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case MapNavigateNotes.MAPNANI_SHOW_PANEL:
                OnShowMapNavi();
                break;
            case MapNavigateNotes.MAPNANI_REFRESH_PANEL:
                OnRefreshMapNavi();
                break;
        }
    }

    //显示世界地图界面
    void OnShowMapNavi()
    {
        // Acts as a toggle: a second SHOW_PANEL while the panel is shown closes it.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/MapNavi/MapNaviPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MapNavi/MapNaviPanel", true,string.Empty,0,null,100,false);
            // Drawn after ShowUIPanel so the panel exists; pathWay is null when no guide is
            // running.
            _UI.ShowMapPathway(pathWay);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/MapNavi/MapNaviPanel", true);
        }
    }

    void OnRefreshMapNavi()
    {
        if (_UI != null)
        {
            _UI.ShowMapPathway(pathWay);
        }
    }

    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", _OnSceneEnter,false);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", _OnSceneEnter);
    }

    private void _OnSceneEnter(params object[] args)
    {
        // Runs the same toggle, so a panel that UIManager reports as shown is closed on scene
        // entry, and one that exists but is not shown is reopened.
        if (_UI != null)
        {
            OnShowMapNavi();
        }
    }

    private void _OnGetPathGuideStart(params object[] args)
    {
        // The 'as' cast leaves pathWay null if args[0] is not a PolylinePathway.
        pathWay = args[0] as SimpleAI.Steering.PolylinePathway;
    }

    private void OnArrivedPosition(params object[] args)
    {
        pathWay = null;
        if (_UI != null)
        {
            _UI.ClearLastPath();
        }

        PlayerManager.NavPassIndex = 0;
    }
}
