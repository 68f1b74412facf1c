// Stand-in for the NGUI plugin: UICenterOnChild, which springs the scroll view so that a child of
// this object (the nearest one, or the one asked for) sits in the middle of the clip rectangle.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    private UIScrollView mScrollView;
    private GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void Start() { Recenter(); }

    void OnEnable() { if (mScrollView != null) Recenter(); }

    private void OnDragFinished() { if (enabled) Recenter(); }

    /// <summary>Centers on the active child nearest to the middle of the clip rectangle.</summary>
    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView == null) return;
            mScrollView.onDragFinished = OnDragFinished;
        }
        UIPanel panel = mScrollView.panel;
        Transform panelTrans = panel.cachedTransform;
        Vector4 clip = panel.finalClipRegion;
        Vector3 center = new Vector3(clip.x, clip.y, 0f);
        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float sqrDist = (panelTrans.InverseTransformPoint(t.position) - center).sqrMagnitude;
            if (sqrDist < min) { min = sqrDist; closest = t; }
        }
        if (closest != null) CenterOn(closest);
    }

    public void CenterOn(Transform target)
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView == null) return;
            mScrollView.onDragFinished = OnDragFinished;
        }
        // A null target returns here without calling onCenter and keeps the previously centred
        // object; NGUI's UICenterOnChild sets its centred object to null and still calls onCenter
        // with null.
        if (target == null) return;
        UIPanel panel = mScrollView.panel;
        Transform panelTrans = panel.cachedTransform;
        mCenteredObject = target.gameObject;
        Vector4 clip = panel.finalClipRegion;
        Vector3 cp = panelTrans.InverseTransformPoint(target.position);
        Vector3 localOffset = cp - new Vector3(clip.x, clip.y, cp.z);
        if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
        if (!mScrollView.canMoveVertically) localOffset.y = 0f;
        localOffset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}
