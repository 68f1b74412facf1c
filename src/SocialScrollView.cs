/*
 * Cell of a looping scroll list: ignores null data and forwards a FriendInfo to its
 * Socia_NewPlayerInfoBT, choosing the recommended-player setter when isRecommend is true.
 */
using NetProtocol;
using UnityEngine;

public class SocialScrollView : MonoBehaviour
{
	public void SetData(FriendInfo info, bool isRecommend)
	{
		this.InitItem(info, isRecommend);
	}

	private void InitItem(FriendInfo info, bool isRecommend)
	{
		if (info == null)
		{
			return;
		}
		if (!isRecommend)
		{
			this.mSociaItem.setInfo(info);
		}
		else
		{
			this.mSociaItem.setRecommendFriendInfo(info);
		}
	}

	public Socia_NewPlayerInfoBT mSociaItem;
}
