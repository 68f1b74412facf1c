/*
 * Relays duke notifications to the role panel and its DukeView child. Each handler unboxes the
 * body and acts only when the panel or view is present, so a notification sent while the role
 * panel is closed has no effect.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Config;

public class DukeMediator : Mediator
{
    /// <summary>
    /// Resolved on each access by searching RoleComPanel's children; null when the role panel is
    /// not open.
    /// </summary>
    DukeView _UI { get { return roleComPanel ? roleComPanel.GetComponentInChildren<DukeView>() : null; } }
    public static string NAME = "DukeMediator";

    private RoleComPanel roleComPanel
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel(ResManager.UI_PREFAB_PATH + "BackPack/" + "RoleComPanel") as RoleComPanel;
        }
    }
    public DukeMediator(object data) : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> _list = new List<string>();
        _list.Add(DukeNotes.RefreshPanelRedPoint);
        _list.Add(DukeNotes.RefreshDukeBuff);
        _list.Add(DukeNotes.RefreshIconList);
        _list.Add(DukeNotes.DukeShowBuffDesc);
        return _list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case DukeNotes.RefreshPanelRedPoint:
                RefreshPanelRedPoint(notification.Body);
                break;
            case DukeNotes.RefreshDukeBuff:
                RefreshBuff(notification.Body);
                break;
            case DukeNotes.RefreshIconList:
                RefreshIconList(notification.Body);
                break;
            case DukeNotes.DukeShowBuffDesc:
                RefreshBuffDescShow(notification.Body);
                break;
        }
    }

    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {

    }

    void RefreshPanelRedPoint(object body)
    {
        // Unboxing cast: the body has to be a boxed bool, or the cast throws.
        bool hasReward = (bool)body;
        if (roleComPanel)
        {
            roleComPanel.RefreshDukeRedPiont(hasReward);
        }
    }

    void RefreshBuff(object body)
    {
        // The body has to be a boxed int, or the cast throws.
        int buffid = (int)body;
        if (_UI)
        {
            _UI.RefreshBuff(buffid);
        }
    }

    void RefreshIconList(object body)
    {
        // The body has to be a boxed bool, or the cast throws.
        bool needFind = (bool)body;
        if (_UI)
        {
            _UI.RefreshIconList(needFind);
        }
    }

    void RefreshBuffDescShow(object body)
    {
        CfgDukeSkill cfg = body as CfgDukeSkill;
        if (_UI)
        {
            Debug.LogError("111");
        }
    }
}
