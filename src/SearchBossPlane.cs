/*
 * Boss search panel: a list of bosses from DungeonsManager.nBSDTbl and a detail area for the
 * selected one. _Init sends the boss count request, then builds or reuses one SearchBossBt per
 * table row and selects the first. ClickSeachBt fills the detail area. UpdateBoss refreshes each
 * row's kill status, and EnterDungeon opens the UI linked to the selected boss's scene.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class SearchBossPlane : Panel
{
	public GameObject nItemPos;

	public GameObject nTempSearchBossBt;
	public GameObject nTempSelectObje;

	public UILabel nBossName;

	public UILabel nValueLab;

	public UITexture nTex;

	List<SearchBossBt> nSearchBossBtList = new List<SearchBossBt>();

	BossSearchData mBossSearchData;

	/// <summary>
	/// Reward slots for the detail area; they are hidden and reused on each selection.
	/// </summary>
	List<CommonItemSlot> mCommonItemSlotList = new List<CommonItemSlot>();


	public void EnterDungeon()
	{
		string strUI = string.Empty;
		string strParam = string.Empty;
		// On failure a tip with id 366 is shown, built from the first character of strParam; on
		// success the panel named strUI opens with strParam.
		if(!DungeonsManager.instance.GetUIFunType(mBossSearchData.sceneId, out strUI, out strParam))
		{
			TipsManager.ShowTip(366, new string[]{strParam.Substring(0,1)});
			return;
		}
		UIManager.instance.ShowUIPanel(strUI, true, strParam);
	}

	public void ClickSeachBt(SearchBossBt sbb)
	{
		mBossSearchData = sbb.nBossSearchData;

		nBossName.text = mBossSearchData.bossName;
		nValueLab.text = mBossSearchData.bossValue.ToString();

		// The boss image is loaded from Resources under the path prefix joined with bossId.
		string texUrl = "UI/Texture/Login/" + mBossSearchData.bossId;
		Texture texture = Resources.Load(texUrl) as Texture;
		nTex.mainTexture = texture;
		// Moves the selection marker onto the clicked row.
		nTempSelectObje.transform.localPosition = sbb.gameObject.transform.localPosition;

		for (int i = 0; i < mCommonItemSlotList.Count; i++)
		{
			mCommonItemSlotList[i].gameObject.SetActive(false);
		}

		int index = 0;
		for (int i = 0; i < mBossSearchData.bossItems.Count; i++)
		{
			Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(mBossSearchData.bossItems[i]);
			if(goodsCfg == null)
			{
				continue;
			}

			// Only goods for the player's career or for any career are shown, at most six of them;
			// index counts the shown slots.
			if(goodsCfg.career == PlayerManager.me.career || goodsCfg.career == ConfigGroup.CAREER_UNLIMITED)
			{
				if(index >= 6)
				{
					continue;
				}
			}
			else
			{
				continue;
			}
			CommonItemSlot cis = null;
			if (index >= mCommonItemSlotList.Count)
			{
				cis = UIManager.instance.createItemSlot(nItemPos, UIManager.ObjectType.OT_ITEM);
				mCommonItemSlotList.Add(cis);
				// New slots are offset 110 units per index from where createItemSlot puts them.
				// For example, the third slot (index 2) moves +220 on x. Reused slots keep their
				// position.
				cis.gameObject.transform.localPosition += new Vector3(index*110, 0, 0);
			}
			else
			{
				cis = mCommonItemSlotList[index];
			}
			cis.gameObject.SetActive(true);
			cis.UpdateSlotWithNum(mBossSearchData.bossItems[i], new Vector3(52, 200, 0));

			index ++;
		}
	}

	public void UpdateBoss()
	{
		for (int i = 0; i < nSearchBossBtList.Count; i++)
		{
			nSearchBossBtList[i].updateInfo();
		}
	}

	protected override void _Init()
	{
		ProtocolManager.instance.SendMessage(CommandCode.OUTDOOR_MAP_BOSS_COUNT_REQ, null);
		nTempSearchBossBt.SetActive(false);
		// Rows are cloned from the hidden template and placed 60 units lower per index. For
		// example, row 3 sits 180 below the template. Rows that already exist are reused.
		for (int i = 0; i < DungeonsManager.instance.nBSDTbl.data.Count; i++)
		{
			BossSearchData bsd = DungeonsManager.instance.nBSDTbl.data[i];
			GameObject go = null;
			SearchBossBt sbb = null;
			if(nSearchBossBtList.Count <= i)
			{
				Vector3 pos = nTempSearchBossBt.transform.localPosition;
				pos.y = pos.y - i*60;
				go = UnityEngine.Object.Instantiate(nTempSearchBossBt);
				go.transform.parent = nTempSearchBossBt.transform.parent;
				go.transform.localPosition = pos;
				go.transform.localScale = nTempSearchBossBt.transform.localScale;
				sbb = go.GetComponent<SearchBossBt>();
				nSearchBossBtList.Add(sbb);
			}
			else
			{
				go = nSearchBossBtList[i].gameObject;
				sbb = nSearchBossBtList[i];
			}

			go.SetActive(true);
			sbb.setInfo(bsd, i);
			if(i == 0)
			{
				ClickSeachBt(sbb);
			}
		}
	}
}
