/*
 * Handles the time-sales tab. The recharge button opens the recharge panel, and
 * UpdateTimeSalesPage creates ten charge-reward units from a template under a grid, once per page
 * instance, then lays them out.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class ActivityTimeSalesPage : ActivityInfoPage
{
    //活动按钮
    public UIButton btnJumpRecharge;
    public GameObject ChargeRewardUnitTemplate;
    public UIGrid ChargeRewardUnitGrid;
    private bool isChargeRewardListBuilt = false;
    private List<ActivityChargeRewardUnit> chargeRewardUnitList = new List<ActivityChargeRewardUnit>();
    protected override void InitInfoPage()
    {
        Pool.GetComponent<UIEventListener>(btnJumpRecharge).onClick = OnClickbtnJumpRecharge;
    }
    private void OnClickbtnJumpRecharge(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel");
    }

    public void UpdateTimeSalesPage()
    {
        // The flag is only set after building, so every call after the first does nothing.
        if (!isChargeRewardListBuilt)
        {
            BuildChargeRewardList();
            isChargeRewardListBuilt = true;
        }
    }

    private void BuildChargeRewardList()
    {
        if (ChargeRewardUnitTemplate != null)
        {
            // The unit count is fixed at ten and does not depend on any config or server data.
            for (int i = 0; i < 10; i++)
            {
                GameObject ga = NGUITools.AddChild(ChargeRewardUnitGrid.gameObject, ChargeRewardUnitTemplate);
                var cmp = ga.GetComponent<ActivityChargeRewardUnit>();
                chargeRewardUnitList.Add(cmp);
            }
            ChargeRewardUnitGrid.Reposition();
        }
    }
}
