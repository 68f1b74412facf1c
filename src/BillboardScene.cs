/*
 * Scene type for the ranking board that exposes a birth position.
 */
using UnityEngine;

public class BillboardScene : Scene
{
    public Transform birthPos;

}
