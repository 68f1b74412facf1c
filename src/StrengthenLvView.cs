using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The strengthen level bar: one pip per level up to the shown maximum, lit up to the current
/// level; the third value is the highest level the bar can hold.
/// </summary>
public class StrengthenLvView : MonoBehaviour
{
    public List<GameObject> lvBgList;
    public List<GameObject> lvLightList;

    public void ShowStrenthenLv(int showMaxLv, int curLv, int maxStrengthLv)
    {
        int count = Mathf.Min(showMaxLv, maxStrengthLv);
        if (lvBgList != null)
        {
            for (int i = 0; i < lvBgList.Count; i++)
            {
                if (lvBgList[i] != null) lvBgList[i].SetActive(i < count);
            }
        }
        if (lvLightList != null)
        {
            for (int i = 0; i < lvLightList.Count; i++)
            {
                if (lvLightList[i] != null) lvLightList[i].SetActive(i < count && i < curLv);
            }
        }
    }
}
