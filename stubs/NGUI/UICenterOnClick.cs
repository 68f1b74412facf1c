// Stand-in for the NGUI plugin: UICenterOnClick, which centers the clicked item through the
// UICenterOnChild above it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
    void OnClick() { TriggerOnClick(); }

    /// <summary>Does what a click on this item does: centers it.</summary>
    public void TriggerOnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null && center.enabled) center.CenterOn(transform);
    }
}
