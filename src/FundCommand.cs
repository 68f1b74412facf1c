/*
 * Runs fund requests. It looks up the registered FundProxy and routes by the notification's type,
 * casting the body to a FundTemplate or a FundTemplateReward to match the proxy call.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;

public class FundCommand : SimpleCommand
{
    public static string NAME = "FundCommand";

    public FundCommand()
    {
    }

    public override void Execute(INotification notification)
    {
        FundProxy proxy = Facade.RetrieveProxy(FundProxy.NAME) as FundProxy;
        // The switch uses Type, not Name, since every sender uses FundCommand.NAME as the name; an
        // unknown type does nothing.
        switch (notification.Type)
        {
            case FundNotes.BUY_FUND:
                proxy.buyFund((FundTemplate)notification.Body);
                break;
            case FundNotes.GET_FUND_REWARD:
                proxy.getFundReward((FundTemplateReward)notification.Body);
                break;
            case FundNotes.ONE_KEY_REWARD:
                proxy.oneKeyReward((FundTemplate)notification.Body);
                break;
            case FundNotes.BUY_FUND_CHILID:
                proxy.buyFundChild((FundTemplateReward)notification.Body);
                break;
        }
    }
}
