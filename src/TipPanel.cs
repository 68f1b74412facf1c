/*
 * Message box with an OK button and an optional Cancel button. SetTips sets the text and the
 * button layout. Cancel or the background close runs OnClickCanel and closes the panel. A timer
 * started in _Init closes the panel automatically after 300 seconds unless it is disabled first.
 */
using UnityEngine;

public class TipPanel : Panel
{
    public UIButton BtnOK;
    public UILabel TxtOkLabel;
    public UIButton BtnCancel;
    public UILabel TxtCancelLabel;
    public UILabel TxtTips;
    public BGTemplate BG;

    public System.Action OnClickedOK;
    public System.Action OnClickCanel;
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(BtnOK).onClick = OnClickbtnOK;
        Pool.GetComponent<UIEventListener>(BtnCancel).onClick = OnClickbtnCancel;
        // Closing through the background is handled the same as pressing Cancel.
        BG.OnClose = ()=> {
            OnClickbtnCancel(BtnCancel.gameObject);
        };

        // Invoke counts in seconds. OnDisable cancels it so the timer does not fire after the
        // panel is disabled.
        Invoke("TimeOutClosePanel", 300);
    }


    void OnDisable()
    {
        CancelInvoke("TimeOutClosePanel");
    }

    void OnClickbtnCancel(GameObject go) {
        if (OnClickCanel != null) {
            OnClickCanel();
        }

        UIManager.instance.CloseUIPanel(this, true);
    }

    void TimeOutClosePanel()
    {
        UIManager.instance.CloseUIPanel(this, true);
    }


    /// <summary>
    /// OK only runs the callback; the panel stays open unless the callback closes it.
    /// </summary>
    void OnClickbtnOK(GameObject go)
    {
        if (OnClickedOK != null)
        {
            OnClickedOK();
        }
    }

    /// <summary>
    /// Single-button layout with OK centred. The button labels are left unchanged.
    /// </summary>
    public void SetTips(string msg) {
        TxtTips.text = msg;
        BtnOK.gameObject.SetActive(true);
        BtnCancel.gameObject.SetActive(false);
        BtnOK.gameObject.transform.localPosition = new Vector3(0,-130);
    }

    public void SetTips(string msg,int buttonCount,string okLabel="确定",string cancelLabel="取消") {
        TxtTips.text = msg;
        // One button centres OK. Two buttons place OK at x 140 and Cancel at x -140. Any other
        // count falls back to the one-button layout.
        switch (buttonCount) {
            case 1:
                BtnOK.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(false);
                BtnOK.gameObject.transform.localPosition = new Vector3(0, -130);
                TxtOkLabel.text = okLabel;
                break;
            case 2:
                BtnOK.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(true);
                BtnOK.gameObject.transform.localPosition = new Vector3(140, -130);
                BtnCancel.gameObject.transform.localPosition = new Vector3(-140,-130);
                TxtOkLabel.text = okLabel;
                TxtCancelLabel.text =cancelLabel ;
                break;
            default:
                BtnOK.gameObject.SetActive(true);
                BtnCancel.gameObject.SetActive(false);
                BtnOK.gameObject.transform.localPosition = new Vector3(0, -130);
                TxtOkLabel.text = okLabel;
                break;
        }
    }
    
}
