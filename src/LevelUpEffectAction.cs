/*
 * Plays a level-up animation on a player's effect layer. For the local player it also plays the
 * level-up sound, then lingers 50 more ticks before removing itself. The first Update creates the
 * effect and later Updates only count. The action ends early if the view is null or inactive, and
 * right after creating the effect for any other player.
 */
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;

public class LevelUpEffectAction : ITickObject
{
	public LevelUpEffectAction(PlayerView view, long id)
	{
		this.playerView = view;
		this.playerID = id;
	}

	public void Update()
	{
        // Checked every tick, so the action stops as soon as the view is destroyed or hidden.
        if (playerView == null || !playerView.gameObject.activeInHierarchy)
		{
			this.Destory();
		}
		else if (!this.HasCreatEffect)
		{
			this.HasCreatEffect = true;
			string text = "LevelUp_effect";
			GameObject gameObject = Pool.Get(text, ResConfig.MAP_SKILL_EFFECT, null);
			tk2dSpriteAnimator component = gameObject.GetComponent<tk2dSpriteAnimator>();
			GameObject animationPrefab = Pool.GetPrefab("Animation/Effect/LevelUp_Effects/LevelUp_Effects_animation") as GameObject;
			if (animationPrefab != null)
			{
				gameObject.name = text;
				component.Library = animationPrefab.GetComponent<tk2dSpriteAnimation>();
				NGUITools.AddChild(this.playerView.UEffectLayer, gameObject, false);
				// UpdateBlood(false) is called on the view when the effect is attached.
				this.playerView.UpdateBlood(false);
				gameObject.transform.localPosition += Vector3.up;
			}
			// Only the local player, matched by PlayerManager.me.id, hears the sound and keeps the
			// action alive for the delay.
			if (this.playerID == PlayerManager.me.id)
			{
				MusicManager.instance.playerLevelUpMusic();
			}
			else
			{
				this.Destory();
			}
		}
		else
		{
			this.delayCount++;
			// delayCount reaches 51 on the 51st tick after the effect is created, and that tick
			// ends the action.
			if (this.delayCount > 50)
			{
				this.Destory();
			}
		}
	}

	/// <summary>
	/// Recycles LevelPopEffect when it is set and then clears it, so a repeated call does not
	/// recycle the same object twice.
	/// </summary>
	private void Destory()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
		if (this.LevelPopEffect != null)
		{
			Pool.Recycle(this.LevelPopEffect, false);
		}
		this.LevelPopEffect = null;
	}

	private long playerID;
	private bool HasCreatEffect;
	private int delayCount;
	private GameObject LevelPopEffect;
	private PlayerView playerView;
}
