/*
 * A Scene subclass that only adds a public birthPos transform.
 */
using UnityEngine;

public class ShopScene : Scene {
    public Transform birthPos;
}
