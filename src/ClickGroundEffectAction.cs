/*
 * After a 0.1-second delay, shows a one-shot click animation at a map position on the map effect
 * layer.
 */
using Config;
using PrireLin;
using UnityEngine;

public class ClickGroundEffectAction : DelayTickOBJ
{
	public ClickGroundEffectAction(Vector3 position) : base(0.1f)
	{
		this.clickPosition = position;
	}

	public override void DelayUpdate()
	{
		// The object leaves the tick list before the effect is built, so the effect is attempted
		// only once.
		ZALMERIOBaseEngine.RemoveTickObject(this);
		GameObject gameObject = Pool.Get("click_effects", ResConfig.MAP_SKILL_EFFECT, null);
		tk2dSpriteAnimator component = gameObject.GetComponent<tk2dSpriteAnimator>();
		tk2dSprite component2 = gameObject.GetComponent<tk2dSprite>();
		component2.SortingOrder = -2;
		GameObject animationPrefab = Pool.GetPrefab("Animation/Effect/click_effects/click_effects_animation") as GameObject;
		// If the animation prefab cannot be loaded, the pooled object is left as the pool returned
		// it: not named, not parented and not played.
		if (animationPrefab != null)
		{
			gameObject.name = "click_effects";
			component.Library = animationPrefab.GetComponent<tk2dSpriteAnimation>();
			component.DefaultClipId = component.Library.GetClipIdByName("click_effects");
			NGUITools.AddChild(ManagerTemplate<MapBuffItemManager>.instance.GetMapEffectLayer(), gameObject, false);
			gameObject.SetActive(true);
			// The click's x and y are kept, but z is replaced with -0.0001. The scale of 25
			// enlarges the sprite.
			gameObject.transform.position = new Vector3(this.clickPosition.x, this.clickPosition.y, -0.0001f);
			gameObject.transform.localScale = new Vector3(25f, 25f, 1f);
			component.PlayFromFrame(0);
		}
	}

	private Vector3 clickPosition;
}
