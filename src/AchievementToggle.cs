/*
 * Switches between two object sets: activates are shown and inactivates hidden when act is true,
 * and the reverse when false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementToggle:MonoBehaviour
{

    public List<GameObject> activates;
    public List<GameObject> inactivates;

    public void Activate(bool act = true)
    {
        activates.ForEach(e => e.SetActive(act));
        inactivates.ForEach(e => e.SetActive(!act));
    }
}
