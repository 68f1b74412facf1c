/*
 * Shows one player card on the arena page, used for the local player and for each opponent.
 * UpdateSnapShotBaseInfo stores an opponent's fight entry and sets the rank and whether the
 * challenge button or the engaged tip shows. UpdatePlayerSnapshot fills the name, power and
 * appearance. Clicking the card requests player interaction. Clicking challenge sends the
 * notification chosen by ArenaManager.CalCanChallenge, and the start notification carries the
 * stored fight entry.
 */
using UnityEngine;
using System.Collections.Generic;

using PrireLin.Managers;
using PureMVC.Patterns;

public class ArenaPlayerSnapshot : MonoBehaviour {
	/// <summary>
	/// Player data last passed to UpdatePlayerSnapshot; both click handlers do nothing while it is
	/// null.
	/// </summary>
	private NetProtocol.PlayerAllInfo myPlayerInfo;
	
	/// <summary>
	/// The opponent's fight-list entry, sent as the body of ARENA_START_CHALLENGE.
	/// </summary>
	private NetProtocol.ClashFightList mBaseFightInfo;
	
	public NetProtocol.ClashFightList BaseFightInfo {
		get{
			return mBaseFightInfo;
		}
	}
	
	public UIButton btnPlayer;
	public UIButton btnChallenge;
	public UILabel txtPlayerName;
	public UILabel txtPlayerPower;
	public UILabel txtPlayerRank;
	public RoleEquipView roleview;
	public UILabel engagedTipsTxt;
	/// <summary>
	/// The values match the ints returned by CalCanChallenge; any other value sends nothing.
	/// </summary>
	private enum ChallengeState {
		CAN_CHALLENGE = 1,
		NEED_BUY_VIP = 2,
		NEED_BUY_CHANGE = 3,
		NEED_UP_VIP = 4,
	}
	
	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener>(btnPlayer).onClick = OnClickbtnPlayer;
		Pool.GetComponent<UIEventListener>(btnChallenge).onClick = OnClickbtnChallenge;
	}
	
	void OnClickbtnPlayer(GameObject go)
	{
		if (myPlayerInfo != null) {
			// Clicking your own card does nothing.
			if (myPlayerInfo.id != PlayerManager.me.id) {
				Facade.Instance.SendNotification("TOWN_SHOW_PLAYER_INTERACTION",myPlayerInfo);
			}
		}
	}
	
	void OnClickbtnChallenge(GameObject go)
	{
		//次数和花钱...
		if (myPlayerInfo != null) {
			int state = ArenaManager.instance.CalCanChallenge();
			switch ((ChallengeState)state) {
				case ChallengeState.CAN_CHALLENGE:
					Facade.Instance.SendNotification("ARENA_START_CHALLENGE",mBaseFightInfo);
					break;
				case ChallengeState.NEED_BUY_VIP:
					Facade.Instance.SendNotification("ARENA_NEED_BUY_VIP");
					break;
				case ChallengeState.NEED_BUY_CHANGE:
					Facade.Instance.SendNotification("ARENA_NEED_BUY_CHANCE");
					break;
				case ChallengeState.NEED_UP_VIP:
					Facade.Instance.SendNotification("ARENA_NEED_UP_VIP");
					break;
			}
		}
	}

	//仅更新对手的基础数据
	public void UpdateSnapShotBaseInfo(NetProtocol.ClashFightList baseinfo)
	{
		// Passing the same object again skips the redraw, and a null clears the stored entry
		// without touching the UI.
		if (mBaseFightInfo != baseinfo) {
			mBaseFightInfo = baseinfo;
			if (mBaseFightInfo != null) {
				if (txtPlayerRank != null) {
					txtPlayerRank.text = OTManager.instance.GetOT("ARENA_COMMON_RANK",new string[]{mBaseFightInfo.rank.ToString()});
				}

				// Only STATUS_NORMAL targets show the challenge button; any other status shows
				// engagedTipsTxt in its place.
				if (mBaseFightInfo.status == (int)NetProtocol.CROSS_FIGHT_TARGET_STATUS.STATUS_NORMAL) {
					btnChallenge.gameObject.SetActive(true);
					engagedTipsTxt.gameObject.SetActive(false);
				} else {
					btnChallenge.gameObject.SetActive(false);
					engagedTipsTxt.gameObject.SetActive(true);
				}
			}			
		}
	}

	public void UpdatePlayerSnapshot(NetProtocol.PlayerAllInfo playerinfo)
	{
		// The own-player path always redraws, takes equipment from PlayerManager.PlayerVO and
		// takes the rank from ArenaInfo. Other players redraw only when a different object is
		// passed, and their appearance is built from outlook_property.
		if (playerinfo.id == PlayerManager.me.id) {
			//更新所有信息
			myPlayerInfo = playerinfo;
			if (myPlayerInfo != null) {
				if (txtPlayerName != null) {
					if (playerinfo.id == PlayerManager.me.id) {
						txtPlayerName.text = myPlayerInfo.nick_name;
					} else {
						txtPlayerName.text = myPlayerInfo.nick_name;
					}
				}
				if (txtPlayerPower != null) {
					txtPlayerPower.text = OTManager.instance.GetOT("COMMON_POWER",new string[]{myPlayerInfo.power.ToString()});
				}
				//装备信息
				if (roleview != null) {
					roleview.UpdateEquipView(PlayerManager.PlayerVO);
				}
				//排名 这里和名次一样
				var rank = ArenaManager.instance.ArenaInfo.rank;
				txtPlayerRank.text = OTManager.instance.GetOT("ARENA_COMMON_RANK",new string[]{rank.ToString()});
			}
		} else {
			if (myPlayerInfo != playerinfo) {
				//更新所有信息
				myPlayerInfo = playerinfo;
				if (myPlayerInfo != null) {
					if (txtPlayerName != null) {
						txtPlayerName.text = myPlayerInfo.nick_name;
					}
					if (txtPlayerPower != null) {
						txtPlayerPower.text = OTManager.instance.GetOT("COMMON_POWER",new string[]{myPlayerInfo.power.ToString()});
					}
					//装备信息
					if (roleview != null) {
						// Copies outlook_property into a new list before passing it with career
						// and sex.
						var outlooks = new List<NetProtocol.OutlookPopertyList>(myPlayerInfo.outlook_property);
						roleview.UpdateRoleView(outlooks,myPlayerInfo.career,myPlayerInfo.sex,string.Empty);
					}
				}		
			}
		}

	}
}
