/*
 * Tab button that shows its own panel while checked. Checking moves the shared selection marker to
 * this button and shows the panel; unchecking hides the panel. While the panel is shown, the
 * button's UIButton and UIButtonScale components are turned off.
 */
using UnityEngine;

public class NuggetsSelectBt : ToggleBase
{
    public GameObject selectBt;
    public GameObject panel;
    public GuildHallPanel.GuildPanelType keyId;

    private UIButton button;
    private UIButtonScale buttonScale;

    void Awake()
    {
        button = GetComponent<UIButton>();
        buttonScale = GetComponent<UIButtonScale>();
    }

    void OnClick()
    {
        Trigger();
    }

    protected override void OnSetCheckedRender()
    {
        selectBt.transform.localPosition = transform.localPosition;
        VisablePanel(true);
    }

    protected override void OnCancelCheckedRender()
    {
        VisablePanel(false);
    }

    public void VisablePanel(bool visable)
    {
        panel.SetActive(visable);
        button.enabled = !visable;
        buttonScale.enabled = !visable;
    }

}
