using UnityEngine;
using NetProtocol;

/// <summary>
/// No behaviour yet; both callbacks are empty.
/// </summary>
public class ActivityChargeRewardUnit : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
