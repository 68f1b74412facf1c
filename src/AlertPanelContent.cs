using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Subclasses implement SetData. The type of obj is set by the caller, so implementations must cast
/// it themselves.
/// </summary>
public abstract class AlertPanelContent : MonoBehaviour, IAlertPanelContent
{
	public abstract void SetData(object obj);
}

/// <summary>
/// Defaults are common background on, one column, other panels left open and no callbacks. A new
/// instance needs only a title and contents.
/// </summary>
public class AlertPanelParams
{
	//内容预制体的路径，设置后contents参数无效
	public string prefabUrl = string.Empty;
	/// <summary>
	/// 标题
	/// </summary>
	public string title;
	/// <summary>
	/// 内容列表整体高度超过117，就显示滚动列表（目前最多12个元素一列）
	/// </summary>
	public List<object> contents = new List<object>();

	/// <summary>
	/// 子标题（大部分界面没有子标题，默认隐藏，只显示title）
	/// </summary>
	public string subTitle;
    /// <summary>
    /// 设置子标题的颜色
    /// </summary>
    public Nullable<Color> subTitleColor;

	/// <summary>
	/// 内容自定义参数只对自定义prefab生效（如：显示几条战报log，字体颜色）
	/// </summary>
	public object extraParams;

	/// <summary>
	/// 是否使用公共背景底图
	/// </summary>
	public bool ifUseCommonBg = true;

	/// <summary>
	/// 点击OK的回调
	/// </summary>
	public Action OnClickedOKCallback;
	
	/// <summary>
	/// 点击cancel的回调 
	/// </summary>
	public Action OnClickedCancelCallBack;

	/// <summary>
	/// 多列表时列表元素的 x轴和 y轴的间距
	/// </summary>
	public Vector2? multiContentsSpace;

	/// <summary>
	/// 列表排列的列数
	/// </summary>
	public int multiContentsColumnNum = 1;

	//是否关闭其它界面
	public bool isCloseOther = false;

    public CloseParam closeParams = null;
}
