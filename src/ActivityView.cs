/*
 * Shell panel for the activity pages. A refresh is forwarded as an ACTIVITY_REF_PANEL
 * notification, and the close button closes the panel by its prefab path.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ActivityView : Panel
{
    public UIButton btnClose;
    public ActivitySevenDaysPage sevenDaysPage;
    public ActivityTimeSalesPage timeSalesPage;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
    }
    public override void _RefreshPanel()
    {
        Facade.Instance.SendNotification("ACTIVITY_REF_PANEL");
    }

    #region OnClickFunc

    private void OnClickbtnClose(GameObject go)
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/Activity/ActivityPanel");
    }
    #endregion
}
