/*
 * Sends its own game object back to Pool through Recycle when OnTweenFinish is invoked.
 */
using UnityEngine;

public class TweenAniController : MonoBehaviour {

    public void OnTweenFinish()
    {
        Pool.Recycle(gameObject);
    }
}
