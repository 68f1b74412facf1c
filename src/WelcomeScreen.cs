/*
 * Waits one frame after Start, then begins loading the AccountLogin scene asynchronously and keeps
 * the operation in async.
 */
using UnityEngine;
using System.Collections;

public class WelcomeScreen : MonoBehaviour {

    private AsyncOperation async = null;
	// Use this for initialization
	void Awake()
    {
    }

	void Start () {
        StartCoroutine(this.LoadStartScene());
	}

	IEnumerator LoadStartScene()
	{
        yield return null;
        async = Application.LoadLevelAsync("AccountLogin");
        yield return null;
	}
}
