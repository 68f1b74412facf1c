/*
 * Destroys its own game object 0.85 seconds after SetGo is called.
 */
using UnityEngine;

public class RareEffectDestroy : MonoBehaviour
{
    public void SetGo()
    {
        Invoke("DelayTime", 0.85f);
    }

    void DelayTime()
    {
        Destroy(gameObject);
    }
}
