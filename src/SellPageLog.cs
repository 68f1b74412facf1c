using UnityEngine;

/// <summary>
/// Log tab page with no behaviour of its own.
/// </summary>
public class SellPageLog : UIViewBase
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
