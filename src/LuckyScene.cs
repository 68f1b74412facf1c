/*
 * A scene type that adds a birth position transform set in the inspector.
 */
using UnityEngine;

public class LuckyScene : Scene
{
    public Transform birthPos;
}
