/*
 * Waits until the end of the first frame, then instantiates the Engine prefab from Resources and
 * names the instance "Engine"; the extra yields only delay by a frame each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EngineCreater : MonoBehaviour
{
	void Start ()
	{
		//等待主相机出来
		StartCoroutine(this.DelayStart());
	}
	
	IEnumerator DelayStart()
	{
		yield return new WaitForEndOfFrame();
		
		UnityEngine.Object ro = Resources.Load ("UI/Prefab/AccountLogin/Engine");
		yield return ro;
		GameObject  go = UnityEngine.Object.Instantiate (ro) as GameObject;
		yield return go;
		go.name = "Engine";
	}
}
