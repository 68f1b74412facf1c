/*
 * Scene subclass that exposes a birth position transform for the inspector.
 */
using UnityEngine;

public class GiftScene : Scene {

	public Transform birthPos;
}
