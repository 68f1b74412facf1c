/*
 * Row data for the looping scroll view. It holds one row's cards by reference and can swap one
 * card's config in place by cardId.
 */
using UnityEngine;
using Config;

public class CollectionScrollViewData : LoopScrollViewItemData
{
	public CfgPlayerCard[] mCfgPlayerCardArray;

	//使用Set方法自增，不要直接对List的实例进行加删
	public void SetData(CfgPlayerCard[] arrayList)
	{
		mCfgPlayerCardArray = arrayList;

		// Arrays longer than four are still stored; only an error is logged.
		if (arrayList.Length > 4)
		{
			JZLog.LogError("You can not add length == " + arrayList.Length + " size data!!");
		}
	}

	public CfgPlayerCard[] GetData()
	{
		return mCfgPlayerCardArray;
	}

	public bool UpdateData(CfgPlayerCard cfg)
	{
		if (mCfgPlayerCardArray == null) return false;

		int itemNum = mCfgPlayerCardArray.Length;

		for (int i = 0; i < itemNum; i++)
		{
			// Replaces the first non-null entry with the same cardId. Returns false when no array
			// was set or no entry matches.
			if (mCfgPlayerCardArray[i] != null && mCfgPlayerCardArray[i].cardId == cfg.cardId)
			{
				mCfgPlayerCardArray[i] = cfg;
				return true;
			}
		}

		return false;
	}
}
