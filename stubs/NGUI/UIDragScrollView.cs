// Stand-in for the NGUI plugin: UIDragScrollView, which hands presses and drags on an item to the
// scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private UIScrollView target
    {
        get
        {
            if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            return scrollView;
        }
    }

    void OnPress(bool pressed)
    {
        UIScrollView sv = target;
        if (sv != null && enabled && gameObject.activeInHierarchy) sv.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = target;
        if (sv != null && enabled && gameObject.activeInHierarchy) sv.Drag();
    }
}
