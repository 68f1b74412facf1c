/*
 * A confirm panel whose two buttons call the public OnComfirmClicked or OnCancelClicked delegates
 * when set, without closing the panel themselves. Listeners are attached in _FirstInit, and
 * _FunPanel puts the passed string into the hint label.
 */
using UnityEngine;
using PrireLin.Managers;

public class ComfirmPanel : Panel
{
    public UIButton btnConfirm;
    public UIButton btnDeny;
    public UILabel txtHint;
    public System.Action OnComfirmClicked;
    public System.Action OnCancelClicked;
    protected override void _FirstInit()
	{
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick = OnClickbtnConfirm;
        Pool.GetComponent<UIEventListener>(btnDeny).onClick = OnClickbtnDeny;
     
	}

    void OnClickbtnConfirm(GameObject go)
    {
        if (null != OnComfirmClicked)
        {
            OnComfirmClicked();
        }
    }

    void OnClickbtnDeny(GameObject go)
    {
        if (null != OnCancelClicked)
        {
            OnCancelClicked();
        }
    }

    public override void _FunPanel(string funType)
    {
        txtHint.text = funType;

    }

}
