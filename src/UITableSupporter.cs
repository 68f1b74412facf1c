/*
 * Repositions each UITable in tablelist, in list order, whenever UpdateAllTable is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITableSupporter : MonoBehaviour {

	public List<UITable> tablelist = new List<UITable>();

	
	/// <summary>
	/// Function 名称：UpdateAllTable
	/// 作用：更新所有菜单
	/// </summary> 
	public void UpdateAllTable()
	{
		foreach (UITable tConTable in tablelist)
		{
			tConTable.Reposition();
		}
	}
}
