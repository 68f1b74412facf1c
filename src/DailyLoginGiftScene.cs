/*
 * A Scene subclass that only exposes a birthPos transform, set in the editor.
 */
using UnityEngine;

public class DailyLoginGiftScene : Scene
{
    public Transform birthPos;
}
