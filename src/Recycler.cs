/*
 * Base for pooled objects; Recycle hands this GameObject to Pool.
 */
using UnityEngine;

public class Recycler : MonoBehaviour {

	[System.NonSerialized]
	public bool isPooled = false;

	protected void Recycle () {
		
		Pool.Recycle (gameObject, false);
	}
}
