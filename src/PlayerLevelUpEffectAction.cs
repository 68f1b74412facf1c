/*
 * On the first Update, removes itself and attaches the pooled "shenji_animation" effect to the
 * given layer, raised 300 units.
 */
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;

public class PlayerLevelUpEffectAction : ITickObject
{
	public PlayerLevelUpEffectAction(GameObject layer)
	{
		this.effectLayer = layer;
	}

	public void Update()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
		GameObject gameObject = Pool.Get("shenji_animation", ResConfig.MAP_SKILL_EFFECT, null);
		tk2dSpriteAnimator component = gameObject.GetComponent<tk2dSpriteAnimator>();
		GameObject animationPrefab;
		if ((animationPrefab = (Pool.GetPrefab("Animation/Effect/shenji_animation") as GameObject)) != null)
		{
			gameObject.name = "shenji_animation";
			component.Library = animationPrefab.GetComponent<tk2dSpriteAnimation>();
			NGUITools.AddChild(this.effectLayer, gameObject, false);
			// The raise is added to whatever local position the object has after it is attached.
			gameObject.transform.localPosition += Vector3.up * 300f;
		}
	}

	private GameObject effectLayer;
}
