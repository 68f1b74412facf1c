/*
 * Holds the objects and positions recorded at touch down and at touch up.
 */
using UnityEngine;

public class TouchedEx {
	public GameObject downObject;
	public GameObject upObject;
	public Vector3 posDown = Vector3.zero;
	public Vector3 posUp = Vector3.zero;
}
