/*
 * Scene subclass that adds a birthPos transform reference.
 */
using UnityEngine;
public class ActivityScene : Scene {
	
	public Transform birthPos;
}
