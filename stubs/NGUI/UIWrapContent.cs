// Stand-in for the NGUI plugin: UIWrapContent, which places its children one itemSize apart along
// the scroll view's direction and, as the panel scrolls, moves the ones that leave the clip rectangle
// to the other end, calling onInitializeItem with each item's new index.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex = 0;
    public int maxIndex = 0;
    public OnInitializeItem onInitializeItem;

    private UIPanel mPanel;
    private UIScrollView mScroll;
    private bool mHorizontal;
    private readonly List<Transform> mChildren = new List<Transform>();

    void Start()
    {
        mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScroll == null) return;
        mPanel = mScroll.panel;
        mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        mPanel.onClipMove += OnMove;
        SortBasedOnScrollMovement();
        WrapContent();
    }

    private void OnMove(UIPanel panel) { WrapContent(); }

    /// <summary>Sorts the active children by position along the movement and places them itemSize apart.</summary>
    public void SortBasedOnScrollMovement()
    {
        mChildren.Clear();
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            if (t.gameObject.activeInHierarchy) mChildren.Add(t);
        }
        if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
        else mChildren.Sort(UIGrid.SortVertical);
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }
    }

    /// <summary>Moves the items that left the clip rectangle to the other end.</summary>
    public void WrapContent()
    {
        if (mPanel == null || mChildren.Count == 0) return;
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector4 clip = mPanel.finalClipRegion;
        // Centre of the clip rectangle in this object's space (the panel is this object's ancestor).
        Vector3 center = transform.InverseTransformPoint(mPanel.cachedTransform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
        float ext2 = extents * 2f;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            float distance = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
            if (distance < -extents || distance > extents)
            {
                Vector3 pos = t.localPosition;
                float shift = distance < -extents ? ext2 : -ext2;
                if (mHorizontal) pos.x += shift; else pos.y += shift;
                int realIndex = mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : Mathf.RoundToInt(-pos.y / itemSize);
                if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                {
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
            }
        }
    }

    private void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(-item.localPosition.y / itemSize);
        onInitializeItem(item.gameObject, index, realIndex);
    }
}
