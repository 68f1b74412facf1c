/*
 * Sends a pooled effect back to the pool once its particles have all died, or after 60 frames at
 * most. Liveness is checked every half second, and each return also lowers the map scene's
 * full-screen skill effect count.
 */
using UnityEngine;

public class ParticleRecycler : Recycler {
    private ParticleSystem[] particleSystems;

    float countIndex = 0;

    private float checkInterval = 0.5f;
    private float countdown = 0.5f;


    void Awake()
    {
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    void Update()
    {
        // Counts frames rather than seconds, so at 60 fps the cap comes after about one second.
        countIndex++;
        if (countIndex >= 60)
        {
            clean();
            return;
        }

        countdown -= Time.deltaTime;
        if (countdown < 0)
        {
            countdown = checkInterval;
            // Uses the Component shortcut for a ParticleSystem on this same object; without one,
            // every child system found in Awake must be dead.
            if (particleSystem != null)
            {
                if (!particleSystem.IsAlive(true))
                {
                    clean();
                }
            }
            else
            {
                bool isAllDead = true;
                foreach (var item in particleSystems)
                {
                    if (item.IsAlive(true))
                    {
                        isAllDead = false;
                    }
                }
                if (isAllDead)
                {
                    clean();
                }
            }
        }
    }

    private void clean()
    {
        // Reset so that a reused instance starts a fresh 60-frame count.
        countIndex = 0;

        ManagerTemplate<MapSceneManager>.instance.fullSkillEffectCount--;

        Recycle();
    }
}
