/*
 * Data record for a title or badge scroll-list cell: the title config and its active flag.
 */
using Config;

public class TitleAndBadgeScrollViewData : LoopScrollViewItemData
{
    public bool mIsActive = false;
    public Titlecfg mInfo;

    public void SetIsActive(bool value) {
        mIsActive = value;
    }

    public bool GetIsActive() {
        return mIsActive;
    }

    public void SetInfo(Titlecfg value) {
        mInfo = value;
    }

    public Titlecfg GetInfo() {
        return mInfo;
    }

    /// <summary>
    /// This is not an ordering. It returns 0 and adopts the given config when the ids match, and -1
    /// otherwise, including when either side is null.
    /// </summary>
    public int Compare(Titlecfg info)
    {
        if (mInfo == null || info == null)
        {
            return -1;
        }
        if (mInfo.id == info.id)
        {
            mInfo = info;
            return 0;
        }
        return -1;
    }

}
