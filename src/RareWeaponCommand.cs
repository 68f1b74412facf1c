/*
 * Routes rare-weapon request notifications to the registered RareWeaponProxy. Execute fetches the
 * proxy and switches on the notification's Type against RareWeaponNotes constants. For requests
 * that carry data, it casts the Body to the matching NetProtocol request type before passing it
 * on.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class RareWeaponCommand : SimpleCommand
{
    public static string NAME = "RareWeaponCommand";
    public override void Execute(INotification notification)
    {
        // The "as" cast yields null if no proxy is registered under RareWeaponProxy.NAME, so any
        // matching case would then throw on its call.
        RareWeaponProxy RareWeaponproxy = Facade.RetrieveProxy(RareWeaponProxy.NAME) as RareWeaponProxy;

        // Dispatch is on Type, not Name, and a Type with no case falls through without any action.
        switch (notification.Type)
        {
            //神兵瑞兽详情请求
            case RareWeaponNotes.RARE_WEAPON_INFO_REQ:
                RareWeaponproxy.RareWeaponInfoReQ();
                break;
            //神兵瑞兽熔炼请求
            case RareWeaponNotes.RARE_WEAPON_PRATICE_REQ:
                // The Body must be a GodWeaponUpReq; any other body type makes this cast throw.
                RareWeaponproxy.RareWeaponPraticeReQ((NetProtocol.GodWeaponUpReq)notification.Body);
                break;
            //神兵瑞兽激活请求
            case RareWeaponNotes.RARE_WEAPON_ACTIVE_REQ:
                RareWeaponproxy.RareWeaponActiveReQ((NetProtocol.GodWeaponActReq)notification.Body);
                break;
            //神兵瑞兽洗练界面请求
            case RareWeaponNotes.RARE_WEAPON_REFRESH_INFO_REQ:
                RareWeaponproxy.RareWeaponRefreshInfoReQ();
                break;
            //神兵瑞兽洗练请求
            case RareWeaponNotes.RARE_WEAPON_REFRESH_REQ:
                RareWeaponproxy.RareWeaponRefreshReQ((NetProtocol.GodWeaponPracReq)notification.Body);
                break;
            //神兵瑞兽保留属性请求
            case RareWeaponNotes.RARE_WEAPON_REFRESH_KEEP_REQ:
                RareWeaponproxy.RareWeaponKeepReQ((NetProtocol.GodWeaponSaveReq)notification.Body);
                break;
            //神兵瑞兽面板属性请求
            case RareWeaponNotes.RARE_WEAR_INFO_REQ:
                {
                    RareWeaponproxy.RareWeareInfoRale();
                    break;
                }
        }
    }
}
