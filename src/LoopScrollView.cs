/*
 * Shows a long data list in an NGUI scroll view while keeping only a few item widgets alive,
 * rebinding and moving them as the view scrolls. Init stores the caller's list and callback and
 * flags a panel reset. The next Update restores the panel state captured in Awake, and each later
 * Update runs Validate, which grows the chain by at most one item at each end whose edge item is
 * visible and recycles edge items that have scrolled out, then may stop the spring panel.
 * mListItems stays in ascending data-index order, with mFirstItem and mLastItem at its ends, and
 * UpdateData and RemoveData rebind live items in place when the data changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  循环展示
/// </summary>
public class LoopScrollView : MonoBehaviour
{
    /// <summary>
    /// 排列方向
    /// </summary>
    public enum ArrangeDirection
    {
        /// <summary>
        /// The two vertical directions make Awake set the scroll view to vertical movement and the
        /// other two to horizontal; within an axis the direction only flips the sign of the spacing
        /// used when placing neighbours.
        /// </summary>
        Left_to_Right,
        Right_to_Left,
        Up_to_Down,
        Down_to_Up
    }
    /// <summary>
    /// 刷新回调函数
    /// </summary>
    /// <param name="item"></param>
    /// <param name="data"></param>
    public delegate void DelegateHandler(LoopScrollViewObject item, LoopScrollViewItemData data);
    /// <summary>
    /// 查找函数
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public delegate int DelegateCompare(LoopScrollViewItemData data);


    /// <summary>
    /// 控件对象
    /// </summary>
    public GameObject mItemPrefab;
    /// <summary>
    /// 排列方向
    /// </summary>
    public ArrangeDirection mArrangeDirection = ArrangeDirection.Up_to_Down;
    /// <summary>
    /// 开始位置
    /// </summary>
    public Vector3 mItemStartPos = Vector3.zero;
    /// <summary>
    /// 循环列表中的项
    /// </summary>
    public List<LoopScrollViewObject> mListItems;
    /// <summary>
    /// 数据
    /// </summary>
    public List<LoopScrollViewItemData> mListData;
    /// <summary>
    /// 回收重复利用的
    /// </summary>
    private Queue<LoopScrollViewObject> mDicPoolItemLoop = new Queue<LoopScrollViewObject>();

    /// <summary>
    /// ScrollView组件
    /// </summary>
    public UIScrollView mScrollView;
    /// <summary>
    /// 父节点
    /// </summary>
    public GameObject mItemParent;
    /// <summary>
    /// 每一项属性初始化回调函数
    /// </summary>
    public DelegateHandler OnItemInit;
    /// <summary>
    /// 距离
    /// </summary>
    public float mItemGapDistance;

    /// <summary>
    /// Kept at 2 or more by SetItemMinNum, so the edge checks in Validate can always read the
    /// second item from either end; it is also the data count below which CheckScrollView turns
    /// scrolling off, and the item count the spring check needs.
    /// </summary>
    private int mItemMinNum = 2;//最少个数
    /// <summary>
    /// Kept equal to the first and last entries of mListItems after every add, recycle or removal;
    /// both are null after Clean.
    /// </summary>
    private LoopScrollViewObject mFirstItem;
    private LoopScrollViewObject mLastItem;
    /// <summary>
    /// Data index bound to the seed item Validate builds when no items exist; it is read only in
    /// that case.
    /// </summary>
    private int mStartIndex;

    /// <summary>
    /// Snapshots of the panel taken in Awake and written back on the first Update after each Init,
    /// so a new list starts from the original scroll offset.
    /// </summary>
    private Vector3 mPanelPosition = Vector3.zero;
    private Vector2 mPanelOffset = Vector2.zero;
    private Vector4 mPanelClipRegion = Vector4.zero;

    /// <summary>
    /// Returns the UIPanel on the scroll view object, looking it up only if Awake has not already
    /// cached it.
    /// </summary>
    public UIPanel GetPanel()
    {
        if (mPanel == null)
        {
            mPanel = mScrollView.GetComponent<UIPanel>();
        }
        return mPanel;
    }

    /// <summary>
    /// No items are built here: the next Update only restores the panel, and Validate builds the
    /// first item at startIndex on the frame after. Call SetItemMinNum before Init when needed,
    /// because CheckScrollView reads it only here.
    /// </summary>
    public void Init(List<LoopScrollViewItemData> listData, DelegateHandler OnItemInitCallback, int startIndex = 0)
    {
        this.OnItemInit = OnItemInitCallback;   //初始化回调函数
        mItemPrefab.gameObject.SetActive(false);  //先隐藏控件
        // Clean runs before the new list is stored, so it empties the previously stored list
        // object in place.
        Clean();   //清空
        mListData = listData;  //传入数据
        // With fewer entries than mItemMinNum the scroll view is disabled; with the default of 2,
        // a one-entry list cannot be dragged.
        CheckScrollView();   //判断
        mIsReBuildPanel = true;
        mStartIndex = startIndex;
    }

    /// <summary>
    /// 设置ScrollView的Item最少显示个数
    /// </summary>
    public void SetItemMinNum(int num)
    {
        // Values below 2 are raised, e.g. SetItemMinNum(1) stores 2.
        mItemMinNum = Mathf.Max(2, num);

    }

    /// <summary>
    /// 获取ScrollView的Item显示个数
    /// </summary>
    /// <returns></returns>
    public int GetItemMinNum()
    {
        return mItemMinNum;
    }


    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clean()
    {
        // Live items are destroyed rather than pooled, and the pool is drained as well, so the
        // next Validate clones fresh items from the template.
        if (mListItems != null && mListItems.Count != 0)
        {
            for (int i = 0, len = mListItems.Count; i < len; i++)
            {
                GameObject.Destroy(mListItems[i].mWidget.gameObject);
            }

            mListItems.Clear();
        }

        LoopScrollViewObject scrollItem = null;
        while (mDicPoolItemLoop.Count > 0)
        {
            scrollItem = mDicPoolItemLoop.Dequeue();
            GameObject.Destroy(scrollItem.mWidget.gameObject);
        }

        // This clears the caller's list object itself, since mListData holds the reference passed
        // to Init.
        if (mListData != null && mListData.Count != 0)
        {
            mListData.Clear();
        }

        mFirstItem = null;
        mLastItem = null;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="UpdateHandle"></param>
    /// <param name="OnCompare"></param>
    public void UpdateData(DelegateCompare OnCompare, bool isTraverseAll = false, DelegateHandler UpdateHandle = null)
    {
        // Falls back to the callback given to Init; with neither there is nothing to call, so an
        // error is logged and nothing changes.
        if (UpdateHandle == null)
        {
            UpdateHandle = OnItemInit;
        }

        if (UpdateHandle == null)
        {
            DaltaVo.LogError("You can not UpdateData with UpdateHandle == null!!!", string.Empty);
            return;
        }

        if (mListData == null || mListData.Count == 0)
        {
            return;
        }

        // Only a live item bound to the matched data index is refreshed; matches with no live item
        // are skipped and receive their data through OnItemInit when Validate binds them later.
        System.Action<int> HandlerIndex = (iIndex) =>
        {
            for (int i = 0, iCount = mListItems.Count; i < iCount; i++)
            {
                LoopScrollViewObject scrollItem = mListItems[i];
                if (scrollItem.mItemIndex == iIndex)
                {
                    UpdateHandle(scrollItem, mListData[scrollItem.mItemIndex]);
                    break;
                }
            }
        };

        // OnCompare returning 0 marks a match. Without isTraverseAll the loop stops at the first
        // match even when that entry has no live item, so later matches are not refreshed.
        for (int i = 0, iCount = mListData.Count; i < iCount; i++)
        {
            if (OnCompare(mListData[i]) == 0)
            {
                HandlerIndex(i);
                if (!isTraverseAll)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 移除数据
    /// </summary>
    /// <param name="OnCompare"></param>
    /// <param name="isTraverseAll"></param>
    public void RemoveData(DelegateCompare OnCompare, bool isTraverseAll = false)
    {
        // Puts itemBack in itemFront's slot, shifted by half their size difference so both share
        // the same leading edge; e.g. in Up_to_Down with heights 80 and 60 the shift is (80 - 60)
        // * 0.5 = 10, and both tops land at the front centre + 40.
        System.Action<LoopScrollViewObject, LoopScrollViewObject> MoveToFrontItem = (itemFront, itemBack) =>
        {
            if (this.mScrollView.movement == UIScrollView.Movement.Vertical)
            {
                float itemHeightNorm = (itemFront.mWidget.height - itemBack.mWidget.height) * 0.5f;
                if (mArrangeDirection == ArrangeDirection.Down_to_Up)
                {
                    itemHeightNorm *= -1;
                }

                itemBack.mWidget.transform.localPosition = itemFront.mWidget.transform.localPosition + new Vector3(0, itemHeightNorm, 0);
            }
            else
            {
                // The same half difference is applied on x, lining up left edges for Left_to_Right
                // and right edges for Right_to_Left.
                float itemWidthNorm = (itemFront.mWidget.width - itemBack.mWidget.width) * 0.5f;
                if (mArrangeDirection == ArrangeDirection.Right_to_Left)
                {
                    itemWidthNorm *= -1;
                }

                itemBack.mWidget.transform.localPosition = itemFront.mWidget.transform.localPosition - new Vector3(itemWidthNorm, 0, 0);
            }
        };


        // Walks back to front, so each item takes its predecessor's position before that
        // predecessor moves. Items past the removed index are rebound one index lower; when the
        // removed entry lies before the first shown item, they keep their positions.
        System.Action<int> HandlerIndex = (iIndex) =>
        {
            int iAdd = 0;
            int iCnt = mListItems.Count;
            // Read before the loop, because the loop renumbers the very items this compares.
            bool isBeforeShown = iCnt > 0 && mListItems[0].mItemIndex > iIndex;
            for (int i = iCnt - 1; i >= 0; i--)
            {
                LoopScrollViewObject scrollItem = mListItems[i];
                //子节点都往下走     
                if (scrollItem.mItemIndex < iIndex)
                {
                    continue;
                }

                if (scrollItem.mItemIndex == iIndex)
                {
                    iAdd = iCnt - i;
                    // The removed entry's widget is destroyed, not returned to the pool.
                    GameObject.Destroy(scrollItem.mWidget.gameObject);
                    mListItems.RemoveAt(i);
                }
                else
                {
                    Vector3 pos = scrollItem.mWidget.transform.localPosition;
                    // The index drops by one but the data is read at the old index:
                    // mListData.RemoveAt runs only after this handler returns, so that slot still
                    // holds this item's own entry. InitItem also resets the position, which the
                    // branch below overwrites.
                    InitItem(scrollItem, scrollItem.mItemIndex - 1, mListData[scrollItem.mItemIndex]);
                    if (isBeforeShown)
                    {
                        scrollItem.mWidget.transform.localPosition = pos;
                    }
                    else
                    {
                        // i - 1 never goes below 0 here: when the removed entry is not before the
                        // shown items, item 0 has an index at or below it and is either skipped or
                        // is the removed item.
                        MoveToFrontItem(mListItems[i - 1], scrollItem);
                    }
                }
            }
        };

        // Scans from the end so RemoveAt never shifts an entry still to be tested; each match is
        // applied to the live items before it leaves the list.
        int iFind = 0;
        int iCount = mListData.Count;
        for (int i = iCount - 1; i >= 0; i--)
        {
            if (OnCompare(mListData[i]) == 0)
            {
                HandlerIndex(i);
                mListData.RemoveAt(i);
                iFind++;
                if (!isTraverseAll)
                {
                    break;
                }
            }
        }


        // Re-read because the removed entry may have been the first or last live item.
        if (mListItems.Count > 0)
        {
            mFirstItem = mListItems[0];
            mLastItem = mListItems[mListItems.Count - 1];
        }
        else
        {
            mFirstItem = null;
            mLastItem = null;
        }
        // Each removal can open a gap and Validate adds at most one item per end per call, so it
        // runs once per removed entry; removing three entries runs it three times.
        for (int i = 0; i < iFind; i++)
        {
            Validate();
        }
        if (iFind > 0)
            mScrollView.ResetPosition();
    }

    /// <summary>
    /// 是否启用SpringPanel组件
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetIsDisableSpringPanel(bool isEnable)
    {
        // Passing true turns on the check in CheckSpingPanelEnable; false leaves the spring panel
        // alone.
        mIsDisableSpringPanel = isEnable;
    }

    /// <summary>
    /// 数据个数
    /// </summary>
    /// <returns></returns>
    public int GetItemMaxCount()
    {
        if (mListData == null)
        {
            return 0;
        }

        return mListData.Count;
    }
    private UIPanel mPanel;
    private SpringPanel mSpringPanel;
    private bool mIsReBuildPanel;
    private bool mIsDisableSpringPanel;
    /// <summary>
    /// Disables this component when a required reference or the UIPanel is missing, which also
    /// stops Update and so all item building. It ensures a SpringPanel exists but starts it
    /// disabled, fixes the scroll axis from mArrangeDirection, and snapshots the panel state Update
    /// restores after each Init.
    /// </summary>
    void Awake()
    {
        //检测必要属性
        if (mItemPrefab == null || mScrollView == null || mItemParent == null)
        {
            DaltaVo.LogError("有属性没有在inspector中赋值", string.Empty);
            this.enabled = false;
            return;
        }
        mSpringPanel = mScrollView.gameObject.GetComponent<SpringPanel>();
        if (mSpringPanel == null)
        {
            mSpringPanel = mScrollView.gameObject.AddComponent<SpringPanel>();
        }
        mSpringPanel.enabled = false;
        mItemPrefab.gameObject.SetActive(false);
        mPanel = mScrollView.GetComponent<UIPanel>();
        if (mPanel == null)
        {
            Debug.LogError("在ScrollView上面没有发现UIPanel");
            this.enabled = false;
            return;
        }
        if (mArrangeDirection == ArrangeDirection.Up_to_Down || mArrangeDirection == ArrangeDirection.Down_to_Up)
        {
            mScrollView.movement = UIScrollView.Movement.Vertical;
        }
        else
        {
            mScrollView.movement = UIScrollView.Movement.Horizontal;
        }
        mPanelPosition = new Vector3(mPanel.transform.localPosition.x, mPanel.transform.localPosition.y,
            mPanel.transform.localPosition.z);
        mPanelOffset = mPanel.clipOffset;
        mPanelClipRegion = mPanel.baseClipRegion;
    }

    /// <summary>
    /// Destroys only the hidden pooled items; live items in mListItems are not touched here.
    /// </summary>
    void OnDestroy()
    {
        LoopScrollViewObject scrollItem = null;
        while (mDicPoolItemLoop.Count > 0)
        {
            scrollItem = mDicPoolItemLoop.Dequeue();
            GameObject.Destroy(scrollItem.mWidget.gameObject);
        }
    }

    /// <summary>
    /// Before Init, Validate returns at once for lack of data. The frame after Init only resets the
    /// drag amount, panel position and clipping; Validate runs from the following frame.
    /// </summary>
    void Update()
    {
        //第一帧处理，先还原面板位置
        if (mIsReBuildPanel)
        {
            mScrollView.SetDragAmount(0, 0, false);
            mScrollView.UpdatePosition();
            mPanel.transform.localPosition = mPanelPosition;
            mPanel.clipOffset = mPanelOffset;
            mPanel.baseClipRegion = mPanelClipRegion;
            mIsReBuildPanel = false;
        }
        else
        {
            Validate(); //添加销毁子Item
            CheckSpingPanelEnable();//检测判断是否禁用回弹效果
        }
    }

    /// <summary>
    /// 添加销毁子Item
    /// </summary>
    void Validate()
    {
        // Called every frame and once per removed entry; it changes at most one item at each end
        // per call, so a fast scroll over many entries fills in over several frames.
        if (mListData == null || mListData.Count == 0)
        {
            return;
        }

        LoopScrollViewObject scrollItem;
        //如果子节点为空,首先初始化第一个子节点
        if (mListItems == null || mListItems.Count == 0)
        {
            // The seed item is placed at mItemStartPos and bound to mStartIndex, and every other
            // item is chained from it; if it is not visible in the panel, the early return below
            // stops all further building.
            mListItems = new List<LoopScrollViewObject>();
            scrollItem = GetItemFromPool();

            InitItem(scrollItem, mStartIndex, mListData[mStartIndex]);
            mFirstItem = mLastItem = scrollItem;
            mListItems.Add(scrollItem);
        }

        //检测是否有可视化的ITEM
        bool HasVisible = false;
        // With no live item inside the clip area nothing is added or recycled, so a chain scrolled
        // fully out of view stays as it is.
        for (int i = 0, iCount = mListItems.Count; i < iCount; i++)
        {
            if (mListItems[i].IsVisible())
            {
                HasVisible = true;
            }
        }

        //子节点都不可见
        if (!HasVisible)
        {
            return;
        }

        int index = 0;
        //往前添加
        if (mFirstItem.IsVisible())
        {
            // Index 0 has nothing before it, so the front stops growing at the start of the data.
            if (mFirstItem.mItemIndex > 0)
            {
                scrollItem = GetItemFromPool();
                index = mFirstItem.mItemIndex - 1;
                this.AddToFront(mFirstItem, scrollItem, index, mListData[index]);
                mFirstItem = scrollItem;
                mListItems.Insert(0, scrollItem);
            }
        }
        //回收前面不可见的子节点
        else if (mListItems.Count >= mItemMinNum && !mListItems[0].IsVisible() && !mListItems[1].IsVisible())
        {
            // The first item is recycled only when the second is hidden too, so trimming leaves
            // one hidden item past the visible edge.
            mListItems.Remove(mFirstItem);
            PutItemToLoop(mFirstItem);
            mFirstItem = mListItems[0];
        }
        if (mLastItem.IsVisible())
        {
            // Grows the back only while the last item is not bound to the final data entry.
            if (mLastItem.mItemIndex < mListData.Count - 1)
            {
                scrollItem = GetItemFromPool();
                index = mLastItem.mItemIndex + 1;
                this.AddToBack(mLastItem, scrollItem, index, mListData[index]);

                mLastItem = scrollItem;
                mListItems.Add(scrollItem);
            }
        }
        else if (mListItems.Count >= mItemMinNum && !mListItems[mListItems.Count - 1].IsVisible() && !mListItems[mListItems.Count - 2].IsVisible())
        {
            // Mirrors the front: the last item goes to the pool only when the one before it is
            // hidden too.
            mListItems.Remove(mLastItem);
            PutItemToLoop(mLastItem);
            mLastItem = mListItems[mListItems.Count - 1];
        }
    }

    /// <summary>
    /// 检测ScrollView是否可用
    /// </summary>
    private void CheckScrollView()
    {

        if (mListData.Count < mItemMinNum)
        {
            //不可用
            mScrollView.enabled = false;
        }
        else
        {
            mScrollView.enabled = true;
        }
    }

    /// <summary>
    /// 检测判断是否禁用回弹效果
    /// </summary>
    private void CheckSpingPanelEnable()
    {
        // Runs only with the flag from SetIsDisableSpringPanel set, while the view is enabled, not
        // being dragged and a spring is running; it only ever switches the spring off.
        if (!mIsDisableSpringPanel || !mScrollView.enabled)
        {
            return;
        }

        if (mScrollView.isDragging)
        {
            return;
        }

        if (!mSpringPanel.enabled)
        {
            return;
        }

        //禁用条件1
        if (mListItems.Count < mItemMinNum)
        {
            return;
        }

        //禁用条件2
        float currentDistance = 10;
        // The remaining spring offset is compared with a third of one clip-region component, z for
        // vertical and w for horizontal; e.g. a z of 600 gives 200, so the spring is kept while
        // the squared offset exceeds 40000.
        Vector3 offset = mSpringPanel.target - mScrollView.transform.localPosition;

        if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            currentDistance = mPanelClipRegion.z / 3f;
        }
        else
        {
            currentDistance = mPanelClipRegion.w / 3f;
        }

        if (offset.sqrMagnitude > currentDistance * currentDistance)
        {
            return;
        }

        //禁用条件3
        if ((mFirstItem != null && mFirstItem.mItemIndex == 0
            && mFirstItem.IsVisible())
            || (mLastItem != null && mLastItem.mItemIndex == this.GetItemMaxCount() - 1
            && mLastItem.IsVisible())
       )
        {
            return;
        }

        // Reached only for a short spring mid-list: the spring is kept at either end of the data,
        // where the first item is index 0 and visible or the last item is the final index and
        // visible.
        mSpringPanel.enabled = false;
    }

    /// <summary>
    /// 创建Item
    /// </summary>
    /// <returns></returns>
    LoopScrollViewObject CreateItem()
    {
        // The template stays hidden between clones; it is switched on only while
        // NGUITools.AddChild copies it, so the child starts active, then hidden again. The clone's
        // root must carry a UIWidget, and the item shares this view's panel for visibility tests.
        mItemPrefab.gameObject.SetActive(true);
        GameObject obItem = NGUITools.AddChild(mItemParent, mItemPrefab);
        mItemPrefab.gameObject.SetActive(false);

        var uiWidget = obItem.GetComponent<UIWidget>();
        var loopItem = new LoopScrollViewObject();
        loopItem.mWidget = uiWidget;
        loopItem.mPanel = mPanel;

        obItem.SetActive(true);
        return loopItem;
    }

    /// <summary>
    /// 初始化item(分别赋值)
    /// </summary>
    /// <param name="item"></param>
    /// <param name="dataIndex"></param>
    /// <param name="data"></param>
    void InitItem(LoopScrollViewObject item, int dataIndex, LoopScrollViewItemData data)
    {
        // OnItemInit runs before AddToFront or AddToBack measure the widget, so a callback that
        // resizes it changes the spacing. The position is reset to mItemStartPos; callers that
        // chain items overwrite it afterwards.
        item.mItemIndex = dataIndex;
        if (OnItemInit != null)
        {
            OnItemInit(item, data);
        }
        item.mWidget.transform.localPosition = mItemStartPos;
    }

    /// <summary>
    /// 添加到前面
    /// </summary>
    /// <param name="priorItem"></param>
    /// <param name="newItem"></param>
    /// <param name="newIndex"></param>
    /// <param name="newData"></param>
    private void AddToFront(LoopScrollViewObject priorItem, LoopScrollViewObject newItem, int newIndex, LoopScrollViewItemData newData)
    {
        // Positions are treated as widget centres: spacing is half the prior item's size plus the
        // gap plus half the new one. Heights 100 and 60 with a gap of 10 give 50 + 10 + 30 = 90,
        // so in Up_to_Down the new item sits 90 above, in Down_to_Up 90 below.
        InitItem(newItem, newIndex, newData);
        if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            float itemHeightNorm = priorItem.mWidget.height * 0.5f + mItemGapDistance + newItem.mWidget.height * 0.5f;
            if (mArrangeDirection == ArrangeDirection.Down_to_Up)
            {
                itemHeightNorm *= -1;
            }

            newItem.mWidget.transform.localPosition = priorItem.mWidget.cachedTransform.localPosition + new Vector3(0, itemHeightNorm, 0);
        }
        else
        {
            // Horizontally the new item goes to the left of the prior one for Left_to_Right and to
            // the right for Right_to_Left.
            float itemWidthNorm = priorItem.mWidget.width * 0.5f + mItemGapDistance + newItem.mWidget.width * 0.5f;
            if (mArrangeDirection == ArrangeDirection.Right_to_Left)
            {
                itemWidthNorm *= -1;
            }

            newItem.mWidget.transform.localPosition = priorItem.mWidget.cachedTransform.localPosition - new Vector3(itemWidthNorm, 0, 0);
        }
    }

    /// <summary>
    /// 添加到后面
    /// </summary>
    /// <param name="backItem"></param>
    /// <param name="newItem"></param>
    /// <param name="newIndex"></param>
    /// <param name="newData"></param>
    private void AddToBack(LoopScrollViewObject backItem, LoopScrollViewObject newItem, int newIndex, LoopScrollViewItemData newData)
    {
        // Same spacing as AddToFront with the opposite sign; with the numbers there, the next item
        // in Up_to_Down sits 90 below.
        InitItem(newItem, newIndex, newData);
        if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            float itemHeightNorm = backItem.mWidget.height * 0.5f + mItemGapDistance + newItem.mWidget.height * 0.5f;
            if (mArrangeDirection == ArrangeDirection.Down_to_Up)
            {
                itemHeightNorm *= -1;
            }

            newItem.mWidget.transform.localPosition = backItem.mWidget.cachedTransform.localPosition - new Vector3(0, itemHeightNorm, 0);

        }
        else
        {
            float itemWidthNorm = backItem.mWidget.width * 0.5f + mItemGapDistance + newItem.mWidget.width * 0.5f;
            if (mArrangeDirection == ArrangeDirection.Right_to_Left)
            {
                itemWidthNorm *= -1;
            }

            newItem.mWidget.transform.localPosition = backItem.mWidget.cachedTransform.localPosition + new Vector3(itemWidthNorm, 0, 0);
        }
    }

    /// <summary>
    /// 优先从对象池里面拿
    /// </summary>
    /// <returns></returns>
    private LoopScrollViewObject GetItemFromPool()
    {
        LoopScrollViewObject item;
        // Pooled items were hidden by PutItemToLoop, so each item handed out is activated here,
        // whether reused or newly created.
        if (mDicPoolItemLoop.Count <= 0)
        {
            item = CreateItem();
        }
        else
        {
            item = mDicPoolItemLoop.Dequeue();
        }

        item.mWidget.gameObject.SetActive(true);
        return item;
    }

    /// <summary>
    /// 回收利用 或 销毁
    /// </summary>
    /// <param name="item"></param>
    private void PutItemToLoop(LoopScrollViewObject item)
    {
        // The pool holds at most 3 items; any item recycled beyond that is destroyed. Pooled items
        // are unbound to index -1 and hidden.
        if (mDicPoolItemLoop.Count >= 3)
        {
            GameObject.Destroy(item.mWidget.gameObject);
            return;
        }
        item.mItemIndex = -1;
        item.mWidget.gameObject.SetActive(false);
        mDicPoolItemLoop.Enqueue(item);
    }

    /// <summary>
    /// 选择Item
    /// </summary>
    /// <param name="go"></param>
    public int ChooseItemIndex(GameObject go)
    {
        // Matches against the root object of each live item's widget and returns that item's data
        // index, or -1 when go is not such a root, e.g. a child object of an item or a pooled
        // item.
        int index = mListItems.FindIndex(it => it.mWidget.gameObject == go);
        if (index >= 0)
        {
            index = mListItems[index].mItemIndex;
        }
        return index;
    }
}
