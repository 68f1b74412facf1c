// Stand-in for the NGUI plugin: UICamera, the event source of the UI. Notify sends a message (OnClick,
// OnPress...) to an active object as NGUI does; which inputs it listens to is held per camera.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();
    public static MouseOrTouch currentTouch;
    public static RaycastHit lastHit;

    private static GameObject mSelected;

    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;

    /// <summary>The camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].enabled) return list[i].GetComponent<Camera>();
            }
            return null;
        }
    }

    /// <summary>The object with the input focus; a change sends OnSelect(false) to the old one and OnSelect(true) to the new one.</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) Notify(old, "OnSelect", false);
            if (mSelected != null) Notify(mSelected, "OnSelect", true);
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }

    void OnDisable() { list.Remove(this); }

    /// <summary>Sends the message to the object and its components, if the object is active.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (!NGUITools.GetActive(go)) return;
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
