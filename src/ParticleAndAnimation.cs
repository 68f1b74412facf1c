/*
 * Plays every particle system and legacy Animation under this object, inactive ones included,
 * either once (on Start or from the context menu) or looping.
 */
using UnityEngine;

public class ParticleAndAnimation : MonoBehaviour {
	
	void Start()
    {
        PlayOnce();
    }

    [ContextMenu("Play Loop")]
	public void PlayLoop () {
		// The true argument includes inactive children, so their loop settings are changed as
		// well.
		foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) {
			ps.loop = true;
			ps.Play();
		}
		
		foreach (var anim in GetComponentsInChildren<Animation>(true)) {
			anim.wrapMode = WrapMode.Loop;
			anim.Play();
		}
	}
	
	[ContextMenu("Play Once")]
	public void PlayOnce () {
		foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) {
			ps.loop = false;
			ps.Play();
		}
		
		foreach (var anim in GetComponentsInChildren<Animation>(true)) {
			anim.wrapMode = WrapMode.Once;
			anim.Play();
		}
	}
}
