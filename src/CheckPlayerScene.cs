using UnityEngine;

using PrireLin.Managers;
using game_config;

/// <summary>
/// Scene holding the spawn point transform.
/// </summary>
public class CheckPlayerScene : Scene
{
    public Transform birthPos;
}
