/*
 * A panel with two tabs, the skill page and the rune page, each held by a ClonePrefab whose
 * instance is cast to its view type. Only the skill toggle's change is handled: on shows the skill
 * clone and off shows the rune clone. _Init selects the skill tab and refreshes the red-point
 * hints, and the rune tab and its hint depend on the rune UI being open.
 */
using UnityEngine;
using NetProtocol;
using Config;

public class SkillPanel : Panel
{
    public ClonePrefab skillClonePrefab;

    public SkillView page_skill
    {
        get
        {
            return (SkillView)skillClonePrefab.instance;
        }
    }
    public ClonePrefab fuwenClonePrefab;

    public SkillFuwenView page_fuwen
    {
        get
        {
            return (SkillFuwenView)fuwenClonePrefab.instance;
        }
    }

    public UIToggle toggleSkill;
    public GameObject skillHint;
    public UIToggle toggleFuwen;
    public GameObject fuwenHint;
    protected override void _FirstInit()
    {
        EventDelegate.Add(toggleSkill.onChange, new EventDelegate.Callback(onSkillToggleChange));
    }
    protected override void _Init()
    {
        // Allowing no option briefly lets the value be forced. It is then locked again so one tab
        // stays selected.
        toggleSkill.optionCanBeNone = true;
        toggleSkill.value = true;
        toggleSkill.optionCanBeNone = false;

        toggleFuwen.optionCanBeNone = true;
        toggleFuwen.value = false;
        toggleFuwen.optionCanBeNone = false;

        ManagerTemplate<SkillManager>.instance.UpdateRedPoint();
        skillHint.SetActive(ManagerTemplate<SkillManager>.instance.canSkillLevelUp);
        #region 符文模块启用
        // The rune hint is updated only when the rune UI is open. Otherwise the whole rune tab is
        // hidden just below.
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FunctionType.FUWEN))
        {
            fuwenHint.SetActive(ManagerTemplate<SkillManager>.instance.canFuwenLevelUp);
        }

        #endregion
        //符文模块启用
        toggleFuwen.gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FunctionType.FUWEN));
    }

    #region 符文模块启用
    public override void _FunPanel(string funType)
    {
        // "2" selects the rune tab, and any other value selects the skill tab.
        if (funType == "2")
            toggleFuwen.value = true;
        else
            toggleSkill.value = true;
    }
    #endregion
    void onSkillToggleChange()
    {
        if (toggleSkill.value)
        {
            skillClonePrefab.gameObject.SetActive(true);
            fuwenClonePrefab.gameObject.SetActive(false);
        }
        else
        {
            skillClonePrefab.gameObject.SetActive(false);
            fuwenClonePrefab.gameObject.SetActive(true);
        }
    }
}
