/*
 * Guild storage slot that, for storage goods, shows a protection icon and a once-per-second
 * countdown until the goods' time stamp passes. UpdateContent with storage data builds the item
 * and starts the countdown when the priority list is non-empty and time remains. The overload for
 * an inventory item clears the data and hides the protection display. Clicks send
 * GUILD_STORAGE_SELECT_ITEM with the stored data, which is null for inventory items.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;

public class GuildStorageItemSlot : UIStorageSlot {

	#region Fields
	public UILabel countDownTxt;
	NetProtocol.GuildStorageGoods _data;
	#endregion
	
	#region Methods
	public void UpdateContent(NetProtocol.GuildStorageGoods data){
		_data = data;
		ClientGoodsInfo info = ClientGoodsInfo.fromGoodsInfoList (_data.goods);
		InvGameItem inv = new InvGameItem (info);
		this.UpdateSlotContent(inv,CommonItemSlot.ShowLevelType.strength);
		_UpdateStatus();
	}
	public void UpdateContent(InvGameItem inv){
		_data = null;
		_SetNotInProtecting ();
		this.UpdateSlotContent(inv,CommonItemSlot.ShowLevelType.strength);
	}
	void OnEnable(){
		// Unity stops a coroutine when its object is disabled, so the countdown is restarted here
		// from the current state.
		StopAllCoroutines ();
		_UpdateStatus ();
	}
	public void ResetSlot(){
		base.ResetSlot ();
		_data = null;
		countDownTxt.gameObject.SetActive (false);
		StopAllCoroutines ();
	}
	protected override void _ResetSlot(){
		iconMask.SetActive (false);
		iconCantRecover.SetActive (false);
	}
	protected override void OnClickbtnCusSlot (GameObject go)
	{
		if (slotItem != null) {
			Facade.Instance.SendNotification("GUILD_STORAGE_SELECT_ITEM", _data);
		}
	}
		

	IEnumerator _UpdateCountDown(){
		for (; ; ) {
			yield return new WaitForSeconds (1f);
			// Ends once ResetSlot or the inventory overload has cleared the data.
			if (_data == null) {
				break;
			}
			// time is an absolute server second; for example, time 1000 at server second 940
			// leaves 60.
			int t = _data.time - (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			if(t > 0){
				_DoUpdateCountDown(t);
			}else{
				_SetNotInProtecting();
				break;
			}
		}
	}
	void _DoUpdateCountDown(int t){
		countDownTxt.text = ManagerTemplate<TimeManager>.instance.TimeFormatColonShort (t);
	}

	void _UpdateStatus(){
		if (_data == null) {
			return;
		}
		if (_data.priority.Length > 0) {
			int t = _data.time - (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			if (t > 0) {
				_SetInProtecting (t);
				StartCoroutine (_UpdateCountDown ());
			} else {
				_SetNotInProtecting();
			}
		} else {
			_SetNotInProtecting();
		}
	}

	void _SetInProtecting(int t){
		if (!iconCantRecover.gameObject.activeSelf) {
			iconCantRecover.gameObject.SetActive(true);
		}
		if (!countDownTxt.gameObject.activeSelf) {
			countDownTxt.gameObject.SetActive(true);
		}
		_DoUpdateCountDown (t);
	}

	void _SetNotInProtecting(){
		iconCantRecover.gameObject.SetActive (false);
		countDownTxt.gameObject.SetActive (false);
	}
	#endregion
}
