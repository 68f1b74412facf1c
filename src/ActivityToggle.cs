/*
 * Turns a UIToggle into a ToggleBase tab. A click on its button calls Trigger, and the checked and
 * unchecked renders switch the toggle's value and whether it can be interacted with.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ActivityToggle : ToggleBase {


    private UIToggle toggle;
    private UIButton button;
    public ButtonHint notice;
    public string path;

    protected override void OnInit() {
        toggle = GetComponent<UIToggle>();
        button = GetComponent<UIButton>();
        Pool.GetComponent<UIEventListener>(button).onClick = (GameObject e) => {
            Trigger();
        };
    }

    protected override void OnSetCheckedRender() {
        // The toggle component is disabled while checked, so NGUI cannot untoggle it;
        // OnCancelCheckedRender re-enables it before clearing the value.
        toggle.value = true;
        toggle.enabled = false;
    }

    protected override void OnCancelCheckedRender() {
        toggle.enabled = true;
        toggle.value = false;
    }

    public void SetNotice(bool isNotice) {
        // notice is optional. Without it, the call does nothing.
        if (notice != null) {
            notice.gameObject.SetActive(isNotice);
        }
    }
}
