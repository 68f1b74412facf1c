/*
 * Base class for waiting tick objects. Update takes Time.deltaTime off delayTime until it reaches
 * zero or below. After that it calls DelayUpdate on every tick until the subclass unregisters.
 */
using UnityEngine;
using PrireLin.Interfaces;

public abstract class DelayTickOBJ : ITickObject
{
    public float delayTime = 0;
    public DelayTickOBJ(float time)
    {
        delayTime = time;
    }

    public abstract void DelayUpdate();

    public void Update()
    {
        if (delayTime <= 0)
        {
            DelayUpdate();
        }
        else
        {
            delayTime -= Time.deltaTime;
        }
    }
}
