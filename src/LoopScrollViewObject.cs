using System;
using UnityEngine;

/// <summary>
/// 数据
/// </summary>
public class LoopScrollViewItemData
{


}

/// <summary>
/// 每个Item
/// </summary>
[Serializable]
public class LoopScrollViewObject
{
    /// <summary>
    /// UI组件
    /// </summary>
    public UIWidget mWidget;
    /// <summary>
    /// UIPanel 组件
    /// </summary>
    public UIPanel mPanel;
    /// <summary>
    /// 每个Item编号
    /// </summary>
    public int mItemIndex = -1;
    /// <summary>
    /// 是否可视化判断
    /// </summary>
    /// <returns></returns>
    public bool IsVisible()
    {
        if (mWidget == null)
        {
            return false;
        }

        if (mPanel == null)
        {
            return false;
        }

        return mPanel.IsVisible(mWidget);
    }
}
