/*
 * Arena scene that exposes the birthPos transform for other code to read.
 */
using UnityEngine;


public class ArenaScene : Scene {

	public Transform birthPos;
}
