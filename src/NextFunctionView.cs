/*
 * Detail popup for one function. The panel parameter string is parsed as a function id, and the
 * matching config fills the description, the unlock condition and the icon. Clicking the mask
 * closes it.
 */
using UnityEngine;
using Config;

public class NextFunctionView : Panel
{
    public UISprite icon;
    public UILabel desc;
    public UILabel txtOpenDesc;
    public Transform mask;
    protected override void _Start()
    {
        Pool.GetComponent<UIEventListener>(mask).onClick = OnClose;
    }

    private void OnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }
    public override void _FunPanel(string funType)
    {
        // A null or empty parameter leaves the labels as they were.
        if(funType != null && funType != string.Empty)
        {
            SetInfo(int.Parse(funType));
        }
    }
    private void SetInfo(int funId)
    {
        FunctionOpenCfg cf = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(funId);
        if (cf != null)
        {
            desc.text = cf.itemDesc;
            txtOpenDesc.text = cf.fmOpenCondDesc;
            ManagerTemplate<AniResManager>.instance.SetFunctionIcon(icon, cf.icon);
        }
    }
    protected override void _AutoDo()
    {
    }
}
