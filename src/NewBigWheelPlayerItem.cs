/*
 * Renders one row of the wheel result list: the won item and its count, the player name, VIP and
 * card badges, a marker that differs for the local player, and how long ago the result happened.
 */
using UnityEngine;
using PrireLin.Managers; 
using NetProtocol;
using Config;

public class NewBigWheelPlayerItem : MonoBehaviour 
{
	
	public UIGrid nVipGrid;
	public UISprite[] nVipList;
	
	public UISprite nCard;

	public GameObject goodsTemplate;
	
	//抽取信息面版
	public UILabel timeTxt;						//时间

	public GameObject nMyItem;
	public GameObject nOtherItem;
	
	public UILabel nOtherNametxt;
	CommonItemSlot _slot;
	
	void Start()
	{

	}
	public void SetInfo(PlayerWheelInfo info)
	{
		Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(info.goods_id);
		string _colorCode = ManagerTemplate<ItemManager>.instance.GetColorCode(goodsCfg);
		// The slot is created once at 0.68 scale and only updated after that.
		if (null == _slot) {
			_slot = ManagerTemplate<UIManager>.instance.createItemSlot(goodsTemplate, UIManager.ObjectType.OT_ITEM);
			_slot.gameObject.transform.localScale = new Vector3(0.68f, 0.68f, 0.68f);
		}
		_slot.UpdateSlotWithNum(info.goods_id, goodsTemplate.transform.localPosition, info.num, null, true);
		
		nOtherNametxt.text = info.player_name;
		
		ManagerTemplate<VipManager>.instance.GetPlayerVipAndCardInfo(info.vip,info.card,nVipGrid,nVipList,nCard);
		if (info.player_id == PlayerManager.me.id) {
			nMyItem.SetActive(true);
			nOtherItem.SetActive(false);
		}
		else
		{
			nMyItem.SetActive(false);
			nOtherItem.SetActive(true);
		}
		
		// Server time is divided by 1000 to compare with info.time in seconds, and only the
		// largest whole unit is shown: 7300 seconds gives 2 hours, and a gap of zero or less shows
		// the "just now" text.
		int startInterval = (int)(ManagerTemplate<TimeManager>.instance.CurServerTime()/1000) - info.time;
		if (startInterval >= (60*60*24)) {
			timeTxt.text = startInterval/(60*60*24)+"天前";
		} else if (startInterval >= (60*60)) {
			timeTxt.text = startInterval/(60*60) + "小时前";
		} else if (startInterval >= (60)) {
			timeTxt.text = startInterval/(60) + "分钟前";
		} else if (startInterval > 0) {
			timeTxt.text = startInterval+"秒钟前";
		} else {
			timeTxt.text = "刚刚";
		}
	}
}
