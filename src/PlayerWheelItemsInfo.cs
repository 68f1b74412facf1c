/*
 * Fills one winner row: nickname, amount, and a multiple equal to the amount divided by 1000.
 */
using UnityEngine;
using NetProtocol;

/// <summary>
/// 单个的Item
/// </summary>
public class PlayerWheelItemsInfo : MonoBehaviour {
	public UILabel RoleName;
	public UILabel Miltiple;
	public UILabel Number;
	
	//倍数
	private float beishu;

	public void SetInfo(WheelGoldRechargeBest info)
	{
		RoleName.text = "" + info.nickname;
		Number.text = "" + ColorConst.colorString08 + info.num;		
		//1000 转换
		beishu = info.num/1000f;
		Miltiple.text = "" + ColorConst.colorString08 + beishu;
	}
}
