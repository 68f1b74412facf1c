using UnityEngine;

public class TweenerWather : MonoBehaviour 
{
	private TweenPosition tween;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Destroys the whole GameObject this component sits on, not only the tween.
	/// </summary>
	public void onTweenFinished()
	{
		Destroy(gameObject);
	}
}
