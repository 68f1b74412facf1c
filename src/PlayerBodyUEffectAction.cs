/*
 * Adds a one-shot body effect to a given layer on the first Update and removes itself in the same
 * tick. The effect type picks the pooled object's name from the enum's numeric value. It also
 * picks the clip by the enum's name from the shared revive animation library.
 */
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;

public class PlayerBodyUEffectAction : ITickObject
{
	public PlayerBodyUEffectAction(GameObject layer, PlayerBodyUEffectAction.EffectType type = PlayerBodyUEffectAction.EffectType.LevelUp)
	{
		this.effectType = type;
		this.effectLayer = layer;
	}

	public void Update()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
		// The name uses the numeric value. For example, LevelUp gives "20_animation" and Revive
		// gives "21_animation".
		string text = (int)this.effectType + "_animation";
		GameObject gameObject = Pool.Get(text, ResConfig.MAP_SKILL_EFFECT, null);
		tk2dSpriteAnimator component = gameObject.GetComponent<tk2dSpriteAnimator>();
		GameObject animationPrefab;
		if ((animationPrefab = (Pool.GetPrefab("Animation/Effect/revive_animation") as GameObject)) != null)
		{
			gameObject.name = text;
			component.Library = animationPrefab.GetComponent<tk2dSpriteAnimation>();
			// The clip is looked up by the enum name, "LevelUp" or "Revive".
			component.DefaultClipId = component.GetClipIdByName(this.effectType.ToString());
			NGUITools.AddChild(this.effectLayer, gameObject, false);
		}
	}

	private GameObject effectLayer;

	private PlayerBodyUEffectAction.EffectType effectType;

	public enum EffectType
	{
		LevelUp = 20,
		/// <summary>
		/// Revive takes the next value after LevelUp, which is 21.
		/// </summary>
		Revive
	}
}
