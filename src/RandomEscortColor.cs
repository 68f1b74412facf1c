using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD popup with the cargo quality an escort refresh drew (RANDOW_ESCORT): one marker per
/// quality, the drawn one lit with its colour name; it hides itself after a few seconds.
/// </summary>
public class RandomEscortColor : MonoBehaviour
{
    public List<GameObject> nColors = new List<GameObject>();
    public UILabel nResult;
    public float showSeconds = 2f;

    private int mIndex;

    public void SetResult(int index)
    {
        mIndex = index;
        for (int i = 0; i < nColors.Count; i++)
        {
            nColors[i].SetActive(i == index);
        }
        if (nResult != null)
        {
            nResult.text = ManagerTemplate<ItemManager>.instance.GetColorDesc(index);
        }
    }

    void OnEnable()
    {
        CancelInvoke("Hide");
        Invoke("Hide", showSeconds);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
