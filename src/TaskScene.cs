/*
 * Scene subclass exposing a birthPos Transform for other code to read.
 */
using PrireLin.Managers;
using UnityEngine;


public class TaskScene : Scene
{
    public Transform birthPos;
}
