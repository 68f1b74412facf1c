/*
 * Shows the consecutive-recharge tab. On each refresh it fills tier i's currency option from
 * config i + 1 with that tier's recharge amount. If the manager holds a response, it then shows
 * the player's recharged total and either the activity dates or an ended notice, depending on
 * status. Tier options are created lazily from cpList, and labelList must line up with them by
 * index.
 */
using UnityEngine;

using System.Collections.Generic;

using NetProtocol;
using Config;
using PureMVC.Patterns;

//7.连续充值福利
public class NewContinueRechargeView : NewActivityChild
{
    public UIButton recharge;
    public UISprite backIndex;
    public UILabel date;
    private List<CurrencyOption> _currencyList;
    private List<CurrencyOption> currencyList
    {
        get
        {
            // The list is built on first access and cached, so cpList must be filled before the
            // first refresh.
            if (_currencyList == null)
            {
                _currencyList = new List<CurrencyOption>();
                cpList.ForEach(e => 
                    {
                        _currencyList.Add(e.GetObject<CurrencyOption>(true));
                    });
            }
            return _currencyList;
        }
    }

    //最大金额
    public List<ClonePrefab> cpList;
    public List<UILabel> labelList;

    //累计金额
    public UILabel currentLabel;
    private CurrencyOption currentCurrency
    {
        get
        {
            return currentCP.GetObject<CurrencyOption>(true);
        }
    }
    public ClonePrefab currentCP;

    override protected void OnUpdatePanel()
    {
        date.text = string.Empty;

        // Assigning onClick replaces any earlier handler, so repeated refreshes still open the
        // recharge panel once per click.
        Pool.GetComponent<UIEventListener>(recharge).onClick = e =>
        {
            Facade.Instance.SendNotification("recharge_show_panel");
        };

        ContinueRechargeRewardConfig cfg = null;
        CurrencyParam cp = null;
        for (int i = 0; i < currencyList.Count; i++)
        {
            cfg = ManagerTemplate<NewActivityManager>.instance.GetContinueRechargeRewardConfig(i + 1);
            // A missing tier config leaves that option as it was.
            if (cfg == null)
                continue;

            cp = CurrencyParam.Create("gold", cfg.rechargeMoney);
            cp.valueLabel = labelList[i];
            cp.useMaskColor = true;
            cp.maskColor = Color.green;
            currencyList[i].Init(cp, false, false, false);
        }

        GetContinueRechargeResp resp = ManagerTemplate<NewActivityManager>.instance.continueRechargeResp;

        // Without a response, the date stays empty and the current total is not updated.
        if (resp == null) return;

        cp = CurrencyParam.Create("gold", resp.recharge_money);
        cp.valueLabel = currentLabel;
        cp.useMaskColor = true;
        cp.maskColor = Color.green;
        currentCurrency.Init(cp, false, false, false);
        // Status 1 shows the start and end dates in month-day form; any other status shows the
        // ended notice.
        if (ManagerTemplate<NewActivityManager>.instance.continueRechargeResp.status == 1)
            date.text = "活动时间:" + TimeManager.GetDateBySec(resp.start_time, true, "MM月dd日") + "~" + TimeManager.GetDateBySec(resp.end_time, true, "MM月dd日");
        else
            date.text = "活动已结束";
    }

    string GetIndex(int scale)
    {
        // Maps 1, 2 and 3 to three fixed names and every other value to a fourth.
        if (scale == 1)
        {
            return "KF_TB_44";
        }
        else if (scale == 2)
        {
            return "KF_TB_43";
        }
        else if (scale == 3)
        {
            return "KF_TB_42";
        }
        else
        {
            return "KF_TB_45";
        }
    }


}
