/*
 * Shows the continuous-recharge rebate state held by NewActivityManager. Each refresh copies the
 * manager's current response and, when one exists, writes the day counts, rebate percentages,
 * recharged amount and month-day activity window. The recharge and detail buttons both look up the
 * activity config whose id matches that response, so they depend on a refresh having stored it
 * first.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;

/// <summary>
/// 即充即领（邮件）
/// </summary>
public class NewRechargeRebate : NewActivityChild
{
    public UILabel CurrDayLab;
    public UILabel CurrRebateRateLab;
	public UILabel MaxDayLab;
	public UILabel MaxRebateRateLab;
	public UILabel GoldLab;
    public UIButton findDescBtn;
    public UILabel activityTimeLable;
    public UIButton rechargeBtn;

    /// <summary>
    /// Last response taken from NewActivityManager; it stays null until the manager holds one.
    /// </summary>
    private ContinueRechargeInfo resp;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(rechargeBtn).onClick = _OnClickRechargeBtn;
        Pool.GetComponent<UIEventListener>(findDescBtn).onClick = OnShowTip;
    }

    void _OnClickRechargeBtn(GameObject go)
    {
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        // funEx is the key index for the name of the GameObject four levels up the hierarchy, so
        // the prefab must stay nested that deep.
        param.funEx = FestivalComPanel.getKeyIndex(this.transform.parent.transform.parent.parent.parent.gameObject.name).ToString();

        Config.OperateActivityData data = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data.Find((e) =>
        {
            return e.id == resp.activity_id;
        });

        // Opens the panel and function named in the config's button address, passing the
        // CloseParam with the festival panel path and key index.
        ManagerTemplate<UIManager>.instance.ShowUIPanel(data.buttonAddress.panel, true, data.buttonAddress.func,0,param);
    }

    void OnShowTip(GameObject go)
    {
        Config.OperateActivityData data = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data.Find((e) =>
        {
            return e.id == resp.activity_id;
        });
        // Config text marks line breaks as ~n, and these become real newlines before the tip shows
        // under a green title.
        string desc = data.specialDesc.Replace("~n", "\n");
        TextTip.show("[00ff00]详细信息[-]\n\n", desc);
    }

    protected override void OnUpdatePanel()
    {
        // This compares references only; the labels below are rewritten on every refresh whether
        // or not the response changed.
        if (resp != ManagerTemplate<NewActivityManager>.instance.nContiueReInfoResp)
        {
            resp = ManagerTemplate<NewActivityManager>.instance.nContiueReInfoResp;
        }

        if (resp != null)
        {
            CurrDayLab.text = resp.current_day.ToString();
            CurrRebateRateLab.text = resp.current_percent + "%";
            MaxDayLab.text = resp.max_day.ToString();
            MaxRebateRateLab.text = resp.max_percent + "%";
            GoldLab.text = resp.recharge_money.ToString();

            activityTimeLable.text = "活动时间：" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.start_time) + "-" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.end_time);
        }

    }

}
