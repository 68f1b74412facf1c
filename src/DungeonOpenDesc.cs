/*
 * Fills the detail pane for the selected dungeon challenge. SetInfo shows its description, its
 * background and up to six reward slots, keeping only rewards for the player's career and sex. The
 * go-to button opens the challenge's configured panel only when the player owns the function and
 * the challenge count is above zero; otherwise it shows the config's limit text.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;

public class DungeonOpenDesc : MonoBehaviour {

	public UILabel txtDungeonDesc;
	public UIButton btnGoto;
	public UITexture texBg;

	// rewards
	public UIGrid gridItemsParent;
	Config.DungeonChallengecfg curDungeonChallengeCfg;
	/// <summary>
	/// Slot pool kept across SetInfo calls; slots are created on demand and hidden rather than
	/// destroyed.
	/// </summary>
	List<CommonItemSlot> mCommonItemSlotList = new List<CommonItemSlot>();

	void Start()
	{
		btnGoto.GetComponent<UIEventListener>().onClick = OnClickGotoButton;
	}

	private void OnClickGotoButton(GameObject go)
	{
		if (PlayerManager.instance.CheckOwnFunction(curDungeonChallengeCfg.funcId))
		{
			if (DungeonsManager.instance.getDungeonChallengeCountByType(curDungeonChallengeCfg.funcId) > 0)
			{
				UIManager.instance.ShowUIPanel(curDungeonChallengeCfg.pathUrl.ui, true, curDungeonChallengeCfg.pathUrl.funx);
			}
			else
			{
                TipsManager.ShowTip(curDungeonChallengeCfg.limitDesc);
			}
		}
		else
		{
            TipsManager.ShowTip(curDungeonChallengeCfg.limitDesc);
		}

	}

	public void SetInfo(Config.DungeonChallengecfg cfg)
	{
		txtDungeonDesc.text = cfg.desc;
		curDungeonChallengeCfg = cfg;
		texBg.mainTexture = Pool.GetPrefab(ResConfig.DUNGEON_CHALLENGE_BG + cfg.res2) as Texture;

		// Every pooled slot is hidden first, so slots left over from an earlier, longer reward
		// list stay hidden.
		for (int i = 0; i < mCommonItemSlotList.Count; i++ )
		{
			mCommonItemSlotList[i].gameObject.SetActive(false);
		}

		int m = 0;
		for (int i = 0; i < cfg.rewards.Count; i++)
		{			
			Config.Goodscfg goodCfg = ItemManager.instance.GetGoodsCfg(cfg.rewards[i].type);
			if (goodCfg == null) //未找到物品（找不到的话直接读下一条）
				continue;

			// 过滤职业或性别
			if (goodCfg.career == PlayerManager.me.career || goodCfg.career == ConfigGroup.CAREER_UNLIMITED)
			{
				if (goodCfg.sex == PlayerManager.me.sex || goodCfg.sex == ConfigGroup.SEX_UNLIMITED)
				{
					// m counts the rewards already shown, so this keeps at most six; with eight
					// matching rewards, only the first six are shown.
					if (m < 6)
					{

					}
					else
					{
						continue;
					}
				}
				else
				{
					continue;
				}
			}
			else
			{
				continue;
			}

			CommonItemSlot retItemSlot = null;
			if (m >= mCommonItemSlotList.Count)
			{
				retItemSlot = (CommonItemSlot)UIManager.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, gridItemsParent.gameObject);
				mCommonItemSlotList.Add(retItemSlot);
			}
			else
			{
				retItemSlot = mCommonItemSlotList[m];
			}

			retItemSlot.gameObject.SetActive(true);
			retItemSlot.UpdateCommonItemSlot(goodCfg.id, cfg.rewards[i].num);

			m++;
		}

		gridItemsParent.Reposition();
	}
}
