using UnityEngine;
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
public class RareWearCommand : SimpleCommand {

    public static string NAME = "RareWearCommand";
    
    /// <summary>
    /// Only "RARE_WEAR_PRATICE_REQ" is handled; the body is the "mode#itemId" string from
    /// RareWearProperty.
    /// </summary>
    public override void Execute(INotification notification)
    {
		
        RareWeaponProxy proxy = Facade.RetrieveProxy(RareWeaponProxy.NAME) as RareWeaponProxy;
		
        switch (notification.Type)
        {
            case "RARE_WEAR_PRATICE_REQ":
            {
                string str = (string)notification.Body;
                proxy.ParticeRareWear(str);
            }
            break;
        }
    }
}
