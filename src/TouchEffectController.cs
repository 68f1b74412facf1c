/*
 * Sends its own game object back to Pool through Recycle when OnTouchEffectFinish is invoked.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class TouchEffectController : MonoBehaviour {
	public void OnTouchEffectFinish()
	{
		Pool.Recycle(base.gameObject);
	}
}
