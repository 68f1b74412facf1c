/*
 * Declares a Scene subclass whose only addition is a public birthPos Transform.
 */
using UnityEngine;
using PureMVC.Patterns;
using JsonFx;

public class Social_NewScene : Scene
{
	public Transform birthPos;
}
