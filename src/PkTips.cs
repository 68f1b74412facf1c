using UnityEngine;

/// <summary>
/// One extra property line of an item tip (NewNormalTips clones one per PK property of the item).
/// </summary>
public class PkTips : MonoBehaviour
{
    public UILabel nLab;
}
