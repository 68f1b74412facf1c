using UnityEngine;


using PureMVC.Interfaces;

using PureMVC.Patterns;




/// <summary>
/// Empty behaviour. Attaching it adds no logic to its object.
/// </summary>
public class OneKeyPickControl : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
