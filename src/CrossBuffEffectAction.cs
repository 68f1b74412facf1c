/*
 * Watches a buff on an avatar and tears down its attached visuals once the buff no longer applies.
 * Update checks, in order, the map ID captured at construction, the avatar, its view's activity,
 * the buff's presence and the HP. The first failing check unregisters the object, returns the
 * chest mark to the pool and disables the collecting countdown. CreateEffect puts a pooled chest
 * mark above the avatar's body. ShowOpenChestView opens the cross chest panel at the local
 * player's position, with the time and text of the last collect response.
 */
using System;
using PrireLin;
using PrireLin.Interfaces;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class CrossBuffEffectAction : ITickObject
{
	private MapAvatarData EffectAvatar;

	private PlayerBuffInfo BuffInfo;

	private GameObject EffectOBJ;

	private long lastMapID;

	private int index;

	private GameObject OpenChestMarkView;

	private GameObject OpenChestView;

	private string effectID = string.Empty;

	public CrossBuffEffectAction(MapAvatarData avatar, PlayerBuffInfo buffData = null)
	{
		EffectAvatar = avatar;
		BuffInfo = buffData;
		lastMapID = MapSceneManager.curMapID;
	}

	private void CreateEffect()
	{
		if (EffectAvatar != null)
		{
			OpenChestMarkView = Pool.Get(ResConfig.OPEN_CHEST_MARK, EffectAvatar.PlayerView.transform);
			OpenChestMarkView.transform.localScale = Vector3.one * 0.5f;
			if (EffectAvatar.PlayerView.IsRideShow)
			{
				// The mark is scaled to 0.5 and raised 78 units above a mounted avatar or 48 units
				// otherwise.
				OpenChestMarkView.transform.localPosition += Vector3.up * 78f;
			}
			else
			{
				OpenChestMarkView.transform.localPosition += Vector3.up * 48f;
			}
		}
	}

	private void RemoveBuffEffect()
	{
		if (EffectAvatar != null && OpenChestMarkView != null)
		{
			Pool.Recycle(OpenChestMarkView);
		}
	}

	public void Update()
	{
		// index is never reset here, so after the 20th call the checks run on every later tick.
		if (++index >= 20)
		{
			if (lastMapID != MapSceneManager.curMapID)
			{
				DestoryEffect();
			}
			else if (EffectAvatar == null)
			{
				DestoryEffect();
			}
			else if (EffectAvatar.AvatarView == null || !EffectAvatar.AvatarView.activeInHierarchy)
			{
				DestoryEffect();
			}
			else if (!EffectAvatar.PlayerVO.buffVO.hasBuff(BuffInfo.buffid))
			{
				DestoryEffect();
			}
			else if (EffectAvatar.PlayerVO.curHP <= 0)
			{
				DestoryEffect();
			}
		}
	}

	private void ShowOpenChestView()
	{
		OpenChestView = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/CrossChestPanel", true, string.Empty);
		OpenChestView.gameObject.transform.parent = ManagerTemplate<PlayerManager>.instance.playerView.transform.parent;
		OpenChestView.gameObject.transform.localPosition = ManagerTemplate<PlayerManager>.instance.playerView.transform.localPosition;
		// The flag is found by the collect ID from the last collect response, and the collect
		// config by that flag's config ID.
		FlagInfo flagInfoById = ManagerTemplate<MapFlagManager>.instance.GetFlagInfoById(ManagerTemplate<CrossServiceBattleManager>.instance.nMapCollectResp.collect_id);
		Config.Collect collect = ManagerTemplate<MapSceneManager>.instance.GetCollect(flagInfoById.flag_cfg_id);
		// A configured text of "0" means no text, so an empty string is passed instead.
		string text = ((!"0".Equals(collect.text)) ? collect.text : string.Empty);
		OpenChestView.GetComponent<CollectingStateView>().StartCountTime(ManagerTemplate<CrossServiceBattleManager>.instance.nMapCollectResp.time, text, string.Empty);
	}

	private void RemoveOpenChestView()
	{
		if (OpenChestView != null)
		{
			OpenChestView.GetComponent<CollectingStateView>().SetIsEnableCountTimer(false);
			// Only the countdown is disabled and the reference dropped; this method does not ask
			// UIManager to close the panel.
			OpenChestView = null;
		}
	}

	private void DestoryEffect()
	{
		// Unregistering comes first so no further Update runs while the visuals are being removed.
		ZALMERIOBaseEngine.RemoveTickObject(this);
		RemoveBuffEffect();
		RemoveOpenChestView();
	}
}
