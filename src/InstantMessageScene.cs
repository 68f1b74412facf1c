/*
 * Holds a birthPos transform reference for the instant-message scene.
 */
using UnityEngine;
using PrireLin.Managers;

public class InstantMessageScene : Scene {
	public Transform birthPos;
	public InstantMessageScene(){}
}
