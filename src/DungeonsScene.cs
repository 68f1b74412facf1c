/*
 * A Scene subclass that adds only a public Transform field, birthPos.
 */
using UnityEngine;
public class DungeonsScene : Scene 
{
    public Transform birthPos;
}
