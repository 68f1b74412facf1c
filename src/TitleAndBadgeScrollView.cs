/*
 * Scroll-list cell that passes a title config and its active flag to its item, skipping null
 * configs.
 */
using Config;
using UnityEngine;

public class TitleAndBadgeScrollView : MonoBehaviour
{
    public TitleOrBadgeItem mTitleAndBadgeItem;

    public void SetInfo(Titlecfg info, bool isActive)
    {
        InitItem(info, isActive);
    }

    public void InitItem(Titlecfg info, bool isActive)
    {
        if (info == null)
            return;

        mTitleAndBadgeItem.SetData(info,isActive);
    }
}
