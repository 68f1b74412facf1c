/*
 * Scene subclass that exposes a birthPos transform assigned in the editor.
 */
using UnityEngine;

public class RechargeScene : Scene
{
	public Transform birthPos;
}
