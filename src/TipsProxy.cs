/*
 * Empty PureMVC proxy registered under NAME, so TipsCommand and TipsModule can retrieve and remove
 * it.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using Config;

public class TipsProxy : Proxy
{
    public new static string NAME = "TipsProxy";

    public TipsProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
    }
}
