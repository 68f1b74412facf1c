/*
 * One function shortcut button. SetData stores the function config and close parameter and sets
 * the icon. A click opens the configured panel when the function exists, and otherwise shows the
 * config's open hint as a tip.
 */
using UnityEngine;
using Config;

public class FunctionButtonView : MonoBehaviour 
{
    public UISprite iconView;
    public UIButton btnGoto;
    Config.FuncCfg myfcfg;
    private CloseParam _closeParam;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGoto).onClick = OnClickOpenFunctionPanel;
    }

    void OnClickOpenFunctionPanel(GameObject go)
    {
        // Clicks made before SetData has run do nothing.
        if (myfcfg != null)
        {
            if (ManagerTemplate<UIManager>.instance.IsFunctionExist(myfcfg))
            {
                // The config stores the literal text "null" to mean no function argument, and in
                // that case an empty string is passed.
                if (myfcfg.ui.func != "null")
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel(myfcfg.ui.panel, true, myfcfg.ui.func, 0, _closeParam);
                }
                else
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel(myfcfg.ui.panel, true, string.Empty, 0, _closeParam);
                }
            }else
            {
                TipsManager.ShowTip(myfcfg.openHint);
            }
        }
    }

    public void SetData(FuncCfg functioncfg, CloseParam closeParam)
    {
        myfcfg = functioncfg;
        iconView.spriteName = myfcfg.icon;
        _closeParam = closeParam;
    }
}
