using UnityEngine;
using Torbedex.Util;

/// <summary>
/// Tips scene that only exposes a spawn transform.
/// </summary>
public class TipsScene : Scene
{
    public Transform birthPos;
}
