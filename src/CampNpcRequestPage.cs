/*
 * Sends CAMPWAR_APPLY_REQ through CampWarCommand, which calls CampWarProxy.ApplyCampWar, when the
 * apply button is clicked.
 */
using UnityEngine;
using PureMVC.Patterns;

public class CampNpcRequestPage : MonoBehaviour
{
    public UIImageButton btnApply = null;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnApply).onClick = OnClickbtnApply;
    }

    void OnClickbtnApply(GameObject go)
    {
     Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_APPLY_REQ");
    }
}
