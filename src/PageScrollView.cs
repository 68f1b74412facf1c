/*
 * Splits a pooled scroll list into pages and snaps the scroll view to one page after each drag.
 * PageScrollView adds items into the current PageContainer and creates a new container when the
 * current one holds itemCountPerPage items, so its own ItemCount is the page count. Recenter finds
 * the UIScrollView among the parents, hooks its drag-finished callbacks and picks the child
 * nearest a momentum-adjusted point, optionally stepping one page when the drag passes
 * nextPageThreshold. CenterOn updates the current page, raises OnPageChanged and springs the panel
 * onto the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageItem : PoolViewShowItem
{
    public PageContainer parent;
}

public class PageContainer : PoolViewItem
{
    public int page;
    /// <summary>
    /// Counts asynchronous adds that have started but not yet completed.
    /// </summary>
    int expandCount;
    public override void AsynAdd<T>(Action<PoolViewItem, T> onComplete)
    {
        expandCount++;
        base.AsynAdd<T>((e, f) =>
        {
            expandCount--;
            if (onComplete != null)
            {
                onComplete(e, f);
            }
        });
    }
    public override int ItemCount
    {
        get
        {
            // Counting pending adds lets the page-full check see items still loading. For example,
            // with 4 items per page and four quick AsynAdd calls, the fifth call opens a new page
            // before any load finishes.
            return base.ItemCount + expandCount;
        }
    }
}

/// <summary>
/// Paginates the content of a scroll view by specifying the number of items in a page.
/// </summary>
public class PageScrollView : PoolViewItem
{
    /// <summary>
    /// Number of items to display per page.
    /// </summary>
    public int itemCountPerPage;

    /// <summary>
    /// Prefab of page.
    /// </summary>
    public GameObject pageTemplate;

    private int currentPageIndex;

    private PageContainer currentPage;

    public Action<PageChangedEvent> OnPageChanged;
    /// <summary>
    /// Drag distance, in touch units, that turns a drop onto the closest page into a step to the
    /// neighbouring page. Zero disables stepping.
    /// </summary>
    public float nextPageThreshold;

    public SpringPanel.OnFinished onFinished;

    public class PageChangedEvent
    {
        public int lastPage;
        public int currentPage;
        public PageScrollView self;
    }
    #region 居中拖拽
    #region 成员变量
    /// <summary>
    /// Extra horizontal offset subtracted from the spring target, which shifts where a centered
    /// page comes to rest.
    /// </summary>
    public float x;
    int lastPageCount = -1;

    protected UIScrollView mScrollView;
    #endregion

    #region 成员方法
    public float springStrength = 8f;

    GameObject mCenteredObject;
    #endregion

    #region 属性
    /// <summary>
    /// Currently centered object.
    /// </summary>
    public GameObject centeredObject { get { return mCenteredObject; } }
    #endregion

    private void OnEnable() { Recenter(); }
    #endregion




    #region Default

    /// <summary>
    /// Set settings to default value.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // 将当前页数设置为0
        currentPageIndex = 0;
    }

    public override T Add<T>()
    {
        // ItemCount here counts pages, so a new page is created for the first item or when the
        // current page is full. An itemCountPerPage of zero or less keeps everything on one page.
        if(ItemCount == 0)
        {
            currentPage = CreatePage();
        }
        else if(itemCountPerPage>0 && currentPage.ItemCount >= itemCountPerPage)
        {
            currentPage = CreatePage();
        }
        return currentPage.Add<T>();
    }

    public override void AsynAdd<T>(Action<PoolViewItem, T> onComplete)
    {
        if (ItemCount == 0)
        {
            currentPage = CreatePage();
        }
        else if (itemCountPerPage > 0 && currentPage.ItemCount >= itemCountPerPage)
        {
            currentPage = CreatePage();
        }
        currentPage.AsynAdd<T>(onComplete);
    }

    /// <summary>Reset all of the items.</summary>
    public override void Reposition(bool forceRefresh = false)
    {
        // This needs mScrollView, which Recenter sets on enable. The index returns to 0 without
        // raising OnPageChanged.
        base.Reposition(forceRefresh);

        // 将每个页容器都重置一下
        ForEach<PageContainer>((e) =>
        {
            e.Reposition(forceRefresh);
        });
        // 重置滚动视图
        mScrollView.ResetPosition();
        // 结束之后定位于第一个Page，也就是序号0
        currentPageIndex = 0;
    }

    /// <summary>
    /// Unlike the overload above, this keeps the scroll position unreset and moves to the given
    /// page through GoToPage.
    /// </summary>
    public void Reposition(int page)
    {
        base.Reposition(false);

        // 将每个页容器都重置一下
        ForEach<PageContainer>((e) =>
        {
            e.Reposition(false);
        });
        GoToPage(page);
    }

    /// <summary>Create a container for item.</summary>
    // return container for item
    private PageContainer CreatePage()
    {
        GameObject obj = Add(parent, pageTemplate);
        var pageContainer = Pool.GetComponent<PageContainer>(obj);
        pageContainer.Init();
        pageContainer.itemTemplate = itemTemplate;
        pageContainer.parent = obj;
        // The page number is read after the page object has been added, giving the new page its
        // zero-based index.
        pageContainer.page = PageCount-1;
        return pageContainer;
    }

    public int GoToPage(int page)
    {
        // An out-of-range page leaves the view unchanged, so PrevPage on page 0 and NextPage on
        // the last page do nothing.
        if (page < 0)
            return CurrentPage;
        if (page >= PageCount)
            return CurrentPage;

        // CenterOn updates currentPageIndex synchronously, so the value returned is already the
        // new page.
        CenterOn(GetList()[page].transform, GetPanelCenter());
        return CurrentPage;
    }

    public int CurrentPage
    {
        get {
            return currentPageIndex;
        }
    }

    public void PrevPage()
    {
        GoToPage(CurrentPage - 1);
    }

    public void NextPage()
    {
        GoToPage(CurrentPage + 1);
    }

    public int PageCount
    {
        get
        {
            return ItemCount;
        }
    }

    #endregion
    protected virtual void OnDragFinished() { if (enabled) Recenter(); }
    void OnValidate()
    {
        // The threshold is kept non-negative, because the drag test compares against both it and
        // its negation.
        nextPageThreshold = Mathf.Abs(nextPageThreshold);
    }

    Vector3 GetPanelCenter()
    {
        Vector3[] corners = mScrollView.panel.worldCorners;
        return (corners[0] + corners[2]) * 0.5f;
    }

    /// <summary>
    /// The scroll view is looked up once and hooked so that every drag end, including scrollbar
    /// drags, calls Recenter again. Without a UIScrollView the component disables itself.
    /// </summary>
    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

            if (mScrollView == null)
            {
                enabled = false;
                return;
            }
            else
            {
                mScrollView.onDragFinished = OnDragFinished;

                if (mScrollView.horizontalScrollBar != null)
                    mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;

                if (mScrollView.verticalScrollBar != null)
                    mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
            }
        }

        if (mScrollView.panel == null) return;

        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        int closestIdx=0;

        if(trans.childCount==0) return;

        Vector3[] corners = mScrollView.panel.worldCorners;

        Vector3 panelCenter = (corners[0] + corners[2]) * 0.5f;
        // Uses the point halfway between the panel's first corner and its centre, rather than the
        // centre itself, as the reference for choosing a child.
        Vector3 pickingPoint = (corners[0] + panelCenter) * 0.5f;

        // Corner 2 minus corner 1 gives the panel's edge vector, so each child is also tested as
        // if shifted by one panel width.
        Vector3 dragInertiaOffset = corners[2] - corners[1];

        // Moving the reference against the current momentum favours the page the drag was heading
        // toward. The momentum is then zeroed so the scroll view stops coasting and the spring
        // takes over.
        Vector3 momentumOffset = pickingPoint - (mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f));

        mScrollView.currentMomentum = Vector3.zero;

        float localDistance;
        var childList = new LinkedList<int>();
        for (int i = 0, imax = trans.childCount; i < imax; ++i)
        {
            Transform t = trans.GetChild(i);
            if (t.parent != transform) continue;

            localDistance = Vector3.SqrMagnitude(t.position - momentumOffset);
            childList.AddLast(i);
            if (localDistance < min)
            {
                min = localDistance;
                closest = t;
                closestIdx = i;
            }

            localDistance = Vector3.SqrMagnitude(t.position + dragInertiaOffset - momentumOffset);
            if (localDistance < min)
            {
                min = localDistance;
                closest = t;
                closestIdx = i;
            }
        }

        if (closest == null) return;

        Vector3 closestPosition = (closest.transform.position);

        // Stepping applies only during a touch and after some object has been centered.
        if (nextPageThreshold > 0 && UICamera.currentTouch != null && centeredObject != null)
        {
            Vector2 totalDragDistance = UICamera.currentTouch.totalDelta;
            float directionalDragAmt = 0;
            switch (mScrollView.movement)
            {
                case UIScrollView.Movement.Horizontal:
                    directionalDragAmt = totalDragDistance.x;
                    break;
                case UIScrollView.Movement.Vertical:
                    directionalDragAmt = totalDragDistance.y;
                    break;
                default:
                    directionalDragAmt = totalDragDistance.magnitude;
                    break;
            }

            var node = childList.Find(closestIdx);
            // For example, with a threshold of 50 on a horizontal view, a total drag of 80 moves
            // to the previous child, -80 moves to the next, and 30 keeps the closest one. At
            // either end of the list the closest child stays.
            if (directionalDragAmt > nextPageThreshold)
            {
                //view previous item
                if (node.Previous != null)
                {
                    closest = trans.GetChild(node.Previous.Value);
                }
            }
            else if (directionalDragAmt < -nextPageThreshold)
            {
                //View next item
                if (node.Next != null)
                {
                    closest = trans.GetChild(node.Next.Value);
                }
            }
        }

        CenterOn(closest, panelCenter);
    }

    protected void CenterOn(Transform target, Vector3 panelCenter)
    {
        

        if (target != null && mScrollView != null && mScrollView.panel != null)
        {
            // The page is updated before the spring starts, so OnPageChanged fires at the start of
            // the move rather than when it finishes.
            UpdateCurrentPage(target);
            Transform panelTrans = mScrollView.panel.cachedTransform;
            mCenteredObject = target.gameObject;
            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 cp = panelTrans.InverseTransformPoint(target.position);
            Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
            Vector3 localOffset = cp - cc;

            // Offset shouldn't occur if blocked
            if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
            if (!mScrollView.canMoveVertically) localOffset.y = 0f;
            localOffset.z = 0f;

            // Spring back into place
            SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - (localOffset + new Vector3(x,0,0)), springStrength).onFinished = onFinished;
        }
        else mCenteredObject = null;
    }

    private void UpdateCurrentPage(Transform obj)
    {
        // Looks from the target upward for its PageContainer. A target outside any page leaves the
        // current page and its event untouched.
        PageContainer newPage = NGUITools.FindInParents<PageContainer>(obj);
        if (newPage == null)
        {
            return;
        }
        int oldIndex = CurrentPage;
        currentPageIndex = newPage.page;

        // The event fires only when the page number actually changes, so re-centering on the same
        // page stays silent.
        if(oldIndex != newPage.page)
        {
            if(OnPageChanged != null)
            {
                PageChangedEvent evt = new PageChangedEvent();
                evt.currentPage = CurrentPage;
                evt.lastPage = oldIndex;
                evt.self = this;
                OnPageChanged(evt);
            }
        }
    }

    /// <summary>
    /// Center scroll view on the specified target, immediately or over time depending on the strength.
    /// </summary>

    public void CenterOn(Transform target)
    {
        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
            CenterOn(target, panelCenter);
        }
    }
}
