/*
 * Switches the craft screen between its strengthen and transfer subpages. Only the strengthen
 * toggle's change is handled, and its value alone decides which view is active.
 */
using UnityEngine;

public class CraftPageSelect : UIViewBase
{
    public CraftPageStrengthen strengthenView;
    public CraftPageTransfer transferView;

    public UIToggle btnToggleStrengthen;
    public UIToggle btnToggleTransfer;

    void Start()
    {
        EventDelegate.Add(btnToggleStrengthen.onChange, onChangeToggle);

        strengthenView.gameObject.SetActive(true);
        transferView.gameObject.SetActive(false);

        strengthenView.PreparePage();
    }
    private void OnEnable()
    {
        // The delayed callback checks for null because the Unity object may be destroyed before
        // the delay fires.
        DelayCallManager.Instance().AddDelay((msgArg) =>
        {
            if (this == null)
                return;
            if (this != null)
            {
                ResetView();
            }
        }, 2, 1, true, false, true);
    }
    

    public void ResetView(object msgArg = null)
    {
        // optionCanBeNone is briefly allowed so the transfer toggle can be forced off, then
        // restored; if the strengthen value then changes, onChangeToggle shows the strengthen
        // view.
        btnToggleTransfer.optionCanBeNone = true;
        btnToggleTransfer.value = false;
        btnToggleTransfer.optionCanBeNone = false;
        btnToggleStrengthen.value = true;
    }

    void onChangeToggle()
    {
        if (btnToggleStrengthen.value)
        {
            strengthenView.gameObject.SetActive(true);
            transferView.gameObject.SetActive(false);
            strengthenView.PreparePage();
        }
        else
        {
            strengthenView.gameObject.SetActive(false);
            transferView.gameObject.SetActive(true);
            transferView.PreparePage(false);
        }
    }
}
