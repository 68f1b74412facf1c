/*
 * Forwards each fund action to the FundManager singleton, with one method per action that
 * FundCommand calls. The register and remove hooks do nothing, so the proxy holds no state of its
 * own.
 */
using UnityEngine;
using PrireLin.Managers.Helper;
using PureMVC.Patterns;

public class FundProxy : Proxy
{
    public static string NAME = "FundProxy";

    public FundProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    public void buyFund(FundTemplate template)
    {
        ManagerTemplate<FundManager>.instance.buyFund(template);
    }

    public void oneKeyReward(FundTemplate template)
    {
        ManagerTemplate<FundManager>.instance.oneKeyReward(template);
    }
    
    public void getFundReward(FundTemplateReward reward)
    {
        ManagerTemplate<FundManager>.instance.getFundReward(reward);
    }

    public void buyFundChild(FundTemplateReward reward)
    {
        ManagerTemplate<FundManager>.instance.buyFundChild(reward);
    }
}
