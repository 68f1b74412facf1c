/*
 * Scene subtype that exposes a birth position Transform.
 */
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;
using Config;
public class RoleScene : Scene {
	public Transform birthPos;
}
