/*
 * Represents one team-boss map entry in a list. SetInfo fills the name, icon, career-filtered
 * reward slots, remaining reward count and entry hint from a TeamBossCfg. A click reports that
 * config as the selected team dungeon to both DungeonsManager and the owning DungeonTeamMapView.
 * SetSelect lets the view mark the chosen entry by comparing configs.
 */
using System.Collections.Generic;
using NetProtocol;
using Config;
using UnityEngine;
using System;

public class MapItem : MonoBehaviour
{
	public DungeonTeamMapView mDungeonTeamMapView;
	public UIButton mButtonMap;
	public UILabel mLabelName;
	public UILabel mLabelTimes;
	public UILabel mLabelLevel;
	public UITexture mTextureMap;
	public UISprite mSpreiteSelect;
	public PhalanxBox mPhalanxBox;

	private TeamBossCfg mTeamBossCfg;
	public int CurrentCanEnterTimes;
	public int CurrentCfgID;


	public void OnClickMapBtn(GameObject go)
	{
		if (mDungeonTeamMapView != null && mTeamBossCfg != null)
		{
			DungeonsManager.instance.selectTeamDungeon = mTeamBossCfg;
			mDungeonTeamMapView.SetSelectDungeon(mTeamBossCfg);
		}
	}

	/// <summary>
	/// Highlights only when selectData is the same config reference this entry holds; an entry with
	/// no config is always cleared.
	/// </summary>
	public void SetSelect(TeamBossCfg selectData)
	{
		if (mTeamBossCfg != null)
		{
			SetSelect(selectData == mTeamBossCfg);
		}
		else
		{
			SetSelect(false);
		}

	}

	public void SetSelect(bool isSelect)
	{
		mSpreiteSelect.gameObject.SetActive(isSelect);
	}

	public void SetInfo(TeamBossCfg cfg)
	{
		mTeamBossCfg = cfg;
		CurrentCfgID = cfg.id;
		mTextureMap.mainTexture = Resources.Load("UI/Texture/DramaDungeon/" + cfg.icon) as Texture;
		mLabelName.text = ColorConst.colorStringA + mTeamBossCfg.name + "(" + (mTeamBossCfg.innerLevel > 0 ? mTeamBossCfg.innerLevel + "转" : string.Empty) + (mTeamBossCfg.minLevel > 0 ? "Lv" + mTeamBossCfg.minLevel : string.Empty) + ")[-]";
		///---关卡内奖励信息
		List<int> mlist = ListUtils.FindAll<int>(ref mTeamBossCfg.goodsShow, delegate(int goods_id)
		{
			// Keeps goods usable by the player's career or by any career; ids missing from config
			// are logged and dropped.
			Goodscfg goodscfg = ItemManager.instance.GetGoodsCfg(goods_id);
			if (goodscfg == null)
			{
				JZLog.LogError("Designer JaneDoe Error, Can not find Goods [" + goods_id + "]");
				return false;
			}
			else if (goodscfg.career == PlayerManager.me.career || goodscfg.career == ConfigGroup.CAREER_UNLIMITED)
			{
				return true;
			}
			else
			{
				return false;
			}
		});
		mPhalanxBox.Reset(1, mlist.Count, mlist.Count);
		// Reads mlist[i] for each slot, so the box must hold no more items than the filtered list.
		for (int i = 0; i < mPhalanxBox.items.Count; i++)
		{
			CommonItemSlot mItemSlot = mPhalanxBox.items[i].GetComponent<CommonItemSlot>();
			mItemSlot.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			mItemSlot.tipsPlace.transform.localScale = new Vector3(1.8f, 1.8f, 1f);
			mItemSlot.UpdateCommonItemSlot(mlist[i], 1, true, false, CommonItemSlot.ShowLevelType.strength);
		}
		// Allowed reward runs are cfg.times plus this id's VIP free runs; with 2 base, 1 VIP and 1
		// used, rmpNum is 2, and use beyond the total clamps to 0.
		int num = DungeonsManager.instance.getTeamMapTime(cfg.id);
		int mMaxTime = cfg.times;
		string template = VipManager.instance.GetVipPrivilege((int)PlayerManager.me.vip, 46);
		int vipFreeTime = VipManager.instance.GetVipFreeTimesByID(template, cfg.id);
		mMaxTime = mMaxTime + vipFreeTime;

		int rmpNum = Mathf.Max(mMaxTime - num, 0);
		if (rmpNum > 0)
		{
			mLabelTimes.text = ColorConst.colorString06 + "奖励次数：" + rmpNum + "/" + mMaxTime + "    [-]";
		}
		else
		{
			mLabelTimes.text = ColorConst.colorStringA + "今日奖励次数已用完，继续挑战没有奖励[-]";
		}

		CurrentCanEnterTimes = rmpNum;
		bool enoughLv = PlayerManager.me.lv >= cfg.minLevel;
		string cl = enoughLv ? ColorConst.colorStringA : ColorConst.colorString07;
		mLabelLevel.text = ColorConst.colorStringA + "（开启等级[-]" + cl + "Lv" + cfg.minLevel + ColorConst.colorStringA +")[-]";
		// The level text is built but then hidden; the level check still feeds the button hint
		// below.
		mLabelLevel.gameObject.SetActive(false);

		// The hint shows only with reward runs left and both the minimum level and the inner level
		// met.
		SetButtonHint(rmpNum > 0, enoughLv && PlayerManager.me.inner_lv >= cfg.innerLevel);
	}

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(mButtonMap).onClick = OnClickMapBtn;
    }

    private void SetButtonHint(bool isCanEnter, bool isEnoughLv)
    {
        mButtonMap.buttonHint.gameObject.SetActive(isCanEnter && isEnoughLv);
    }
}
