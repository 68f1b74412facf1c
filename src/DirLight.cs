/*
 * While enabled, adds a clone of the template as a child every deltaTime seconds, starting one
 * frame after enabling. Disabling stops the spawning.
 */
using UnityEngine;
using System.Collections;

public class DirLight : MonoBehaviour 
{
	public GameObject template;
	public float deltaTime = 0.5f;

	void Start ()
	{
			
	}

	void OnEnable()
	{
		StartCoroutine (LightGoing());
	}

	void OnDisable()
	{
		StopAllCoroutines ();
	}

	IEnumerator LightGoing()
	{
		yield return 0;
		while (true) {
			GameObject go = NGUITools.AddChild (this.gameObject, template);
			go.SetActive (true);
			yield return new WaitForSeconds (deltaTime);
		}
	}
}
