/*
 * Tints an avatar's body with a buff colour while the buff lasts. The constructor records the
 * current map ID and applies the tint. Every 20th Update re-checks the map, the avatar, the view's
 * activity, whether the buff is present and the HP. The tint is reapplied if it has drifted;
 * otherwise the object unregisters itself and sets the body back to white.
 */
using PrireLin;
using PrireLin.Interfaces;
using NetProtocol;
using UnityEngine;

public class ChangeColorBuffEffectAction : ITickObject
{
	private MapAvatarData EffectAvatar;

	private PlayerBuffInfo BuffInfo;

	private GameObject EffectOBJ;

	private long lastMapID;

	private int index;

	private string effectID = string.Empty;

	private Color changeToColor;

	public ChangeColorBuffEffectAction(MapAvatarData avatar, PlayerBuffInfo buffData, Color toColor)
	{
		EffectAvatar = avatar;
		BuffInfo = buffData;
		changeToColor = toColor;
		lastMapID = MapSceneManager.curMapID;
		CreateEffect();
	}

	private void CreateEffect()
	{
		// SetBodyColor is called only when the current colour differs, so the periodic reapply
		// costs nothing while the tint holds.
		if (EffectAvatar != null && changeToColor != EffectAvatar.PlayerView.curColor)
		{
			EffectAvatar.PlayerView.SetBodyColor(changeToColor);
		}
	}

	private void RemoveBuffEffect()
	{
		if (EffectAvatar != null && EffectAvatar.PlayerView != null)
		{
			EffectAvatar.PlayerView.SetBodyColor(Color.white);
		}
	}

	public void Update()
	{
		if (++index < 20)
		{
			return;
		}
		index = 0;
		// A map change since construction ends the effect, even if the avatar still holds the
		// buff.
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
		else
		{
			CreateEffect();
			// The tint is reapplied before the HP check, so a dead avatar is tinted and then reset
			// to white in the same tick.
			if (EffectAvatar.PlayerVO.curHP <= 0)
			{
				DestoryEffect();
			}
		}
	}

	private void DestoryEffect()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
		RemoveBuffEffect();
	}
}
