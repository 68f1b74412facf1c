/*
 * A scene type whose only addition is a birth position transform.
 */
using UnityEngine;

public class BackPackScene : Scene{
    public Transform birthPos;
}
