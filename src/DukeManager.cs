/*
 * Holds the duke feature's client state: the level and skill tables, the reward count and refresh
 * time, and the buff choice sent by the server. OnInit loads the tables, subscribes to the
 * reward-time and buff-switch responses, and listens for events that may change red-point
 * eligibility. The red point is shown when the feature is open and either rewards remain or the
 * next level's currency, item and player-level costs are all met. OnDispose removes the same
 * listeners.
 */
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;

	public class DukeManager : ManagerTemplate<DukeManager>
	{
		public DataDukeTbl dukeTbl;
		public DataDukeSkillTbl dukeSkillTbl;

		public short tmpChoosedDukeLevel;
		public short DukeLevel{ get { return PlayerManager.me.duke_lv; } }

		private byte curRewardTime = 0;
		public byte CurRewardTime { get { return curRewardTime; } }
		private int nextRefreshTimeSec = 0;
		public int NextRefreshTimeSec { get { return nextRefreshTimeSec; } }
		private bool isShowRedPoint = false;
		public bool IsShowRedPoint { get { return isShowRedPoint; } }
		
		private int nextSwtichBuffTime= 0;
		public int NextSwtichBuffTime { get { return nextSwtichBuffTime; } }
		private int curChoosedBuffid = 0;
		public int CurChoosedBuffid { get { return curChoosedBuffid; } }
		/// <summary>
		/// Equals the number of rows in the duke table, not the largest level value found in it.
		/// </summary>
		private int maxDukeLevel;
		
		public int MaxDukeLevel
		{
		    get { return maxDukeLevel; }
		}

		protected override void OnInit()
		{
		    // dukeTbl must be set before registerGameEventNotify, which iterates its rows.
		    dukeTbl = ConfigDataManage.getInstance().DataDukeTbl;
		    maxDukeLevel = dukeTbl.data.Count;
			registerGameEventNotify();
			dukeSkillTbl = ConfigDataManage.getInstance().DataDukeSkillTbl;
			
			ProtocolManager.instance.AddProtocolListent(CommandCode.DUKE_REWARD_TIMES_RESP, OnGetDukeRewardTime);
			ProtocolManager.instance.AddProtocolListent(CommandCode.DUKE_SWITCH_BUFF_RESP, OnSwtichBuff);
			
			EventManager.instance.AddEventListener(EventManager.instance, "REFRESH_REDPOINT_DUKE", _OnRefreshRedPoint);
			EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnRefreshRedPoint);
			EventManager.instance.AddEventListener(DukeManager.instance, "UPDATE_PLAYER_INFO", _OnRefreshRedPoint);
		}

		protected override void OnDispose()
		{
			ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUKE_REWARD_TIMES_RESP, OnGetDukeRewardTime);
			ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUKE_SWITCH_BUFF_RESP, OnSwtichBuff);
			
			EventManager.instance.RemoveEventListener(EventManager.instance, "REFRESH_REDPOINT_DUKE", _OnRefreshRedPoint);
			EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnRefreshRedPoint);
			EventManager.instance.RemoveEventListener(DukeManager.instance, "UPDATE_PLAYER_INFO", _OnRefreshRedPoint);
		}

		/// <summary>
		/// Watches every currency that appears in any level's cost, plus player level, under
		/// UPDATE_PLAYER_INFO on this manager. That is the event OnInit binds to
		/// _OnRefreshRedPoint.
		/// </summary>
		public void registerGameEventNotify()
		{
			var notify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
			for (int i = 0; i < dukeTbl.data.Count; ++i)
			{
				var data = dukeTbl.data[i];
				data.costCurrency.ForEach( (e) => 
				{
					notify.addIntProp (PlayerManager.instance.toPlayerPropertyType(e.currency));
				});
			}
			notify.addIntProp(PlayerProperty.IntPropertyUpdateType.lv);
			PlayerManager.instance.addGameEventNotify (notify);
		}

		private void OnGetDukeRewardTime(params object[] args)
		{
			// The payload is read from args[1]; any other type yields null and the response is
			// ignored.
			NetProtocol.DukeRewardTimesResp axe = args[1] as NetProtocol.DukeRewardTimesResp;
			if (axe != null)
			{
				curRewardTime = axe.times;
				nextRefreshTimeSec = axe.refresh_sec;
				
				EventManager.instance.DispatchEvent(EventManager.instance, "REFRESH_CHOOSED_DUKE", new object[]{ PlayerManager.me.duke_lv, false});
				_OnRefreshRedPoint();
			}
		}
		
		public CfgDukeSkill GetDukeSkill(int dukeId)
		{
			return dukeSkillTbl.data.Find((e)=>{ return e.id == dukeId;});
		}

		public CfgDuke GetDuke(int id)
		{
			// Matches on level, not id, so it returns the same result as GetDukeCfgByLevel, or
			// null when no row matches.
			return dukeTbl.data.Find((e)=>{ return e.level == id;});
		}
		
		private void OnSwtichBuff(params object[] args)
		{
			NetProtocol.DukeSwitchBuffResp axe = args[1] as NetProtocol.DukeSwitchBuffResp;
			if (axe != null)
			{
				nextSwtichBuffTime = axe.cd;
				curChoosedBuffid = axe.buff_id;
				Facade.Instance.SendNotification("RefreshDukeBuff", axe.buff_id);
			}
		}
		
		private void _OnRefreshRedPoint(params object [] args)
		{
			
			bool tmpbool = isRedPointShow();
			RedPointManager.instance.updateRedPoint ("ROLE_DUKE", tmpbool ? 1 : 0);
		}

		/// <summary>
		/// When the feature is not open this returns false and leaves isShowRedPoint at its
		/// previous value.
		/// </summary>
		private bool isRedPointShow()
		{
			bool result = false;
			if (PlayerManager.instance.isOpenUI ((int)UIOpenControl_SysId_Menu.duke))
			{
				if (curRewardTime > 0)
				{
					result = true;
				}
				else
				{
					result = canLevelUp();
				}
				isShowRedPoint = result;
			}	 
			return result;
			
		}

	    public bool CanLevelUp
	    {
	        get {return canLevelUp(); }
	    }

	    private bool canLevelUp()
		{
			bool res = true;
			// The config for the next level decides. At the highest level Find returns null and
			// the result is false. Example: a cost of 500 of a currency with only 400 held makes
			// it false.
			var cfg = GetDukeCfgByLevel((short)(DukeLevel + 1));
			if (cfg != null) {
				cfg.costCurrency.ForEach ((e) => {
					if (PlayerManager.instance.GetPlayerMoney (e.currency) < e.value)
						res = false;
				});
				cfg.costGoods.ForEach((e)=>{
					if(ItemManager.instance.SpecifyItemCount(e.goodsId) < e.number)
						res = false;
				});
				if (PlayerManager.me.lv < cfg.needPlayerLv)
					res = false;				
			}
				else
					res = false;
			return res;
		}

		public CfgDuke GetDukeCfgByLevel(short level)
		{
			return dukeTbl.data.Find((e)=>{return e.level == level;});
		}


		public List<DukeAttr> GetDukeAttrList(CfgDuke cfg)
		{
			// Returns the attribute list of the first entry whose career matches the player's, or
			// null if none does.
			foreach (var data in cfg.attr) 
			{
				if(data.career == PlayerManager.me.career)
					return data.addAttr;
			}
			return null;
		}
	}
