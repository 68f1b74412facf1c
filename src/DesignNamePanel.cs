using UnityEngine;

/// <summary>
/// The title list: remembers which title entry (DesignBt) is selected and marks only that one.
/// </summary>
public class DesignNamePanel : MonoBehaviour
{
    private DesignBt mSelected;

    public void Select(DesignBt bt)
    {
        if (mSelected != null && mSelected != bt)
        {
            mSelected.nDesignSpr.color = Color.white;
        }
        mSelected = bt;
        mSelected.nDesignSpr.color = Color.yellow;
    }
}
