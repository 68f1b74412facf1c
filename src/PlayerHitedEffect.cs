/*
 * Plays the hit animation once each time Play is called, and hides its object when the clip
 * completes. A call is ignored when there is no animator or while the "Rolehit" clip is still
 * playing.
 */
using UnityEngine;

public class PlayerHitedEffect : MonoBehaviour
{
    public tk2dSpriteAnimator animationGO;

    public void Play()
    {
        if (animationGO != null&& !animationGO.IsPlaying("Rolehit"))
        {
            this.gameObject.SetActive(true);
            animationGO.Play();
            animationGO.AnimationCompleted = (a, c) => { this.gameObject.SetActive(false); };
        }
    }
}
