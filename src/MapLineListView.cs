/*
 * Keeps one LineUnit row per line in an outdoor line info. It clones the template under the grid
 * only when more rows are needed. Rows are updated in order with each line and the shared chapter,
 * and rows past the line count are hidden for later reuse.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapLineListView : MonoBehaviour
{
    public GameObject LineUnitTemplate;//item的模板
    public UIGrid grid;

    private List<LineUnit> lineUnitlist = new List<LineUnit>();
    /// <summary>
    /// 通过UI实例填充线路信息
    /// </summary>
    /// <param name="info"></param>
    public void FillLinesList(NetProtocol.OutdoorLineInfo info)
    {
        //要显示的item很多时，会实例化出额外的新item
        if (lineUnitlist.Count < info.lines.Length)
        {
            // With 3 rows and 5 lines, two rows are added; a later call with 2 lines hides rows 2
            // to 4.
            int addCount = info.lines.Length - lineUnitlist.Count;
            for (int i = 0; i < addCount; i++)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, LineUnitTemplate);
                LineUnit unit = obj.GetComponent<LineUnit>();
                lineUnitlist.Add(unit); 
            }
            grid.Reposition();
        }
        //如果要显示的item很少时，则多余的已经实例化的事件隐藏掉
        for (int i = 0; i < lineUnitlist.Count; i++)
        {
            if (i < info.lines.Length)
            {
                lineUnitlist[i].UpdateLineInfo(info.lines[i],info.chapter);
                lineUnitlist[i].gameObject.SetActive(true);
            }
            else
            {
                lineUnitlist[i].gameObject.SetActive(false);
            }
        }
    }
}
