/*
 * Returns its GameObject to the pool once a played effect has run long enough, counting Update
 * calls rather than animation time. With flyIndex at 0 the limit comes from the current clip's
 * frame count; otherwise flyIndex itself is the limit.
 */
using UnityEngine;
using PrireLin.Managers;

public class AnimationWathcher : MonoBehaviour {

	public tk2dSpriteAnimator effctAni;

    private int lastFramsIndex = 0;
    private int currentFram = 0;
    public int flyIndex = 0;
    private int flyCount = 0;

    
    void Start()
    {
        if(effctAni == null)
        {
            effctAni = GetComponent<tk2dSpriteAnimator>();
        }
    }

	void Update()
	{
        if (flyIndex == 0)
        {

            if (effctAni == null || effctAni.CurrentClip == null)
            {
                recycle();
            }
            else
            {
                // The limit is worked out once per use and cleared by recycle. A 5-frame clip
                // gives 4, so the object is recycled on the fifth Update.
                lastFramsIndex = lastFramsIndex == 0 ? effctAni.CurrentClip.frames.Length - 1 : lastFramsIndex;
                if (currentFram++ >= lastFramsIndex)
                {
                    recycle();
                }
            }
        }
        else
        {
            if(flyCount >= flyIndex)
            {
                recycle();
            }
            else
            {
                flyCount++;
            }
        }
    }

	void recycle()
	{
        currentFram = 0;
        lastFramsIndex = 0;
        flyCount = 0;
        flyIndex = 0;
		Pool.Recycle(this.gameObject);
	}
}
