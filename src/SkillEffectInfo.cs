/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class SkillEffectInfo : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
