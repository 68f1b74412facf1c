/*
 * Adds a birth-position transform to the base Scene type.
 */
using UnityEngine;

public class TipsScene : Scene
{
    public Transform birthPos;
}
