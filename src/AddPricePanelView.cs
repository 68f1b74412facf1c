/*
 * Runs a Unity panel where a guild bids a fraction of its current fund on a manor. SetData stores
 * the manor ID and shows its scene name. OnEnable rereads the fund and resets the slider to zero.
 * The step buttons and slider change the fraction and refresh the price label. Confirm checks the
 * stage and price, sends an APPLY_AREA_FIGHT notification, then hides the panel.
 */
using NetProtocol;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class AddPricePanelView : UIViewBase
{
	public UIButton BtnComfirm;

	public UIButton BtnNext;

	public UIButton BtnPre;

	public UILabel txtPrice;

	public UILabel txtName;

	public UILabel txtCurFund;

	public UISlider SliderPrice;

	private int manorID = 0;

	private long CurGuildCoin = 0;

	public AddPricePanelView ():base ()
	{
	}

	private void Awake()
	{
		Pool.GetComponent<UIEventListener>(BtnComfirm).onClick = this.OnClickConfirm;
		Pool.GetComponent<UIEventListener>(BtnNext).onClick = this.OnClickNext;
		Pool.GetComponent<UIEventListener>(BtnPre).onClick = this.OnClickPre;
	}

	private void OnEnable()
	{ 
		CurGuildCoin = ManagerTemplate<GuildManager>.instance.guildInfo.cur_fund_value;
		if(SliderPrice != null)
		{
			SliderPrice.value = 0;
			UpdatePrice();
		}
		txtCurFund.text = this.CurGuildCoin.ToString() + string.Empty;
	}

	private void OnClickClose()
	{
        this.gameObject.SetActive(false);
	}

	private void OnClickPre(GameObject go)
	{ 
		if(CurGuildCoin == 0)
		{
			SliderPrice.value = 0f;
			TipsManager.ShowOTTip("guild_no_fund");
			return;
		}
		// Steps down by 0.1 and pins to 0 near the bottom, so the value never goes negative.
		if(SliderPrice.value > 0.1f)
		{
			SliderPrice.value -= 0.1f;
		}
		else
		{
			SliderPrice.value = 0f;
		}
		UpdatePrice();
	}

	private void OnClickNext(GameObject go)
	{
		if(CurGuildCoin == 0)
		{
			SliderPrice.value = 0f;
			TipsManager.ShowOTTip("guild_no_fund");
			return;
		}
		if(SliderPrice.value < 0.9f)
		{
			SliderPrice.value += 0.1f;
		}
		else
		{
			SliderPrice.value = 1;
		}
		UpdatePrice();
	}

	private void OnClickConfirm(GameObject go)
	{
		if(ManagerTemplate<GuildManager>.instance.manorStageInfo.stage != 1)
		{
			TipsManager.ShowOTTip("guild_apply_time_error");
			return;
		}
		// The product is truncated, so a fund of 5 at 0.1 gives 0.5, which becomes 0 and is
		// rejected.
		if((int)(CurGuildCoin*SliderPrice.value) <= 0)
		{
			TipsManager.ShowTip(5005);
			return;
		}
		ApplyFightAreaObj info = new ApplyFightAreaObj();
		info.price = (int)(CurGuildCoin*SliderPrice.value); 
		info.manorID = manorID;
		Facade.Instance.SendNotification(GuildCommand.NAME, info,"APPLY_AREA_FIGHT");
		this.OnClickClose();
	}

	public void OnSliderChange()
	{
		// With no fund the slider is forced back to 0 before the label refreshes.
		if(CurGuildCoin == 0)
		{
			SliderPrice.value = 0f;
			TipsManager.ShowOTTip("guild_no_fund");
		}
		UpdatePrice();
	}

	private void UpdatePrice()
	{ 
		// For example, fund 1234 at 0.3 gives 370.2, shown as "370".
		txtPrice.text = ((long)(CurGuildCoin * SliderPrice.value)).ToString() + string.Empty;
	}

	public void SetData(ManorInfo manorInfo)
	{ 
		this.manorID = manorInfo.manor_id;
		// The displayed name comes from the scene that the manor's area info points to.
		GuildAreaInfo areaInfo = ManagerTemplate<GuildManager>.instance.GetGuildAreaInfo(manorInfo.manor_id);
		SceneTemplate info = ManagerTemplate<MapSceneManager>.instance.getMapInfo(areaInfo.sceneId);
		txtName.text = info.sceneName;
	}
}
