/*
 * Confirmation popup shown before entering a dungeon. Show fills the rewards, stay time and entry
 * cost, arranges the enter, sweep and go-to buttons, and stores the callbacks that the enter and
 * sweep buttons invoke. The close button closes the panel through UIManager, and the go-to button
 * opens the recharge panel. Show may be called repeatedly; it reuses the reward and cost slots
 * created by earlier calls.
 */
using NetProtocol;
using UnityEngine;

using System;
using System.Collections.Generic;

using Config;

public class DungeonEnterPanel : MonoBehaviour
{
	private List<CommonItemSlot> mItemList = new List<CommonItemSlot>();
	public UIButton closeBtn;//关闭按钮
	public UIButton btnEnter;//进入按钮
	CommonItemSlot costSlot;
	public GameObject costItem;
	public GameObject mItemPos;
	public UILabel mTime;//挑战时间
	public UILabel mCost;//消耗道具
	public UILabel mCount;//消耗数量

	public GameObject PayObj;
	public UILabel txtFree;

	public UIButton btnSweep;
	public UIButton btnGoTo;



	/// <summary>
	/// Enter sits left of centre when a second button is shown, and centred when it is alone.
	/// </summary>
	private Vector3 btnEnterLeftPos = new Vector3(-148, -158, 0);
	private Vector3 btnEnterCenterPos = new Vector3(0, -158, 0);

	/// <summary>
	/// Callbacks from the last Show call; clicks do nothing while they are null.
	/// </summary>
	System.Action action;
	System.Action sweepAction;

	public void Awake()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick = OnClickCloseBtn;
		Pool.GetComponent<UIEventListener>(btnEnter).onClick = OnClickBtnEnter;
		Pool.GetComponent<UIEventListener>(btnSweep).onClick = OnClickBtnSweep;
		Pool.GetComponent<UIEventListener>(btnGoTo).onClick = OnClickBtnGoto;
	}

	void OnClickCloseBtn(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/DungeonEnterPanel",true);
	}

	void OnClickBtnEnter(GameObject go)
	{
		if(action != null)
		{
			action.Invoke();
		}
	}

	void OnClickBtnSweep(GameObject go)
	{
		if(sweepAction != null)
		{
			sweepAction.Invoke();
		}
	}

	void OnClickBtnGoto(GameObject go)
	{
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, null, 100, false);
    }

	public void Show(string dungeonName, int timeSeconds, List<int> rewardsGoodsIdList, System.Action callback, int costGoodsId = 0, int costGoodsNum = 0, bool sweep = false, string sweepCondition = "",System.Action sweepCallback = null)
	{
		gameObject.SetActive(true);

        sweepAction = sweepCallback;

		action = callback;

		// Reward slots are created only when needed and reused later, and slots beyond the new
		// list count are hidden.
		for (int i = 0; i < rewardsGoodsIdList.Count; i++)
		{
			if (mItemList.Count > i)
			{
				mItemList[i].gameObject.SetActive(true);
				mItemList[i].UpdateSlotWithLocalNameLabel(rewardsGoodsIdList[i], -1, mItemPos, true);
			}
			else
			{
				// New slots are scaled to 0.8 and spaced 85 units apart by index, so the third
				// reward sits at x = 170.
				CommonItemSlot itemSlot = (CommonItemSlot)ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, mItemPos, string.Empty);
				itemSlot.UpdateSlotWithLocalNameLabel(rewardsGoodsIdList[i], -1, gameObject, true);
				itemSlot.border.gameObject.SetActive(true);
				itemSlot.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				itemSlot.gameObject.transform.localPosition = new Vector3(i * 85, 0, 0);
				mItemList.Add(itemSlot);
			}
		}
		for (int i = rewardsGoodsIdList.Count; i < mItemList.Count; i++)
		{
			mItemList[i].gameObject.SetActive(false);
		}

		string colorS = "[a3bdd1]";
		string colorE = "[-]";

		// Integer division rounds down: 150 seconds shows 2 minutes.
		mTime.text = colorS + "每次进入副本可逗留" + colorE + "[45fc6c]" + timeSeconds / 60 + "分钟[-]";

		// A costGoodsId of 0 means free entry, so the free label replaces the cost row.
		if(costGoodsId != 0)
		{
			PayObj.SetActive (true);
			txtFree.gameObject.SetActive (false);

			int ownNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(costGoodsId);
			mCost.text = colorS + "进入" + colorE + "[6AD0FF] " + dungeonName + " [-]" + colorS + "需要消耗：" + colorE;
			// The count turns red when the player owns fewer than costGoodsNum.
			mCount.text = (ownNum < costGoodsNum ? "[ff4848]": "[a3bed1]") + "×" + costGoodsNum + "[-]" ;
			// The cost slot is created once at 0.6 scale and only refreshed on later calls.
			if(costSlot == null)
			{
				costSlot = (CommonItemSlot)ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, costItem, string.Empty);
				costSlot.UpdateSlotWithLocalNameLabel(costGoodsId, -1, costItem, true);
				costSlot.border.gameObject.SetActive(true);
				costSlot.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}else
			{
				costSlot.UpdateSlotWithLocalNameLabel(costGoodsId, -1, costItem, true);
			}
		}else
		{
			PayObj.SetActive (false);
			txtFree.gameObject.SetActive (true);
			txtFree.text = colorS + "本次进入" + colorE + "[6AD0FF] " + dungeonName + " [-]" + colorS + "免费" + colorE;
		}

		// Sweep takes priority: with sweep true, the sweep button shows beside enter. Otherwise a
		// non-empty sweepCondition shows the go-to button labelled with it. With neither, enter is
		// centred alone.
		if(!sweep)
		{
			if(sweepCondition == null || sweepCondition == string.Empty)
			{
				btnEnter.transform.localPosition = btnEnterCenterPos;
				btnGoTo.gameObject.SetActive(false);
				btnSweep.gameObject.SetActive(false);
			}else
			{
				btnEnter.transform.localPosition = btnEnterLeftPos;
				btnGoTo.gameObject.SetActive(true);
				btnSweep.gameObject.SetActive(false);
				btnGoTo.SetButtonLabel(sweepCondition);
			}
		}else
		{
			btnEnter.transform.localPosition = btnEnterLeftPos;
			btnGoTo.gameObject.SetActive(false);
			btnSweep.gameObject.SetActive(true);
		}
	}
}
