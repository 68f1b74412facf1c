/*
 * Asks the player to go and recharge. Show stores the close parameter and opens this panel by its
 * path. Confirm opens the recharge panel and passes that stored parameter on, while deny and close
 * both just close this panel.
 */
using UnityEngine;

public class JumpChargePanel : Panel
{
    public UIButton btnConfirm;
    public UIButton btnDeny;
    public UIButton btnClose;

    /// <summary>
    /// Static, so only the value from the latest Show call is kept.
    /// </summary>
    static CloseParam _closeParam = null;



    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick = OnClickbtnConfirm;
        Pool.GetComponent<UIEventListener>(btnDeny).onClick = OnClickbtnClose;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
    }

    void OnClickbtnClose(GameObject go)
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/Common4/Panel/JumpChargePanel");
    }

    void OnClickbtnConfirm(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, _closeParam);
    }

    public static void Show(CloseParam closeParam = null)
    {
        _closeParam = closeParam;
        UIManager.instance.ShowUIPanel("UI/Prefab/Common4/Panel/JumpChargePanel");
    }



}
