/*
 * One reward row in the invite reward list. setSingleAwardDeta stores the config entry and shows
 * its goods in item slots. SetState then sets the take button and progress label from the server's
 * reward state; it reads the stored entry, so it must come second. Clicking take sends a
 * GetInviteRewardReq with the stored entry's id to Social_NewCommand.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Config;

public class SingleAward : MonoBehaviour
{
	private void Start()
	{
		Pool.GetComponent<UIEventListener>(this.btnTakeItem).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnTakeItem);
	}

	private void OnClickBtnTakeItem(GameObject go)
	{
		GetInviteRewardReq getInviteRewardReq = new GetInviteRewardReq();
		getInviteRewardReq.reward_id = this.currentFriendInviteData.id;
		Facade.Instance.SendNotification(Social_NewCommand.NAME, getInviteRewardReq, "_SOCIAL_TAKE_INVITE_ITEM");
	}

	public void setSingleAwardDeta(Config.FriendInviteData friendInviteData)
	{
		// A null entry leaves the previous entry and slots as they were.
		if (friendInviteData != null)
		{
			this.currentFriendInviteData = friendInviteData;
			this.mNumItem = friendInviteData.rewardGoods.Count;
			List<Config.RewardGoods> rewardGoods = friendInviteData.rewardGoods;
			int num = 0;
			// Every existing slot is hidden first, so a reward with fewer goods than the last one
			// shows no stale slots.
			using (List<CommonItemSlot>.Enumerator enumerator = this.mItemSlotList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					CommonItemSlot commonItemSlot = enumerator.Current;
					commonItemSlot.gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < rewardGoods.Count; i++)
			{
				Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(rewardGoods[i].goodsId);
				if (goodsCfg != null)
				{
					// A good is shown when its career matches the player and its sex matches or is
					// unlimited, or when its career is unlimited. Skipped goods take no slot, so
					// num counts only shown goods.
					if (goodsCfg.career == PlayerManager.me.career && (goodsCfg.sex == PlayerManager.me.sex || goodsCfg.sex == ConfigGroup.SEX_UNLIMITED) || goodsCfg.career == ConfigGroup.CAREER_UNLIMITED)
					{
						Vector3 a = Vector3.zero;
						// Slots sit 135 units apart in x: the third shown good (num 2) shifts by
						// 270. The shift is applied only when a slot is created, so reused slots
						// keep their earlier position.
						a.x = num * 135;
						if (this.mItemSlotList.Count <= num)
						{
							this.mItemSlotList.Add(ManagerTemplate<UIManager>.instance.createItemSlot(this.item1, UIManager.ObjectType.OT_ITEM));
							this.mItemSlotList[num].gameObject.transform.localPosition += a;
						}
						this.mItemSlotList[num].txtItemName.gameObject.SetActive(true);
						this.mItemSlotList[num].UpdateSlotWithNum(rewardGoods[i].goodsId, Vector3.zero, rewardGoods[i].number, this.mItemSlotList[num].txtItemName, true, -1, false);
						this.mItemSlotList[num].gameObject.SetActive(true);
						this.mItemSlotList[num].tipsPlace = this.tipPos;
						num++;
					}
				}
			}
		}
	}

	public void SetState(InviteRewardDataInfo inviteRewardDataInfo)
	{
		// Only status 0 enables the button. Status 2 also relabels it with the already-claimed
		// text; other values leave the label unchanged.
		this.btnTakeItem.isEnabled = (inviteRewardDataInfo.status == 0);
		if (inviteRewardDataInfo.status == 2)
		{
			this.btnTakeItem.GetComponentInChildren<UILabel>().text = OTManager.Get("COMMON_ALREADY_GET_REWARD", new string[0]);
		}
		string text = "[f3eeb4]";
		// Progress switches to the second color tag once process reaches total: 3/3 or 4/3 switch,
		// 2/3 does not.
		if (inviteRewardDataInfo.process >= inviteRewardDataInfo.total)
		{
			text = "[44fd6c]";
		}
		// The label is the entry's description followed by process/total, each wrapped in an NGUI
		// color tag closed by [-].
		this.nProcessLabel.text = "[f3eeb4]" + this.currentFriendInviteData.desc + "[-]  ";
		UILabel label = this.nProcessLabel;
		label.text =
			label.text + text + inviteRewardDataInfo.process.ToString() + "/" + inviteRewardDataInfo.total.ToString() + "[-]";
	}

	public GameObject item1;

	public UIButton btnTakeItem;

	private Config.FriendInviteData currentFriendInviteData;

	private int mNumItem;

	public GameObject tipPos;

	public UILabel nProcessLabel;

	/// <summary>
	/// Slots are created on demand and reused across calls, in the order of shown goods.
	/// </summary>
	private List<CommonItemSlot> mItemSlotList = new List<CommonItemSlot>();
}
