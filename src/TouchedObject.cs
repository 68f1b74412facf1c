/*
 * Pairs a touched GameObject with the position of that touch.
 */
using UnityEngine;

public class TouchedObject {
	public GameObject touchTarget;
	public Vector3 touchPosition;
}
