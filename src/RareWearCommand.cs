using UnityEngine;
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
public class RareWearCommand : SimpleCommand {

    public static string NAME = "RareWearCommand";
    
    /// <summary>
    /// "RARE_WEAR_PRATICE_REQ" trains (the body is the "mode#itemId" string from RareWearProperty);
    /// "RARE_WEAR_INFO_REQ" asks for the armour info (15562).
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
            case RareWearNotes.RARE_WEAR_INFO_REQ:
                (Facade.RetrieveProxy(RareWearProxy.NAME) as RareWearProxy).RareWearInfoReQ();
                break;
        }
    }
}
