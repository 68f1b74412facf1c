/*
 * Shows the rewards of a one-key sweep in a scrollable grid of item slots. There are two SetInfo
 * overloads: one for a boss sweep response and one for a main-line sweep response. Both reuse the
 * slots in items, clone the hidden template slot when more are needed, and fill in backpack info
 * for each shown item. The enter button's action depends on _canAgain and on the button label that
 * SetInfo sets. A repeat sweep resends the stored dungeon, layer and times.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using TypeNum = NetProtocol.TypeNum;
using System.Linq;
using UnityEngine;

public class SaoDangRewardPanel : Panel
{
	public UIButton enterBtn;
	public UILabel EnterBtnLabel;
	public UIButton closeBtn;
	public UIGrid rewardList;
	public UIScrollView ScrollView;
	public TweenScale Tween;

	/// <summary>
	/// Template slot. It is hidden once rewards arrive and used as the source for cloned slots.
	/// </summary>
	public CommonItemSlot item;
	public List<CommonItemSlot> items;

	/// <summary>
	/// Dungeon id, layer and times of the last main-line sweep, used to send a repeat request.
	/// </summary>
	int _dungeonId;
	int _dungeonLayer;
	int _times;

	/// <summary>
	/// False after a boss sweep, so the enter button only closes the panel.
	/// </summary>
	bool _canAgain = true;

	protected override void _Awake()
	{
		Pool.GetComponent<UIEventListener>(enterBtn).onClick = OnClickEnterBtn;
		Pool.GetComponent<UIEventListener>(closeBtn).onClick = OnClickCloseBtn;
	}

	/// <summary>
	/// Restarts the scale tween from its start each time new rewards are shown; a panel without a
	/// tween skips this.
	/// </summary>
	private void TweenTrigger()
    {
        if (Tween == null)
            return;
        Tween.ResetToBeginning();
        Tween.PlayForward();
    }

	/// <summary>
	/// Order matters. With _canAgain false the panel just closes. Otherwise
	/// DramaDiffcultyPanel.StateAllow must pass. Then only the label that the main-line SetInfo
	/// sets when CountEnough is true resends the sweep; any other label closes the panel.
	/// </summary>
	void OnClickEnterBtn(GameObject go)
	{
		if (!_canAgain)
		{
			UIManager.instance.CloseUIPanel(this);
			return;
		}

		if (!DramaDiffcultyPanel.StateAllow())
		{
			UIManager.instance.CloseUIPanel(this);
			TipsManager.ShowTip("扫荡条件不满足，无法扫荡");
			return;
		}

		if (EnterBtnLabel.text == "再来一次")
		{
			DungeonMainLineOneKeyReq msg = new DungeonMainLineOneKeyReq();
			msg.layer = (byte)_dungeonLayer;
			msg.dungeon = _dungeonId;
			msg.times = (short)_times;
			// Layer is narrowed to byte and times to short to fit the request fields.
			ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_ONE_KEY_REQ, msg);

			// Records which dungeon the repeat sweep targets in DungeonsManager.
			DungeonsManager.instance.nCurIdDungeon = _dungeonId;
		}
		else
		{
			UIManager.instance.CloseUIPanel(this, true);
		}
	}

	public void SetInfo(NetProtocol.DungeonBossOneKeyResp resp)
	{
		// Boss sweep rewards cannot be repeated from this panel.
		_canAgain = false;
		if (resp.goods.Length != 0)
		{
			item.gameObject.SetActive(false);
			List<TeamBossGoods> rewards = resp.goods.ToList();

			// Example: 3 slots and 5 rewards updates the 3 existing slots and clones 2 more,
			// leaving 5 in items. With 5 slots and 3 rewards, slots 3 and 4 are hidden instead.
			if (items.Count < rewards.Count)
			{
				for (int i = 0; i < items.Count; i++)
				{
					int goodsId = rewards[i].id;
					int num = rewards[i].num;
					items[i].ResetSlotStyle();
					items[i].UpdateCommonItemSlot(new InvGameItem(goodsId, 0, num), true, true);
					items[i].gameObject.SetActive(true);
				}
				for (int i = items.Count; i < rewards.Count; i++)
				{
					// The clone is re-parented to the grid and reset to zero position and unit
					// scale so the grid's Reposition can lay it out.
					GameObject tb = NGUITools.AddChild(rewardList.gameObject, item.gameObject);
					tb.transform.parent = rewardList.transform;
					tb.transform.localPosition = Vector3.zero;
					tb.transform.localScale = Vector3.one;
					tb.gameObject.SetActive(true);
					CommonItemSlot cis = tb.GetComponent<CommonItemSlot>();
					items.Add(cis);

					int goodsId = rewards[i].id;
					int num = rewards[i].num;
					cis.ResetSlotStyle();
					cis.UpdateCommonItemSlot(new InvGameItem(goodsId, 0, num), true, true);
				}
			}
			else
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					int goodsId = rewards[i].id;
					int num = rewards[i].num;
					items[i].ResetSlotStyle();
					items[i].UpdateCommonItemSlot(new InvGameItem(goodsId, 0, num), true, true);
					items[i].gameObject.SetActive(true);
				}
				for (int i = rewards.Count; i < items.Count; i++)
				{
					items[i].gameObject.SetActive(false);
				}
			}

			// For each shown slot with no item info, copies it from the first backpack item with
			// the same config id, if there is one.
			for (int i = 0; i < rewards.Count; ++i)
            {
                if (items[i].Item.miteminfo == null)
                {
                    int idx = ItemManager.instance.BackpackList.FindIndex(e => e.itemcfg.id == items[i].Item.itemcfg.id);
                    if (idx != -1)
                    {
                        items[i].Item.miteminfo = ItemManager.instance.BackpackList[idx].miteminfo;
                    }
                }
            }
            // The scroll view is reset before the grid is repositioned, so the new list starts at
            // the top.
            ScrollView.ResetPosition();
            rewardList.Reposition();
		}
		EnterBtnLabel.text = "确定";
		TweenTrigger();
	}

	/// <summary>
	/// A main-line sweep can be repeated: it stores the dungeon and layer and fixes the repeat
	/// count at 1.
	/// </summary>
	public void SetInfo(DungeonMainLineOneKeyResp _resp)
	{
		_canAgain = true;
		_dungeonId = _resp.dungeon;
        _dungeonLayer = _resp.layer;

        _times = 1;
        if (_resp.awards.Length != 0)
        {
        	item.gameObject.SetActive(false);
        	// Only the first award group of the response is shown, sorted with SortDropItemById2.
        	List<TypeNum> rewards = _resp.awards[0].awards.ToList();
            rewards.Sort(new SortDropItemById2());

            if (items.Count < rewards.Count)
            {
            	for (int i = 0; i < items.Count; i++)
            	{
            		int goodsId = rewards[i].type;
					int num = rewards[i].num;
					items[i].ResetSlotStyle();
					items[i].UpdateCommonItemSlot(new InvGameItem(goodsId, 0, num), true, true);
					items[i].gameObject.SetActive(true);
            	}
            	for (int i = items.Count; i < rewards.Count; i++)
            	{
            		GameObject tb = NGUITools.AddChild(rewardList.gameObject, item.gameObject);
					tb.transform.parent = rewardList.transform;
					tb.transform.localPosition = Vector3.zero;
					tb.transform.localScale = Vector3.one;
					tb.gameObject.SetActive(true);
					CommonItemSlot city = tb.GetComponent<CommonItemSlot>();
					items.Add(city);

					int goodsId = rewards[i].type;
					int num = rewards[i].num;
					city.ResetSlotStyle();
            		city.UpdateCommonItemSlot(new InvGameItem(goodsId, 0, num), true, true);
            	}
            }
            else
            {
            	for (int i = 0; i < rewards.Count; i++)
            	{
            		int goodsId = rewards[i].type;
					int num = rewards[i].num;
					items[i].ResetSlotStyle();
					items[i].UpdateCommonItemSlot(new InvGameItem(goodsId, 0, num), true, true);
					items[i].gameObject.SetActive(true);
            	}
            	for (int i = rewards.Count; i < items.Count; i++)
            	{
            		items[i].gameObject.SetActive(false);
            	}
            }

            for (int i = 0; i < rewards.Count; ++i)
            {
                if (items[i].Item.miteminfo == null)
                {
                    int idx = ItemManager.instance.BackpackList.FindIndex(e => e.itemcfg.id == items[i].Item.itemcfg.id);
                    if (idx != -1)
                    {
                        items[i].Item.miteminfo = ItemManager.instance.BackpackList[idx].miteminfo;
                    }
                }
            }
            
            ScrollView.ResetPosition();
            rewardList.Reposition();
        }

        // The repeat label is shown only when DramaDiffcultyPanel.CountEnough is true;
        // OnClickEnterBtn checks for this label.
        EnterBtnLabel.text = DramaDiffcultyPanel.CountEnough() ? "再来一次" : "确定";
        TweenTrigger();
	}

	void OnClickCloseBtn(GameObject go)
	{
		// Closes by prefab path, unlike the enter button, which closes by instance.
		UIManager.instance.CloseUIPanel("UI/Prefab/Dungeons/SaoDangRewardPanel");
	}
}
