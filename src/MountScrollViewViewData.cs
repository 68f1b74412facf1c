using Config;

/// <summary>
/// Row data of the mount costume list: the costume config and whether the row is selected.
/// </summary>
public class MountScrollViewViewData : LoopScrollViewItemData
{
    private MountFashionCfg mData;
    private bool mIsActive;

    public void SetData(MountFashionCfg value)
    {
        mData = value;
    }

    public MountFashionCfg GetData()
    {
        return mData;
    }

    public void SetActive(bool value)
    {
        mIsActive = value;
    }

    public bool GetActive()
    {
        return mIsActive;
    }
}
