/*
 * Scene subclass whose only addition is the public Transform birthPos.
 */
using UnityEngine;

public class MedalScene : Scene{
    public Transform birthPos;
}
