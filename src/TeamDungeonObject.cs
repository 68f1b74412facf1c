using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 副本对象
/// </summary>
public class TeamDungeonObject : MonoBehaviour
{
    /// <summary>
    /// 激活物体
    /// </summary>
    [SerializeField]
    public List<GameObject> activates;

    /// <summary>
    /// 失活物体
    /// </summary>
    [SerializeField]
    public List<GameObject> inactivates;

    /// <summary>
    /// 激活失活
    /// </summary>
    /// <param name="act">激活为true 失活为false</param>
    public void Activate(bool act = true)
    {
        // Both lists are switched in opposite directions, so one call shows one set and hides the
        // other; neither list may be null.
        activates.ForEach(e =>
        {
            e.SetActive(act);
        });
        inactivates.ForEach(e =>
        {
            e.SetActive(!act);
        });
    }
}
