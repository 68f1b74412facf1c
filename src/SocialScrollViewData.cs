/*
 * Per-row data for a looping scroll list: a FriendInfo and a recommended flag, matching
 * SocialScrollView.SetData's two arguments.
 */
using NetProtocol;

public class SocialScrollViewData : LoopScrollViewItemData
{
	public void SetData(FriendInfo info)
	{
		this.mFriendInfo = info;
	}

	public FriendInfo GetData()
	{
		return this.mFriendInfo;
	}

	public void SetIsRecommend(bool _value)
	{
		this.mIsRecommend = _value;
	}

	public bool GetIsRecommend()
	{
		return this.mIsRecommend;
	}

	public bool mIsRecommend;

	public FriendInfo mFriendInfo;
}
