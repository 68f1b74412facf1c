using PrireLin.Managers;
using MQ;
using UnityEngine;


/// <summary>
/// Quest scene; birthPos marks where the player starts.
/// </summary>
public class TaskScene : Scene
{
    public Transform birthPos;
}
