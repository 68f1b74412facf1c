/*
 * Scene subclass adding only a public birthPos Transform field.
 */
using UnityEngine;

public class MapNavigateScene : Scene
{
	public Transform birthPos;
}
