/*
 * Drives the start page of the slot machine: a cooldown until the next spin, two countdowns for a
 * wing and a mount fashion, the point total and the spin cost. Each time comes from the server
 * state in LuckyRewardManager as an absolute server second. It is turned into remaining seconds
 * against the current server time, shown as hh:mm:ss and decreased once per second. timeSpan
 * exposes the cooldown so the panel can refuse a spin while it is above zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class LuckyMachineStart : MonoBehaviour
{
	private UILabel _txtTime;
	private UILabel _txtRemainTimes;

	private UISprite _imgBtnGray;
	private UILabel _txtStart;

	private LuckyMachineItem _wing;
	private LuckyMachineItem _mount; 
	private UILabel _txtWingRemainTime;
	private UILabel _txtMountRemainTime;

	private UILabel _txtPointLable;//积分
	private UILabel _txtCostLabel;//消耗品数量
	private UISprite _imgCost;//消耗品icon

	private int _timeSpan;
	public int timeSpan{get { return _timeSpan; }}
	
    void Awake()
    {
		_txtTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtTime", true);
		_txtRemainTimes = UIUtil.GetChildByName<UILabel>(gameObject, "txtRemainTimes", true);
		_txtStart = UIUtil.GetChildByName<UILabel>(gameObject, "txtStart", true);
		_imgBtnGray = UIUtil.GetChildByName<UISprite>(gameObject, "imgBtnGray", true);
		
		_wing = UIUtil.GetChildByName<LuckyMachineItem>(gameObject, "wing", true);
		_mount = UIUtil.GetChildByName<LuckyMachineItem>(gameObject, "mount", true);
		_txtWingRemainTime = UIUtil.GetChildByName<UILabel>(_wing.gameObject, "txtWingRemainTime", true);
		_txtMountRemainTime = UIUtil.GetChildByName<UILabel>(_mount.gameObject, "txtMountRemainTime", true);

		_txtPointLable = UIUtil.GetChildByName<UILabel>(gameObject, "lablePoint", true);
		_txtCostLabel = UIUtil.GetChildByName<UILabel>(gameObject, "lableCost", true);
		_imgCost = UIUtil.GetChildByName<UISprite>(gameObject, "costIcon", true);
    }

    public void UpdateInfo()
    {
		// Stopping first keeps repeated UpdateInfo calls from running two copies of each countdown
		// on the same labels.
		StopAllCoroutines();
		StartCoroutine(Timer());
		StartCoroutine(WingTimer());
		StartCoroutine(MountTimer());

		InitPoints();
		InitCost();
    }

    void InitCost()
    {
        //消耗品 type spritename 
        int itemType = ConfigDataManage.getInstance().DataContant.gambleCost.type;
        //消耗品数量
        int itemNum = ConfigDataManage.getInstance().DataContant.gambleCost.num;
        // 当前拥有的物品
        int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(itemType);
        // The cost item's type number doubles as its sprite name.
        _imgCost.spriteName = itemType.ToString();
        // Colour 06 is used when the owned count covers the cost and 07 otherwise; for example, 3
        // owned and 5 needed gives colour 07 and 3/5.
        _txtCostLabel.text = (itemNum <= count ? ColorConst.colorString06 : ColorConst.colorString07) + count + "/" + itemNum;
    }

	public void InitPoints()
    {
        OneArmBanditExchangeInfoResp exchangeResp = ManagerTemplate<LuckyRewardManager>.instance.exchangeResp;
        // Shows 0 until an exchange response has arrived.
        _txtPointLable.text = exchangeResp != null ? exchangeResp.point.ToString() : 0.ToString();
    }
    
	/// <summary>
	/// Cooldown timer; UpdateInfo starts it and it counts timeSpan down to zero.
	/// </summary>
	private IEnumerator Timer()
	{
        OneArmBanditStateResp resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
		// With no state the coroutine ends at once, and _timeSpan keeps whatever it held before.
		if(resp != null)
		{
			int curTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			// resp.time is the server second when spinning is allowed again: 1060 against a
			// current 1000 gives 60, shown as 00:01:00.
			_timeSpan = resp.time - curTime;

			while(_timeSpan > 0)
			{
				// While waiting, the start text is hidden and the gray cover shown; the checks
				// skip redundant SetActive calls on later ticks.
				if(_txtStart.gameObject.activeInHierarchy)
				{
					_txtStart.gameObject.SetActive(false);
				}

				if(!_imgBtnGray.gameObject.activeInHierarchy)
				{
					_imgBtnGray.gameObject.SetActive(true);
				}

				TimeSpan _ts = TimeSpan.FromSeconds(_timeSpan);
				// Only the hour, minute and second components are printed, so whole days in the
				// span do not appear.
				_txtTime.text = string.Format("{0:00}:{1:00}:{2:00}", _ts.Hours, _ts.Minutes, _ts.Seconds);
				_timeSpan--;
				yield return new WaitForSeconds(1.0f);
			}

			// This is also reached at once when the cooldown is already over, so the start text is
			// restored.
			_txtStart.gameObject.SetActive(true);
			_imgBtnGray.gameObject.SetActive(false);
		}
	}

    private IEnumerator WingTimer()
    {
        OneArmBanditStateResp resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        if (resp != null && resp.fashions != null)
        {
            // The wing entry is the first fashion with type 1; MountTimer does the same with type
            // 2.
            var wing = Array.Find(resp.fashions, it => it.type == 1);
            int curTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            // A missing or already expired entry hides the cell, while a null state or fashion
            // list leaves its visibility unchanged.
            if (wing != null && wing.time > curTime)
            {
                _wing.gameObject.SetActive(true);
                var cfg = ManagerTemplate<LuckyRewardManager>.instance.dataOneArmBanditTbl.data.Find(it => it.id == wing.id);
                // Without a matching config row the cell keeps its previous icon and id.
                if (cfg != null)
                {
                    _wing.UpdateInfo(cfg.id, cfg.icon, ConstValue.QualityBG(cfg.quality));
                }

                int wingTimeSpan = wing.time - curTime;
                while (wingTimeSpan > 0)
                {
                    TimeSpan _ts = TimeSpan.FromSeconds(wingTimeSpan);
					_txtWingRemainTime.text = string.Format("{0:00}:{1:00}:{2:00}", _ts.Hours, _ts.Minutes, _ts.Seconds);
                    wingTimeSpan--;
                    yield return new WaitForSeconds(1.0f);
                }

                // The cell is hidden once the countdown reaches zero.
                _wing.gameObject.SetActive(false);
            }
            else
            {
                _wing.gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator MountTimer()
    {
        OneArmBanditStateResp resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        if (resp != null && resp.fashions != null)
        {
            // Same flow as WingTimer, for the fashion of type 2 and the mount cell.
            var mount = Array.Find(resp.fashions, it => it.type == 2);
            int curTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            if (mount != null && mount.time > curTime)
            {
                _mount.gameObject.SetActive(true);
                var cfg = ManagerTemplate<LuckyRewardManager>.instance.dataOneArmBanditTbl.data.Find(it => it.id == mount.id);
                if (cfg != null)
                {
                    _mount.UpdateInfo(cfg.id, cfg.icon, ConstValue.QualityBG(cfg.quality));
                }

                int mountTimeSpan = mount.time - curTime;
                while (mountTimeSpan > 0)
                {
                    TimeSpan _ts = TimeSpan.FromSeconds(mountTimeSpan);
					_txtMountRemainTime.text = string.Format("{0:00}:{1:00}:{2:00}", _ts.Hours, _ts.Minutes, _ts.Seconds);
                    mountTimeSpan--;
                    yield return new WaitForSeconds(1.0f);
                }

                _mount.gameObject.SetActive(false);
            }
            else
            {
                _mount.gameObject.SetActive(false);
            }
        }
    }
}
