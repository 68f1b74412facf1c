using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A two-level menu: the menu units directly under it are the top entries (basemenulist), and
/// the menu units under top entry i are its sub-entries (secondmenudic[i]), collected on Awake.
/// </summary>
public class MenuContainer : MonoBehaviour
{
    public List<MenuUnit> basemenulist = new List<MenuUnit>();

    public Dictionary<int, List<MenuUnit>> secondmenudic = new Dictionary<int, List<MenuUnit>>();

    private void Awake()
    {
        basemenulist.Clear();
        secondmenudic.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            MenuUnit top = child.GetComponent<MenuUnit>();
            if (top == null)
            {
                continue;
            }
            List<MenuUnit> subs = new List<MenuUnit>();
            for (int j = 0; j < child.childCount; j++)
            {
                MenuUnit sub = child.GetChild(j).GetComponent<MenuUnit>();
                if (sub != null)
                {
                    subs.Add(sub);
                }
            }
            secondmenudic[basemenulist.Count] = subs;
            basemenulist.Add(top);
        }
    }
}
