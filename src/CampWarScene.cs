/*
 * Scene subclass that adds only a public birthPos transform reference.
 */
using UnityEngine;

public class CampWarScene : Scene
{
	public Transform birthPos;
}
