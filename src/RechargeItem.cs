/*
 * One entry in the recharge list, drawn in one of five modes chosen by _type: the NianKa card, the
 * YueKa card, a FUND entry, a NORMAL recharge tier or the free-amount entry. RechargeView calls
 * Init with an index and a type, InitItem fills the labels and icon from VipManager, FundManager
 * or RechargeManager config, and UpdateItem redraws from the stored values. Clicking the entry
 * opens the free-amount dialog, opens the festival panel for either card, or starts a RechargeRmb
 * payment using the recharge data for _index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;
using PureMVC.Patterns;

public class RechargeItem : MonoBehaviour {
	//领取Label
	public UILabel TitleLab;
	//赠送描述Label
	public UILabel GiftDescLab;
	//充值金额Label
	public UILabel PriceLab;
	//图标
	public UISprite Icon;

    public UISprite diamond;

    public UISprite yearOrMonthImg;

	//充值档次
	private int _index;
    /// <summary>
    /// Values for _type. Init defaults to NORMAL, and each value selects one branch in InitItem and
    /// in OnBuyRecharge.
    /// </summary>
    public const int NORMAL = 1;
    public const int NianKa = 2;
    public const int YueKa = 3;
    public const int Free = 4;
    public const int FUND = 5;
	public int _type;

	/// <summary>
	/// 灰色不可操作
	/// </summary>
	private bool isGray;

	private bool isFreeFirstRender = true;
	private bool isPriceFirstRender = true;
    void Start()
    {
		// Start wires the click handler and adds a press effect that scales the entry to 0.95, but
		// only when the prefab has no UIButtonScale already.
		Pool.GetComponent<UIEventListener>(this.gameObject).onClick = OnBuyRecharge;
        if(gameObject.GetComponent<UIButtonScale>() == null)
        {
            UIButtonScale buttonScale = gameObject.AddComponent<UIButtonScale>();
            buttonScale.hover = Vector3.one;
            buttonScale.pressed = new Vector3(0.95f, 0.95f, 0.95f);
        }
    }

	void OnEnable()
	{
		// Re-enabling the item clears isGray even if the ten-second timer from playFun has not
		// finished.
		isGray = false;
	}

	IEnumerator playFun()
	{
		// Clears isGray ten seconds after a click, and does nothing if isGray was already false
		// when the coroutine started.
		if(isGray)
		{
			yield return new WaitForSeconds(10);
			isGray = false;
		}
	}

	void OnBuyRecharge(GameObject go)
	{
		isGray = true;
		StartCoroutine(playFun());

		switch(_type)
		{
            // Free entries do not pay directly; RechargeMediator toggles FreeRechargeDialog when
            // it receives this notification.
            case Free:
                Facade.Instance.SendNotification(RechargeNotes.SHOW_FREE_RECHARGE_DIALOG);
                break;
            case NianKa:
                // Both card types open the same festival panel with the recharge function id,
                // passing a CloseParam that names the recharge panel's prefab path.
                CloseParam nianKaParam = new CloseParam();
			    nianKaParam.name = "UI/Prefab/Recharge/RechargePanel";
			    ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/FestivalComPanel", true, ((int)RightPopType.RECHARGE).ToString(), (int)OpenFunctionId.RECHARGE, nianKaParam);	
                break;
            case YueKa:
                CloseParam yueKaParam = new CloseParam();
                yueKaParam.name = "UI/Prefab/Recharge/RechargePanel";
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/FestivalComPanel", true, ((int)RightPopType.RECHARGE).ToString(), (int)OpenFunctionId.RECHARGE, yueKaParam);	
                break;
            default:
                // Every other type, including NORMAL and FUND, takes this branch and pays the
                // configured rmb of the recharge data for _index.
                Config.RechargeData data = ManagerTemplate<RechargeManager>.instance.GetRechargeData(_index);
                ManagerTemplate<RechargeManager>.instance.RechargeRmb(data.rmb);
                break;
		}
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="index">档次Index</param>
	public void Init(int index,int type = NORMAL)
	{
		_index = index;
		_type = type;
		InitItem();
        // On the iphoneios engine type, the free-amount entry is hidden after it has been drawn.
        var engine = (Engine)PrireLin.ZALMERIOBaseEngine.instance;
        if (engine.iosType == IOSType.iphoneios && _type == Free)
        {
            gameObject.SetActive(false);
        }
	}

	void InitItem()
	{
        // Shown by default; both card branches and initFund hide it again.
        diamond.gameObject.SetActive(true);
		switch(_type)
		{
            case YueKa:
                diamond.gameObject.SetActive(false);
                TitleLab.gameObject.SetActive(false);
                yearOrMonthImg.gameObject.SetActive(true);
                yearOrMonthImg.spriteName = "JR_cz_wz";
                yearOrMonthImg.MakePixelPerfect();
			    // Card config 1 supplies the YueKa price. The value is in hundredths, so an rmb of
			    // 3000 is displayed as 30.
			    CardConfig yueKa = ManagerTemplate<VipManager>.instance.GetVipCardConfig(1);
				PriceLab.text = PrireLin.Managers.OTManager.Get("recharge_item_rmb", (yueKa.rmb / 100f).ToString());
                Icon.spriteName = "340801";
                GiftDescLab.gameObject.SetActive(true);
                GiftDescLab.text = string.Empty;
                break;
            case NianKa:
                diamond.gameObject.SetActive(false);
                TitleLab.gameObject.SetActive(false);
                yearOrMonthImg.gameObject.SetActive(true);
                yearOrMonthImg.spriteName = "JR_cz_nk";
                yearOrMonthImg.MakePixelPerfect();
                // NianKa uses card config 2, which is also the value of the RechargeItem.NianKa
                // constant.
                CardConfig nianKa = ManagerTemplate<VipManager>.instance.GetVipCardConfig(2);
				PriceLab.text = PrireLin.Managers.OTManager.Get("recharge_item_rmb", (nianKa.rmb / 100f).ToString());
				TitleLab.text = nianKa.activityType;
				Icon.spriteName = "340802";
               
                GiftDescLab.gameObject.SetActive(true);
                GiftDescLab.text = string.Empty;
                break;
            case FUND:
                initFund();
                break;
			case NORMAL:
				InitIndexItem();
				break;
			case Free:
                TitleLab.text = "任意";
				PriceLab.text = string.Empty;
				GiftDescLab.gameObject.SetActive(false);
				Icon.spriteName = "340907";
				break;
		}
		// Runs for every type after the switch, so the icon always matches its sprite's native
		// size.
		Icon.MakePixelPerfect();
	}

	void initFund()
	{
        yearOrMonthImg.gameObject.SetActive(false);
        diamond.gameObject.SetActive(false);
        TitleLab.gameObject.SetActive(true);
        // For FUND entries, _index selects the fund config rather than recharge data.
        Config.CfgGrowFund fund = ManagerTemplate<FundManager>.instance.getCfgGrowFund(_index);
		PriceLab.text = PrireLin.Managers.OTManager.Get("recharge_item_rmb", (fund.cost / 100f).ToString());
		// The square-bracket tags are NGUI color markup placed around the fund name.
		TitleLab.text = "[FB4CF4]" + fund.name + "[-]";
		Icon.spriteName = "6101019";
        GiftDescLab.gameObject.SetActive(true);
        GiftDescLab.text = string.Empty;
	}

	void InitIndexItem()
	{
		Config.RechargeData rechargeData = ManagerTemplate<RechargeManager>.instance.GetRechargeData(_index);

        Config.GiftValue gv = null;
        bool needGizeGift;
        // When IsDouble holds for this tier, the value of firstGiftValue is shown in the gift
        // label; otherwise the label is cleared and hidden.
        if (ManagerTemplate<RechargeManager>.instance.IsDouble(_index))
        {
            needGizeGift = true;
            gv = rechargeData.firstGiftValue;
        }
        else
        {
            needGizeGift = false;
            gv = rechargeData.giftValue;
        }

		Icon.spriteName = rechargeData.resId.ToString();
		Icon.MakePixelPerfect();
		PriceLab.text = PrireLin.Managers.OTManager.Get("recharge_item_rmb",(rechargeData.rmb / 100f).ToString());
		TitleLab.text = rechargeData.yuanbao.ToString();
		if(needGizeGift)
		{
            GiftDescLab.text = PrireLin.Managers.OTManager.Get("recharge_item_gift_value", gv.value.ToString());
			GiftDescLab.gameObject.SetActive(true);
		}
		else
		{
			GiftDescLab.text = string.Empty;
			GiftDescLab.gameObject.SetActive(false);	
		}
	}

	public void UpdateItem()
	{
		// Redraws using the stored _index and _type; RechargeView.UpdatePanel calls this for every
		// item.
		InitItem();
	}
}
