using UnityEngine;

public class OriginalAnimatorWathcher : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Returns the object to the pool instead of destroying it, so it can be reused.
	/// </summary>
	public void DestoryAnimaton()
	{
		Pool.Recycle(gameObject);
	}
}
