/*
 * Scene subclass that only exposes a birthPos transform.
 */
using UnityEngine;

public class NPCScene : Scene {

    public Transform birthPos;

}
