/*
 * Named proxy registered by MapNavigateModule; it stores no data and its OnRegister does nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;

public class MapNavigateProxy : Proxy
{
    public static string NAME = "MapNavigateProxy";
    public MapNavigateProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
    }
}
