/*
 * Routes lucky-draw notifications to LuckyProxy by notification type. Draw and exchange requests
 * carry an int body, and item collection carries a list of LuckyItemTypeNum. Any other type does
 * nothing.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class LuckyCommand : SimpleCommand {
    public static string NAME = "LuckyCommand";

    public override void Execute(INotification notification) {
        LuckyProxy proxy = Facade.RetrieveProxy(LuckyProxy.NAME) as LuckyProxy;
        switch (notification.Type) {
            //请求 -- 抽我
            case "lucky_req":
                // The body is unboxed to int, so a body of any other type throws
                // InvalidCastException.
                proxy.ReqLucky((int)notification.Body);
                break;

            //请求 -- 兑换
            case "lucky_exchage_req":
                proxy.ReqExchange((int)notification.Body);
                break;

            //请求 -- 领取
            case "lucky_get_item":
                proxy.ReqGetItem((List<LuckyItemTypeNum>)notification.Body);
                break;
        }
    }
}
