using UnityEngine;

/// <summary>
/// Caches the sprite animation in Start; nothing in this class uses it afterwards.
/// </summary>
public class NGUIAnimationWather : MonoBehaviour {
	public bool isDestory;

	private UISpriteAnimation ani;

	// Use this for initialization
	void Start () {
		ani = GetComponent<UISpriteAnimation>();
	}
	// Update is called once per frame
	void Update () {
	}
}
