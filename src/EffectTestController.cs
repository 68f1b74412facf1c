/*
 * Replays a set of effect objects and particle systems from inspector toggles. Start hides every
 * object in EffectObjList. Setting Reset fires one replay and then clears itself. Turning
 * isLooping on schedules ExcecuteEffect every loopingTime seconds until the flag is turned off
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTestController : MonoBehaviour
{
    public bool Reset = false;

    public bool isLooping = false;
    private bool isLoopStart = false;
    public float loopingTime;

    public List<GameObject> EffectObjList;
    public List<ParticleSystem> ParticleSystemList;

    // Use this for initialization
    void Start()
    {
        foreach (var item in EffectObjList)
        {
            item.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {


        if (Reset == true)
        {
            isLooping = false;
            // Stops any repeat left over from a loop. Since isLooping is now false, the else
            // branch below also runs in this same frame and clears isLoopStart.
            CancelInvoke();
            Reset = false;
            ExcecuteEffect();
        }

        if (isLooping)
        {
            if (!isLoopStart)
            {
                InvokeRepeating("ExcecuteEffect", 0.0f, loopingTime);
                // Latches the flag so that InvokeRepeating is scheduled once per loop instead of
                // on every frame.
                isLoopStart = true;
            }
        }
        else
        {
            isLoopStart = false;
            CancelInvoke();
        }
    }

    void ExcecuteEffect()
    {
        // Turning everything off before turning it back on makes each object get OnDisable and
        // then OnEnable, even if it was already active.
        foreach (var item in EffectObjList)
        {
            item.SetActive(false);
        }
        foreach (var item in EffectObjList)
        {
            item.SetActive(true);
        }
        foreach (var item in ParticleSystemList)
        {
            item.Play();
        }
    }

}
