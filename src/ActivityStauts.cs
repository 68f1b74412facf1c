/*
 * Shows one of two markers, active or disabled, or hides both with SetDefault; each call sets both
 * objects so they never show together.
 */
using UnityEngine;

public class ActivityStauts : MonoBehaviour
{
    public GameObject MarkActive;
    public GameObject MarkDisable;

    public void SetDisable()
    {
        MarkDisable.SetActive(true);
        MarkActive.SetActive(false);
    }

    public void SetAcitve()
    {
        MarkDisable.SetActive(false);
        MarkActive.SetActive(true);
    }

    public void SetDefault()
    {
        MarkDisable.SetActive(false);
        MarkActive.SetActive(false);
    }
}
