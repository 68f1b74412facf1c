/*
 * Scene subclass exposing one inspector-assigned Transform, birthPos.
 */
using UnityEngine;

using PrireLin.Managers;

public class CheckPlayerScene : Scene
{
    public Transform birthPos;
}
