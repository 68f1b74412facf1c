/*
 * Recycles its GameObject to the pool, then dispatches SKILL_FLY_EFFECT_DESTORY with the given
 * object as first argument.
 */
using UnityEngine;
using PrireLin.Managers;

public class AnimationWathcherEvent : MonoBehaviour {

	public AnimationWathcherEvent()
	{

	}

    public void destoryEffect(object obj)
    {
        Pool.Recycle(this.gameObject);

        EventManager.instance.DispatchEvent(obj, "SKILL_FLY_EFFECT_DESTORY");
    }

}
