/*
 * Wraps a UIGrid under its own GameObject so one row of reward slots can be centred or
 * left-aligned. Create attaches a row under a parent, InitGrid builds the grid, and
 * CreateCommonItemSlot adds slots to it. Start lays them out once.
 */
using UnityEngine;

/// <summary>
/// 包裹一层UIGrid, 居中对齐
/// </summary>
public class EndComputSortReward : MonoBehaviour
{
    private UIGrid mGrid = null;

    /// <summary>
    /// 创建一个EndComputSortReward对象
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static EndComputSortReward Create(GameObject parent)
    {
        if (parent == null)
        {
            return null;
        }

        GameObject go = new GameObject();
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = "EndComputSortReward";

        // Awake runs inside AddComponent, so the 520×100 widget exists before the row is returned.
        return go.AddComponent<EndComputSortReward>();
    }

    /// <summary>
    /// 初始化grid
    /// </summary>
    public void InitGrid(UIWidget.Pivot pivot = UIWidget.Pivot.Center)
    {
        GameObject go = new GameObject();
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        mGrid = go.AddComponent<UIGrid>();
        mGrid.pivot = pivot;
        mGrid.cellWidth = 140f;
        if (pivot == UIWidget.Pivot.Center)
        {
            mGrid.transform.localPosition = Vector3.zero;
        }
        else
        {
            // A left-pivoted grid starts at x -210 so rows align at the same left edge; a centred
            // grid stays at the origin.
            mGrid.transform.localPosition = new Vector3 (-210f, 0, 0);
        }
    }

    /// <summary>
    /// 创建一个item
    /// </summary>
    /// <returns></returns>
    public CommonItemSlot CreateCommonItemSlot()
    {
        // Grid creation is lazy: without an earlier InitGrid call, a centred grid is created.
        if (mGrid == null)
        {
            InitGrid();
        }

        CommonItemSlot item = ManagerTemplate<UIManager>.instance.createItemSlot(mGrid.gameObject, UIManager.ObjectType.OT_ITEM);
        item.transform.parent = mGrid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;

        return item;
    }

    /// <summary>
    /// 重新排序
    /// </summary>
    public void Reposition()
    {
        if (mGrid == null)
        {
            return;
        }
        mGrid.Reposition();
    }
    void Awake()
    {
        UIWidget widget = gameObject.AddComponent<UIWidget>();
        widget.width = 520;
        widget.height = 100;
    }
	// Use this for initialization
	void Start ()
    {
        // Start runs after the slots added in the creating frame, so a single Reposition lays them
        // all out.
        Reposition();
	}
}
