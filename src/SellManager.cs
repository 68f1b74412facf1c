/*
 * Loads the auction config table into sellConfigData on init; disposal only runs the base cleanup.
 */
using Config;
using PrireLin;
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;


public class SellManager : ManagerTemplate<SellManager>
{
    public DataAuctionTbl sellConfigData;

	protected override void OnInit()
    {
        sellConfigData = ConfigDataManage.getInstance().DataAuctionTbl;
    }

	protected override void OnDispose ()
	{
        base.OnDispose();
    }
}
