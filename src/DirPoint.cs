/*
 * Destroys its own GameObject when TweenEnd is called.
 */
using UnityEngine;

public class DirPoint : MonoBehaviour 
{
	public void TweenEnd()
	{
		Destroy (this.gameObject);
	}
}
