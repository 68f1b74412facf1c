// Stand-in for the NGUI plugin: UIEventListener, which turns the messages NGUI sends to an object
// (OnClick, OnPress, OnSelect, OnSubmit, OnDragEnd) into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public object parameter;

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDragEnd;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    // A disabled collider takes the object out of NGUI's raycast, so it gets no events.
    private bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    void OnSubmit() { if (isColliderEnabled && onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (isColliderEnabled && onClick != null) onClick(gameObject); }
    void OnDragEnd() { if (isColliderEnabled && onDragEnd != null) onDragEnd(gameObject); }
    void OnPress(bool isPressed) { if (isColliderEnabled && onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (isColliderEnabled && onSelect != null) onSelect(gameObject, selected); }

    public static UIEventListener Get(Component comp) { return Get(comp.gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
