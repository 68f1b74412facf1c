using UnityEngine;

/// <summary>
/// A tab header of the mall panel backed by an NGUI toggle; clicking it runs Trigger from
/// ToggleBase, and the checked tab shows its toggle on.
/// </summary>
public class MallShopHeader : ToggleBase
{
    private UIToggle toggle;

    protected override void OnInit()
    {
        toggle = GetComponent<UIToggle>();
        Pool.GetComponent<UIEventListener>(gameObject).onClick = (e) => { Trigger(); };
    }

    protected override void OnSetCheckedRender()
    {
        if (toggle == null) return;
        toggle.value = true;
        toggle.enabled = false;
    }

    protected override void OnCancelCheckedRender()
    {
        if (toggle == null) return;
        toggle.enabled = true;
        toggle.value = false;
    }

    protected override void OnDisableRender()
    {
        if (toggle != null) toggle.enabled = false;
    }
}
