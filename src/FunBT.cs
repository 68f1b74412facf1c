using UnityEngine;

/// <summary>
/// A "go" button that opens the panel a task names (uiName with its funName); set by the
/// activity rows (VitalityBT).
/// </summary>
public class FunBT : MonoBehaviour
{
    private string nUiName;
    private string nFunName;
    private CloseParam nCloseParam;

    public void setFun(string uiName, string funName, CloseParam closeParam)
    {
        nUiName = uiName;
        nFunName = funName;
        nCloseParam = closeParam;
    }

    void OnClick()
    {
        if (string.IsNullOrEmpty(nUiName))
        {
            return;
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel(nUiName, true, nFunName, 0, nCloseParam);
    }
}
