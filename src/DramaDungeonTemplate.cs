/*
 * Drives one drama dungeon card. SetData shows the background, name and career-specific rewards,
 * then marks the card as cleared, open or locked; when the manager reports that a reset is needed,
 * CheckReset fills the reset section. SetDramaOpen toggles the locked overlay and totals the
 * remaining challenges across all layers. CheckReset records whether the reset cost is affordable,
 * and the reset button sends a request only when that check passed. Clicking the card opens the
 * difficulty panel only while it is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PrireLin.Managers;

using NetProtocol;
using Config;

public class DramaDungeonTemplate : MonoBehaviour
{
	public UITexture bgTexture;		
	public UISprite imgPassed;
	public UILabel txtCondition;

	public UILabel txtDungeonName;
	public GrayItem grayItem;
	public GameObject goNotOpened;
	public PhalanxBox phxRewards;  
	public UILabel leftTimeTips;//可挑战次数

	// 重置信息
	public GameObject Reset;
	public GameObject ResetCost;//消耗
	public UIButton btnReset;//重置按钮
	public UILabel txtCost;
	public UISprite imgCost;

	DramaDiffcultyPanel diffPanel;
	DungeonTemplate data;
	bool mIsOpen = false;
	/// <summary>
	/// Set by CheckReset; OnClickReset refuses to send while false.
	/// </summary>
	private bool _costEnough = true;

	public void SetData(DungeonTemplate data)
	{
		this.data = data;
		bgTexture.mainTexture = ManagerTemplate<DungeonsManager>.instance.GetTexture(data.background[0]);
		grayItem.playGray();

		txtDungeonName.text = data.dungeonName;
		// Uses the output entry whose id equals the player's career.
		var list = data.mainOutput.Find(h=>h.id == PlayerManager.me.career).nums;
		phxRewards.Reset(1, list.Count, data.mainOutput.Count);
		for(int i = 0; i < list.Count; i++)
		{
			phxRewards.items[i].GetComponent<CommonItemSlot>().UpdateSlot(list[i]);
			phxRewards.items[i].GetComponent<CommonItemSlot>().border.gameObject.SetActive(false);
		}

		#region 状态判定

		DungeonMainLineLayerResp layerInfo = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(data.dungeonId, data.dungeonLayer); 
		// A non-zero my_time counts as cleared, and a cleared dungeon is always shown as open.
		if (layerInfo != null && layerInfo.my_time != 0) //通关
		{
			imgPassed.gameObject.SetActive(true);
			goNotOpened.SetActive(false);
			SetDramaOpen(true);
		}
		else//没通关
		{
			imgPassed.gameObject.SetActive(false);

			TaskInfo task = ManagerTemplate<TaskManager>.instance.FindMainTask();
			
			if(task != null)
			{
				Taskcfg cfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(task.tid);

				// With a main task, the dungeon opens only when reqMainTask is strictly below the
				// task's mainId and both level checks pass; without one, only the level checks
				// apply.
				if(data.reqMainTask < cfg.mainId && data.reqLevel <= PlayerManager.me.lv && data.innerLevel <= PlayerManager.me.inner_lv)//开启
				{
					SetDramaOpen(true);				
				}else//未开启
				{
					SetDramaOpen(false);
				}
			}
			else
			{
				if(data.reqLevel <= PlayerManager.me.lv && data.innerLevel <= PlayerManager.me.inner_lv)//开启
				{
					SetDramaOpen(true);				
				}else//未开启
				{
					SetDramaOpen(false);
				}
			}
		}

		#endregion

		//重置状态
		Reset.SetActive(false);
		leftTimeTips.gameObject.SetActive(true);
		// CheckReset runs only when the manager reports that a reset is needed, and it may
		// overwrite the tips text set by SetDramaOpen.
		if(!ManagerTemplate<DungeonsManager>.instance.MainDungeonNeedReset(data.dungeonId)) 
		{
			return;
		}	
		CheckReset();
	}

	private void CheckReset()
	{
		Reset.SetActive(true);
		
		string priv = ManagerTemplate<VipManager>.instance.GetVipPrivilege(PlayerManager.me.vip, 21);			
		int vipFree = ManagerTemplate<VipManager>.instance.GetVipFreeTimesByID(priv, data.dungeonId);
		//最大重置次数
		int frequency = 0;//以重置次数
		frequency = ManagerTemplate<DungeonsManager>.instance.GetMainDungeonResetCount(data.dungeonId);	

		// Free resets used up: if some VIP level grants another reset and the player is below it,
		// the button is disabled and the tips name that level (a returned level of 98 picks a
		// separate text). If the player already has that level, reset stays enabled. If no level
		// grants one, the reset section is hidden.
		if(vipFree <= frequency)
		{//VIP重置可重置次数耗完
			int? vip = ManagerTemplate<VipManager>.instance.GetNextDungeonResetVipLevel(PlayerManager.me.vip, 21, data.dungeonId);
			if(vip != null)//可重置
			{
				if(vip != null && PlayerManager.me.vip < vip)
				{//VIP等级达不到，则提示
					Reset.SetActive(false);
					leftTimeTips.gameObject.SetActive(true);
					leftTimeTips.text = ColorConst.colorString07 + ((vip == 98)?"体验VIP可重置":("VIP" + vip + "可重置"));
					btnReset.isEnabled = false;
				}else
				{//可以重置
					leftTimeTips.gameObject.SetActive(false);
					btnReset.isEnabled = true;
				}
			}
			else
			{//不允许重置
				Reset.SetActive(false);
				return;
			}
		}else
		{//vip的重置次数充足
			leftTimeTips.gameObject.SetActive(false);
		}

		//重置有消耗，且重置次数充足
		if(!leftTimeTips.gameObject.activeSelf)
		{
			if(data.resetCost != null && data.resetCost.Count > 0)
			{
				ResetCost.SetActive(true);
				//副本重置花费的处理
				CurNum cost = data.resetCost[(frequency < data.resetCost.Count) ? frequency : (data.resetCost.Count - 1)];
				imgCost.spriteName = CurrencyUtil.P2G(cost.type).ToString();
				if (ManagerTemplate<PlayerManager>.instance.CheckCurrencyEnough(cost))
				{
					txtCost.text = (ColorConst.colorStringA + cost.num);
					_costEnough = true;
				}
				else
				{
					txtCost.text = (ColorConst.colorString07 + cost.num);
					_costEnough = false;
				}
			}
			else
			{
				ResetCost.SetActive(false);
				_costEnough = true;
			}
		}
	}


	// Use this for initialization
	void Start ()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick = OnClickEnter;			
		Pool.GetComponent<UIEventListener>(btnReset).onClick = OnClickReset;
	}

	 void OnClickReset(GameObject go)//重置
    {
		if(!_costEnough)
		{
			TipsManager.ShowTip("消耗不足");
			return;
		}

        DungeonMainLineResetReq req = new DungeonMainLineResetReq();
        req.dungeon = data.dungeonId;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_RESET_REQ, req);
    }

	void OnClickEnter(GameObject go)
	{
		if (!mIsOpen)
		{
			return;
		}
		// Reuses an already open DramaDiffcultyPanel, otherwise shows one, then passes it this
		// card's template.
		diffPanel = (DramaDiffcultyPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Dungeons/DramaDiffcultyPanel");
		if (diffPanel == null)
		{
			diffPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DramaDiffcultyPanel", false, string.Empty, 0, null, 100, false).GetComponent<DramaDiffcultyPanel>();
		}
		if (diffPanel != null)
		{
			diffPanel.SetDungeonData(data);
		}
		
	}


	void SetDramaOpen(bool bOpen)
	{
		if(bOpen)
		{
			mIsOpen = true;
			goNotOpened.SetActive(false);

			int leftTimes = 0;

			long curTime = ManagerTemplate<TimeManager>.instance.CurServerTime() / 1000;

			if (data != null)
			{
				// Sums every layer's allowed enterCount minus used times, adding extra times and
				// extra_times while the window is active. Example: two layers allowing 3 each, one
				// used once, give 5; adding 2 extra allowed and 1 extra used on that layer gives
				// 6.
				List<DungeonTemplate> layers = ManagerTemplate<DungeonsManager>.instance.GetDungeonList(data.dungeonId);
				if (layers != null)
				{
					for (int i = 0; i<layers.Count; i++)
					{
						DungeonMainLineLayerResp info = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(layers[i].dungeonId, layers[i].dungeonLayer);
						int enterCount = 0;
						if (info != null)
						{
							enterCount = info.times;
						}
						int curCount = layers[i].enterCount;

						if(layers[i].mainExtraTimesTime.startTime < curTime && curTime < layers[i].mainExtraTimesTime.endTime)
						{
							if (info != null)
							{
								enterCount += info.extra_times;
							}
							curCount += layers[i].mainExtraTimesTime.times;
						}

						leftTimes += (curCount - enterCount);
					}
				}
			}

			string colorStr = (leftTimes <= 0) ? ColorConst.colorString07 : ColorConst.colorString06;
			leftTimeTips.text = (colorStr + "可挑战次数：" + leftTimes);
		}else
		{
			leftTimeTips.text = string.Empty;
			mIsOpen = false;
			goNotOpened.SetActive(true);
			grayItem.playGray(true);
			// A locked card shows the first ';'-separated segment of passCondition.
			string[] strs = data.passCondition.Split(';');
			if(strs.Length>0)
			{
				txtCondition.text = strs[0];
			}
			else
			{
				txtCondition.text = (string.Empty);
			}
		}
	}
		
	
}
