/*
 * Shows the prize just won from the server state, styles its name by quality, places its picture
 * and counts down its validity once per second. When the countdown ends it clears the stored
 * reward and asks for the slot panel to be shown again. Both buttons send the reward request: the
 * wear path sets is_change and adds mount or wing fashion requests, and the back path sends
 * default fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;
using Config;

public class LuckyMachineReward : MonoBehaviour
{
	private UILabel _txtValidTime;
	private UILabel _txtReward;
	private UILabel _txtGetPoint;
	private UIButton _btnWear;
	private UIButton _btnBack;
	private TextureAssetLoader _imgReward;
	private double _remainTime;
	public double remainTime { get { return _remainTime; } }
	private CfgOneArmBandit _cfg;
    void Awake()
    {
		_InitReference();
		_InitListener();
    }

	private void _InitReference()
	{
		_txtValidTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtValidTime", true);
		_txtReward = UIUtil.GetChildByName<UILabel>(gameObject, "txtReward", true);
		_txtGetPoint = UIUtil.GetChildByName<UILabel>(gameObject, "txtGetPoint", true);
		_imgReward = UIUtil.GetChildByName<TextureAssetLoader>(gameObject, "imgReward", true);
		_btnWear = UIUtil.GetChildByName<UIButton>(gameObject, "btnWear", true);
		_btnBack = UIUtil.GetChildByName<UIButton>(gameObject, "btnBack", true);
	}

	private void _InitListener()
	{
		UIEventListener.Get(_btnWear.gameObject).onClick = OnClickBtnWear;
		UIEventListener.Get(_btnBack.gameObject).onClick = OnClickBtnBack;
	}

    public void UpdateInfo()
    {
        OneArmBanditStateResp resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        _txtGetPoint.text = "积分 + " + ManagerTemplate<LuckyRewardManager>.instance.dataOneArmBanditTbl.data[0].point;
        if (resp != null && resp.reward > 0)
        {
            var cfg = ManagerTemplate<LuckyRewardManager>.instance.GetRewardByID(resp.reward);
			// The reference check keeps repeated UpdateInfo calls for the same prize from
			// restarting the countdown and reloading the picture.
			if(cfg != null && !object.ReferenceEquals(_cfg, cfg))
			{
				_cfg = cfg;
				_txtReward.text = _cfg.name;

				// Quality 3 gets the yellow gradient, 2 gets purple, and any other value gets
				// blue.
				if(_cfg.quality == 3)
				{
					_txtReward.gradientTop = ConstValue.QUALITY_YELLOW_UP;
					_txtReward.gradientBottom = ConstValue.QUALITY_YELLOW_DOWN;
				}
				else if(_cfg.quality == 2)
				{
					_txtReward.gradientTop = ConstValue.QUALITY_PURPLE_UP;
					_txtReward.gradientBottom = ConstValue.QUALITY_PURPLE_DOWN;
				}
				else
				{
					_txtReward.gradientTop = ConstValue.QUALITY_BLUE_UP;
					_txtReward.gradientBottom = ConstValue.QUALITY_BLUE_DOWN;
				}

				_imgReward.SetAsset(cfg.picture, null);

				var pos = _imgReward.transform.localPosition;
				// A prize with rewardType 2 sits higher (y 84) than other prizes (y -50);
				// OnClickBtnWear handles the same type with mount requests.
				if(_cfg.rewardType == 2)
				{
					pos.y = 84;
				}
				else
				{
					pos.y = -50;
				}

				_imgReward.transform.localPosition = pos;
				_remainTime = _cfg.time;
				// Stops the countdown of any previous prize so only one Timer writes the label.
				StopAllCoroutines();
				StartCoroutine(Timer());
			}
        }
    }

	private IEnumerator Timer()
	{
		while(_remainTime > 0)
		{
			// The post-decrement shows the value before subtracting: a time of 3 shows 3, 2, 1,
			// and the loop then ends at 0.
			_txtValidTime.text = "剩余时间：" + TimeManager.TimeFormat_Full(_remainTime--);
			yield return new WaitForSeconds(1.0f);
		}

		_txtValidTime.text = string.Empty;
        // Clearing the reward keeps the panel's _Start from treating this prize as still pending.
        ManagerTemplate<LuckyRewardManager>.instance.stateResp.reward = 0;
		Facade.Instance.SendNotification("SHOW_LAOHUJI_PABEL");
	}

    private void OnClickBtnWear(GameObject go)
    {
		var pt = new OneArmBanditRewardReq();
		pt.is_change = 1;
		ProtocolManager.Send((int)CSID.ONEARMBANDIT_REWARD_REQ, pt);
		if(_cfg != null)
		{
			if(_cfg.rewardType == 2)
			{
				// A MountInfo status of 0 takes the dismount branch: the willing request is sent,
				// and during a fight the real dismount request with status 0 follows through
				// DelayCallManager. Otherwise, outside a fight, a fashion ride request with status
				// 1 is sent.
				var mountInfo = ManagerTemplate<MountManager>.instance.MountInfo;
				
				//如果坐骑上骑乘，并且未下骑乘，先下骑乘再换装
				if (mountInfo != null && mountInfo.status == 0)
				{
					//下骑乘
					MountUpDownWillingReq upDoWnCmd = new MountUpDownWillingReq();
					upDoWnCmd.oper_type = 1;
					MountUpDownWillingReq upDowmReq = upDoWnCmd;
					ProtocolManager.Send((int)CSID.MOUNT_UP_DOWNCMD_WILLING, upDowmReq);
			
					//战斗中强制下骑乘
					
					if (ManagerTemplate<FightManager>.instance.IsFightingState)
					{
						DelayCallManager.Instance().AddDelay(delegate(object msg) {
							MountUpDownRealReq query = new MountUpDownRealReq();
							query.status = 0;
							ProtocolManager.instance.SendMessage((int)CSID.MOUNT_UP_DOWNCMD_REQ, query);
						}, null, 1, true, false, true);
					}
				}
				else 
				{
					if (!ManagerTemplate<FightManager>.instance.IsFightingState)
					{
						OneArmBanditMountFashionRideReq query = new OneArmBanditMountFashionRideReq();
						query.status = 1;
						var bandMountReq = query;
						
						ProtocolManager.Send((int)CSID.ONEARMBANDIT_MOUNT_FASHIONRIDE_REQ, bandMountReq);
				
					}
				}
				//换装协议
				MountChangeFashionReq mountChangeFashion = new MountChangeFashionReq();
				// This is sent for every mount prize, after whichever dismount or ride requests
				// went out above.
				ProtocolManager.Send((int)CSID.MOUNT_CHANGE_FASHION_REQ, mountChangeFashion);
			}
			else
			{
				WingChangeFashionReq req = new WingChangeFashionReq();
				ProtocolManager.Send((int)CSID.WING_CHANGE_FASHION_REQ, req);
			}
		}

        // The panel is closed whether or not _cfg was set.
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/LuckyReward/LaoHuJi", true);
    }

	private void OnClickBtnBack(GameObject go)
	{
		OneArmBanditRewardReq req = new OneArmBanditRewardReq();
        ProtocolManager.Send((int)CSID.ONEARMBANDIT_REWARD_REQ, req);

        var resp = ManagerTemplate<LuckyRewardManager>.instance.stateResp;
        if (resp != null)
        {
            // Zeroing the local reward means a later start-page refresh will not roll to this
            // prize again.
            resp.reward = 0;
        }

        Facade.Instance.SendNotification("SHOW_LAOHUJI_PABEL", true);
        Facade.Instance.SendNotification("UPDATE_LAOHUJI_NEXT_SHOW_STATE", false);
	}

	void OnDisable()
	{
		// The countdown stops along with the object; _remainTime keeps its value so OnEnable can
		// resume from it.
		StopAllCoroutines();
	}

	void OnEnable()
	{
		// Resumes a countdown that was stopped while the object was disabled.
		if(_cfg != null && _remainTime > 0)
		{
			StartCoroutine(Timer());
		}
	}
}
