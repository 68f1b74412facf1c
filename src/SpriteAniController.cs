using UnityEngine;

public class SpriteAniController : MonoBehaviour {
	public UISpriteAnimation spriteAni;
	public float repateRate = 1f;
	// Use this for initialization
	void Start () {
		// Restarts the animation every repateRate seconds, with the first restart one interval
		// after Start.
		InvokeRepeating("PlayAni", repateRate, repateRate);
	}
	
	void PlayAni()
	{
		spriteAni.ResetToBeginning();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
