/*
 * Shows one growth-gift row. updateState stores the server state, sets the claim button and hides
 * rows already claimed. updateVO looks up the gift config to fill the name, description and goods.
 * Clicking disables the button and sends the gift type as a claim notification.
 */
using UnityEngine;
using Config;
using NetProtocol;

using PureMVC.Interfaces;
using PureMVC.Patterns;

class NewActivityGrowUpItem : MonoBehaviour
{
	public UILabel typeLabel;
	public UILabel descLabel;
	public UIButton getRewardBtn;
	public PoolViewItem poolReward;

	CfgGrowGift vo;
	GrowGiftState _giftState;

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(getRewardBtn).onClick = OnGetReward;
	}

	void OnGetReward(GameObject go)
	{
		getRewardBtn.isEnabled = false;
		Facade.Instance.SendNotification(ActivityCommand.NAME, _giftState.type, "GROW_GIFT_GET_REWARD");
	}

	public bool isHasReward()
	{
		// Returns true for state 2, the state updateState treats as claimed and hides.
		return _giftState.state == 2;
	}

	public void updateState(GrowGiftState giftState)
	{
		_giftState = giftState;
		// Only state 1 enables the button.
		getRewardBtn.isEnabled = giftState.state == 1;
		if (giftState.state == 2)
		{
			getRewardBtn.SetButtonLabel("已领取", true);
			gameObject.SetActive(false);
		}

		updateVO();
	}

	void updateVO()
	{
		// The config and goods are rebuilt only when the gift id changes, so repeated state
		// updates reuse the existing slots.
		if (vo == null || vo.id != _giftState.id)
		{
			vo = ManagerTemplate<NewActivityManager>.instance.growGiftDataTbl.data.Find((e) =>
			{
				return e.id == _giftState.id;
			});

			typeLabel.text = vo.name;
			descLabel.text = vo.desc;

			poolReward.Init();
			vo.reward.ForEach(createRewardItem);
			poolReward.Reposition();
		}
	}
	
	void OnEnable()
	{
		// Re-lays out the goods each time the row becomes active.
		poolReward.Reposition();
	}

	void createRewardItem(GrowGiftGoods goods)
	{
		// Goods the item manager rejects are skipped and take no slot.
		if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(goods.type))
		{
			return;
		}

		ClonePrefab clone = poolReward.Add<ClonePrefab>();

		CommonItemSlot commonSlot = clone.GetObject<CommonItemSlot>(true);

        CommonItem commonItem = new CommonItem(goods.type, (short)goods.num);
		commonItem.hasBorder = true;

        commonSlot.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);
	}
}
