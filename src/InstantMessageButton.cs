/*
 * Floating button shown while instant messages are pending: it polls the message list every half
 * second, returns itself to the pool once the list is empty, and asks for the message panel when
 * clicked.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;

public class InstantMessageButton : MonoBehaviour
{
    public UIButton btnOpenMsgPanel;

    public static bool isShow = false;

    void OnEnable()
    {
        // Adds a YieldTweener on first enable and resets it on later ones.
        YieldTweener yt = gameObject.GetComponent<YieldTweener>();
        if (null == yt)
        {
            yt = gameObject.AddComponent<YieldTweener>();
        }
        else
        {
            yt.Reset2();
        }
    }

    // Use this for initialization
    void Start()
    {
        isShow = true;
        // First check runs at once, then every 0.5 s.
        InvokeRepeating("CheckInMessageList", 0, 0.5f);
        Pool.GetComponent<UIEventListener>(btnOpenMsgPanel).onClick = OnClickbtnOpenMsgPanel;
    }

    void CheckInMessageList()
    {
        if(ManagerTemplate<InstantMessageManager>.instance.messageList.Count==0)
        {
            isShow = false;
            Pool.Recycle(gameObject);
        }
    }

    private void OnClickbtnOpenMsgPanel(GameObject go)
    {
        Facade.Instance.SendNotification("INSTANTMESSAGE_SHOW_PANEL");
    }

    public void OnClickMessageButton()
    {
        Facade.Instance.SendNotification("INSTANTMESSAGE_SHOW_PANEL");
    }
}
