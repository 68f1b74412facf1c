using UnityEngine;

public class SoundWather : MonoBehaviour {

	private AudioSource sound;
	private UISpriteAnimation ani;
	// Use this for initialization
	void Start () {
		ani = GetComponent<UISpriteAnimation>();
		sound = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the object once its AudioSource stops. An object without an AudioSource is
		// never destroyed here.
		if(sound&&(!sound.isPlaying))
			Destroy(gameObject);
	}
}
