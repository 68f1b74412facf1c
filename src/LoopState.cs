/*
 * Empty placeholder state with no setup or cleanup; every event it receives is logged as invalid
 * and answered with null.
 */
using System;
using PrireLin;
using Object = UnityEngine.Object;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class LoopState : State 
{
    protected override void OnInit(params object[] eventParams)
    {
        
    }

    protected override void OnDispose()
    {
        
    }

    protected override IEventResult OnEvent(string eventName, params object[] eventParams)
    {
        JZLog.LogError("Invalid Event" + eventName);
        return null;        
    }
}
