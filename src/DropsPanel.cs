/*
 * Lists team drops as a pool of DropsItem rows under a grid, reusing existing rows and cloning the
 * item template when more are needed. SetData fills rows in the dictionary's key order, and Remove
 * hides rows by drop id. CheckItems closes the panel once no row is active; DropsItem.TimeOut
 * relies on it too.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 掉落物品的信息UI
/// </summary>
public class DropsPanel : Panel {
    public DropsItem item;

    public UIGrid _grid;
    public List<DropsItem> _dropList = new List<DropsItem>();
    public DropsPanel()
        : base()
    {

    }


    public void SetData(Dictionary<int, NetProtocol.TeamDropInfo> _teamDropDic)
    {
        // Row i shows the drop for the i-th key.
        List<int> idLst = _teamDropDic.Keys.ToList();

        //已实例化项不足
        if (_dropList.Count < idLst.Count)
        {
            //前几个赋值
            for (int i = 0; i < _dropList.Count; i++)
            {
                _dropList[i].gameObject.SetActive(true);
                _dropList[i].SetInfo(_teamDropDic[idLst[i]]);
            }

            //新增赋值
            for (int i = _dropList.Count; i < idLst.Count; i++)
            {
                // New rows are template clones parented to the grid with zero position and unit
                // scale, so the grid lays them out.
                GameObject obj = Instantiate(item.gameObject);
                obj.transform.parent = _grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.SetActive(true);

                DropsItem newGrid = obj.GetComponent<DropsItem>();
                _dropList.Add(newGrid);

                newGrid.SetInfo(_teamDropDic[idLst[i]]);
            }
        }
        //已实例化项充足
        else
        {
            for (int i = 0; i < idLst.Count; i++)
            {
                _dropList[i].gameObject.SetActive(true);
                _dropList[i].SetInfo(_teamDropDic[idLst[i]]);
            }
        }

        // Repositioning after rows change lets the grid pack the active rows.
        _grid.Reposition();

    }

    /// <summary>
    /// 移除掉落物品的信息
    /// </summary>
    public void Remove(NetProtocol.TeamDropInfo[] list)
    {
        if (list != null && list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                // Drops with no matching row are ignored.
                DropsItem item = _dropList.Find(it => it.dropId == list[i].id);
                if (null != item)
                {
                    item.gameObject.SetActive(false);
                }
            }

            _grid.Reposition();

            //如果没有信息了则删掉这个panel
            CheckItems();
        }
    }

    /// <summary>
    /// 信息为空则关闭面板
    /// </summary>
    public void CheckItems()
    {
        bool isActive =false;
        for (int i = 0; i < _dropList.Count; i++)
        {
            // activeInHierarchy also reads false when the panel itself is inactive, and in that
            // case the panel closes.
            if (_dropList[i].gameObject.activeInHierarchy)
            {
                isActive = true;
                break;
            }
        }

        if (!isActive)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Map/DropsPanel");
        }
    }
}
