/*
 * Shows a chest-opened tip each time the panel is enabled and closes the panel itself after 1.5
 * seconds.
 */
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 打开宝箱
/// </summary>
public class OpenSkyBox : Panel {
    private float mDelay = 1.5f;

    private void OnEnable() {
        TipsManager.ShowTip("恭喜你，成功开启了宝箱！");
        mDelay = 1.5f;
    }

    private void Update() {
        // Counts down by frame time and is clamped at zero; it is reset before closing so the next
        // showing waits the full delay.
        mDelay = Mathf.Max(0, mDelay - Time.deltaTime);
        if (mDelay > 0) { return; }
        mDelay = 1.5f;
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }
}
