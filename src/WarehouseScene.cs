/*
 * Scene component holding a birth position transform.
 */
using UnityEngine;

public class WarehouseScene : Scene
{
    public Transform birthPos;

}
