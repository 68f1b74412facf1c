/*
 * Orders friends descending by status × 10000 + level; when level and status are equal, power
 * decides, highest first.
 */
using System.Collections.Generic;
using NetProtocol;

public class FriendCompare : IComparer<FriendInfo>
{
	public int Compare(FriendInfo x, FriendInfo y)
	{
		if (y.lv == x.lv && y.status == x.status)
		{
			return y.power - x.power;
		}
		return y.lv + y.status * 10000 - (x.lv + x.status * 10000);
	}
}
