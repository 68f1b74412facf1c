/*
 * Recharge panel that builds the list of RechargeItem entries, shows a VIP bar, and shows a
 * waiting indicator while a payment is pending. _Init subscribes to SDKManager.PAY_SDK_COMPLETE
 * and _OnDisable unsubscribes. A "recharge_req" event starts a ten-second wait, and any other
 * event hides the indicator. On the iphoneios engine type, the indicator is never shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using StringBuilder = System.Text.StringBuilder;

public class RechargeView : Panel
{
    public ClonePrefab vipBarCP;
    public PoolViewItem items;
    public GameObject nWaitSpr;
    public UIButton vipBack;

	private VipBar vipBar{
		get{
            return vipBarCP.GetObject<VipBar>();
        }
    }

    public void UpdateVipInfo()
    {
        vipBar.UpdateInfo();
    }

    public void SetWaiteSpr(bool isShow)
    {
        nWaitSpr.SetActive(isShow);
    }

    IEnumerator PlayFun()
    {
        IOSType _type = ((Engine)PrireLin.ZALMERIOBaseEngine.instance).getIosType();
        // Skipped when the indicator is already visible, so repeated requests do not start a
        // second ten-second timer.
        if (_type != IOSType.iphoneios && !nWaitSpr.activeSelf)
        {
            nWaitSpr.SetActive(true);
            yield return new WaitForSeconds(10);
            // If no completion event has hidden the indicator within ten seconds, the failure tip
            // is shown.
            LostCharge(nWaitSpr.activeSelf);
        }
        yield return 0;
    }

    void LostCharge(bool isLost = true)
    {
        IOSType _type = ((Engine)PrireLin.ZALMERIOBaseEngine.instance).getIosType();
        if (_type != IOSType.iphoneios)
        {
            if (isLost)
            {
                TipsManager.ShowOTTip("跳转页面失败");
            }
            nWaitSpr.SetActive(false);
        }
    }

    void OpenRecharge(params object[] args)
    {
        string str = args[0] as string;
        if (str == RechargeNotes.RECHARGE_REQ)
        {
            StartCoroutine(PlayFun());
        }
        else
        {
            // A result of "200" hides the indicator silently; any other value also shows the
            // failure tip.
            LostCharge(str != "200");
        }
    }

    protected override void _OnDisable()
    {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, SDKManager.PAY_SDK_COMPLETE, OpenRecharge);
    }

    protected override void _Init()
    {
        ManagerTemplate<VipManager>.instance.isNeedComeBack = false;
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, SDKManager.PAY_SDK_COMPLETE, OpenRecharge);
        // The panel starts with the indicator hidden and no tip shown.
        LostCharge(false);
        Pool.GetComponent<UIEventListener>(vipBack).onClick = OnVipBack;
	    vipBar.Init();
        items.Init();

        // List order: the NianKa card, the YueKa card, one NORMAL item per recharge data entry,
        // then the free-amount entry unless ArbitraryRecharge in the first constant row is 1.
        RechargeItem item = items.Add<RechargeItem>();

        // Card items do not use the index, so -1 is passed.
        item.Init(-1, RechargeItem.NianKa);

        item = items.Add<RechargeItem>();

        item.Init(-1, RechargeItem.YueKa);

        ManagerTemplate<RechargeManager>.instance.GetRechargeDataList().ForEach(e =>{
            item = items.Add<RechargeItem>();
            //初始化数据
            item.Init(e.index);
        });

        if (ConfigDataManage.getInstance().DataConstantTbl.data[0].ArbitraryRecharge != 1)
        {

            item = items.Add<RechargeItem>();
            item.Init(-1, RechargeItem.Free);
        }
        items.Reposition();

        var cfvPaopao = ManagerTemplate<VipManager>.instance.GetVipCardConfig(1);
        var nianKaPaopao = ManagerTemplate<VipManager>.instance.GetVipCardConfig(RechargeItem.NianKa);
    }

    void OnVipBack(GameObject go)
    {
		Facade.Instance.SendNotification("vip_show_panels");	
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClose(GameObject go)
    {
    	Facade.Instance.SendNotification(RechargeNotes.SHOW_PANEL);	
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void UpdatePanel()
    {
        // Casting to UnityEngine.Object applies Unity's null check, so a missing or destroyed
        // VipBar is skipped.
        if(vipBar as UnityEngine.Object)
        {
            vipBar.UpdateInfo();
        }
        items.ForEach<RechargeItem>(e => { e.UpdateItem(); });
    }
}
