/*
 * PureMVC command registered under NAME. Execute fetches the registered TipsProxy and switches on
 * the notification's Type string, but its only branch is the default one, so no type leads to
 * further work.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System;
using PrireLin.Managers;
using Config;

public class TipsCommand : SimpleCommand
{
    public static string NAME = "TipsCommand";
    public override void Execute(INotification notification)
    {
        TipsProxy proxy = Facade.RetrieveProxy(TipsProxy.NAME) as TipsProxy;
        string id = notification.Type;
        switch (id)
        {
            default:
                break;
        }
    }
}
