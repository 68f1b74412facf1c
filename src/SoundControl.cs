/*
 * Plays a looping walk sound while the player's animation controller is in WALK and stops it on
 * IDEL. It reacts only when the status has changed since the last frame.
 */
using UnityEngine;

public class SoundControl: MonoBehaviour 
{
	private AudioClip sound;
	private AudioSource soundSource;
	private PlayerAnimationContoller playerAniCotrol;
	private PlayerAniConifg.actionStatus playerStatus;
	void Start () 
	{
		soundSource = gameObject.GetComponent<AudioSource>();
		playerAniCotrol = gameObject.GetComponent<PlayerAnimationContoller>();
		playerStatus = playerAniCotrol.actionStatus;
	}
	

	void Update () 
	{
		// Comparing with the cached status keeps the clip from restarting every frame. Any other
		// status leaves the sound as it was.
		if(playerStatus!= playerAniCotrol.actionStatus)
		{
			playerStatus = playerAniCotrol.actionStatus;
			if(playerStatus == PlayerAniConifg.actionStatus.WALK)
			{
				sound = Resources.Load<AudioClip>("SoundEffect/obj_2_walk");
				soundSource.clip = sound;
				soundSource.Play();
				soundSource.loop = true;

			}
			if( playerStatus == PlayerAniConifg.actionStatus.IDEL)
			{

				soundSource.Stop();
			}
		}
	}
}
