using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tabbed helper part of the welfare panel (WeekTakePanel): GoTo shows one tab's page.
/// </summary>
public class MiShuPanel : MonoBehaviour
{
    public List<UIToggle> nTabs = new List<UIToggle>();
    public List<GameObject> nPages = new List<GameObject>();

    public void GoTo(int index)
    {
        if (index < 0 || index >= nPages.Count)
        {
            index = 0;
        }
        for (int i = 0; i < nPages.Count; i++)
        {
            nPages[i].SetActive(i == index);
        }
        if (index < nTabs.Count && nTabs[index] != null)
        {
            nTabs[index].value = true;
        }
    }
}
