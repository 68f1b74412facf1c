/*
 * Listens on SkillManager for SKILL_INFO_UPDATE and keeps the skill panel in step. It first
 * updates the red points, then sets the skill and fuwen hint objects when the panel is open. It
 * then passes the skill id to whichever page is active. The panel is looked up by its prefab path
 * on every access, so it is null while that panel is not found. The single registered notification
 * has no handling.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;


public class SkillMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME so SkillModule can register and remove this mediator under this key.
    /// </summary>
    public static new string NAME = "SkillMediator";
    public SkillMediator(object data)
        : base(NAME)
    {

    }
    private SkillPanel _UI
    {
        get
        {
            // Uses the same prefab path as FuwenInfoItem's close parameter. The cast gives null if
            // the panel is not a SkillPanel.
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/SkillNew/SkillPanel_new") as SkillPanel;
        }
    }
    private SkillScene _scene;

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationList = new List<string>();
        notificationList.Add(SkillNotes.SKILL_REFRESH_PANEL);

        return notificationList;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SkillNotes.SKILL_REFRESH_PANEL:
                break;

        }
    }

    public override void OnRegister()
    {
        // Paired with the removal in OnRemove, so the listener exists only while the mediator is
        // registered.
        EventManager.instance.AddEventListener(ManagerTemplate<SkillManager>.instance, SkillNotes.SKILL_INFO_UPDATE, _OnSkillInfoUpdate);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<SkillManager>.instance, SkillNotes.SKILL_INFO_UPDATE, _OnSkillInfoUpdate);
    }

    private void _OnSkillInfoUpdate(params object[] args)
    {
        // Red points are updated even when the panel is closed.
        ManagerTemplate<SkillManager>.instance.UpdateRedPoint();

        if (_UI != null)
        {

            _UI.skillHint.SetActive(ManagerTemplate<SkillManager>.instance.canSkillLevelUp);
            _UI.fuwenHint.SetActive(ManagerTemplate<SkillManager>.instance.canFuwenLevelUp);

            // args[0] must be a boxed int, or the unboxing cast throws.
            var skillId = (int)args[0];
            // The skill page is checked first, and at most one page is updated.
            if (_UI.page_skill.gameObject.activeInHierarchy)
            {
                _UI.page_skill.UpdateSkillUpPage(skillId);
            }
            else if (_UI.page_fuwen.gameObject.activeInHierarchy)
            {
                _UI.page_fuwen.UpdateFuwenUpPage(skillId);
            }
        }
        
        
    }
}
