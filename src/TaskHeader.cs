/*
 * Binds a ToggleBase to the UIToggle and UIButton on the same object. A button click calls
 * Trigger, and the render hooks drive the toggle's value and enabled state.
 */
using UnityEngine;

public class TaskHeader : ToggleBase
{
    private UIToggle toggle;
    private UIButton button;
    public string panelPath;


    protected override void OnInit()
    {
        toggle = GetComponent<UIToggle>();
        button = GetComponent<UIButton>();

        Pool.GetComponent<UIEventListener>(button).onClick = (e) => { Trigger(); };
    }

    protected override void OnSetCheckedRender()
    {
        // While checked, the toggle holds value true and is disabled.
        toggle.value = true;
        toggle.enabled = false;
    }

    protected override void OnCancelCheckedRender()
    {
        toggle.enabled = true;
        toggle.value = false;
    }

    protected override void OnEnableRender()
    {
        if (!toggle.enabled) return;
        toggle.enabled = true;
    }

    protected override void OnDisableRender()
    {
        toggle.enabled = false;
    }
}
