/*
 * Registers under NAME so MountCommand can retrieve it; OnRegister subscribes to nothing.
 */
using PureMVC.Patterns;
using UnityEngine;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;


public class MountProxy : Proxy
{
    public static string NAME = "MountProxy";

    public MountProxy()
        : base(NAME)
    {

    }
    public override void OnRegister()
    {

    }
}
