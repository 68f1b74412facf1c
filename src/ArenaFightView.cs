/*
 * Drives the arena duel screen from ArenaManager's shared state. On enable it registers event
 * handlers, fills in both fighters' names, icons, power and HP, and routes on the current fight
 * status. Status 1 sends the ready request, and status 2 locks the scene and plays a pre-fight
 * countdown that ends by sending the same request. Status 3 unlocks the scene and starts a
 * per-second countdown of the remaining time, while status 4 does nothing. Every status event
 * refreshes the info and routes again, and a result event shows resultView after
 * secondsBeforeResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;
using NetProtocol;
using PrireLin.Managers;
public class ArenaFightView : Panel {
	[HideInInspector]
	public const string ICON_HEAD = "J_VS_tx";
	[HideInInspector]
	public const string COUNT_DOWN_HEAD = "J_kz_";
	[HideInInspector]
	public const string READY_SPRITE_NAME = "J_kz_dk1";

	public ItemAndNameUnit testItemAndName;

	public UITexture myIconImg;

	public UITexture oppIconImg;

	public UILabel myNameTxt;

	public UILabel oppNameTxt;

	public UILabel myPowerTxt;

	public UILabel oppPowerTxt;

	public UISlider myHpSlider;

	public UISlider oppHpSlider;

	public UILabel countDownTxt;

    public float readyLastingTime;

	public UISprite countDownBeforeFightImg;

	public ArenaFightResultView resultView;

	public float secondsBeforeResult = 1f;

	protected override void _OnEnable ()
	{
		base._OnEnable ();
		_InitListener ();
		_StartFight ();
    }



    protected override void _OnDisable()
    {
        base._OnDisable();
        _RemoveListener();
    }

	/// <summary>
	/// 开始战斗前的一些准备
	/// </summary>
	private void _StartFight() {
		// Without an opponent or a status, nothing is drawn or routed on enable; later status and
		// target events still reach _UpdateFightInfo and _Routing.
		if ( ManagerTemplate<ArenaManager>.instance.targetPlayerInfo == null
		    || ManagerTemplate<ArenaManager>.instance.nowFightingStatus == null) {
			return;
		}
		_UpdateFightInfo ();
		_Routing ();
	}

	/// <summary>
	/// 竞技场状态路由
	/// </summary>
	private void _Routing() {
		switch (ManagerTemplate<ArenaManager>.instance.nowFightingStatus.nowStatus) {
		case 1:
			_InitReady ();
			break;
		case 2:
			_Prepare ();
			// 准备锁定场景
			ManagerTemplate<PlayerManager>.instance.SceneLock();
			break;
		case 3:
			_FightReady ();
			// 解开场景锁，开始战斗
			ManagerTemplate<PlayerManager>.instance.SceneUnLock();
			break;
		case 4:
			break;
		}
	}

	private void _UpdateFightInfo() {
		_UpdateMyName ();
		_UpdateOppName ();
		
		_UpdateMyIcon ();
		_UpdateOppIcon ();
		
		_UpdateMyPower ();
		_UpdateOppPower ();
		
		_UpdateMyHp ();
		_UpdateOppHp ();
	}

	private void _UpdateMyHp() {
		// The float cast keeps the division fractional: 750 HP of 1000 gives a slider value of
		// 0.75.
		myHpSlider.value = ((float)PlayerManager.me.hp) / PlayerManager.me.hp_lim;
	}

	private void _UpdateOppHp() {
		oppHpSlider.value = ((float)ManagerTemplate<ArenaManager>.instance.targetPlayerInfo.hp) / ManagerTemplate<ArenaManager>.instance.targetPlayerInfo.hp_lim;
	}

	private void _UpdateMyPower() {
		myPowerTxt.text = PlayerManager.me.power.ToString ();
	}

	private void _UpdateOppPower() {
		oppPowerTxt.text = ManagerTemplate<ArenaManager>.instance.targetPlayerInfo.power.ToString ();
	}

	private void _UpdateMyIcon() {
		// The 'as' cast leaves the texture null when the pooled asset is not a Texture.
		myIconImg.mainTexture = Pool.GetPrefab ("UI/Texture/BGTexture/" + ICON_HEAD + PlayerManager.me.career / 100) as Texture;
	}

	private void _UpdateOppIcon() {
		oppIconImg.mainTexture = Pool.GetPrefab("UI/Texture/BGTexture/" + ICON_HEAD + ManagerTemplate<ArenaManager>.instance.targetPlayerInfo.career / 100) as Texture;
	}

	private void _UpdateMyName() {
		// The colour prefix tints only the level, because the NGUI [-] tag closes it and the
		// nickname keeps the label's own colour.
		myNameTxt.text = ColorConst.colorStringC + "Lv" +  PlayerManager.me.lv + "[-]  " + PlayerManager.me.nick_name;
	}

	private void _UpdateOppName() {
		oppNameTxt.text = ColorConst.colorStringC + "Lv" + ManagerTemplate<ArenaManager>.instance.targetPlayerInfo.lv + "  " + ManagerTemplate<ArenaManager>.instance.targetPlayerInfo.nick_name ;
	}

	/// <summary>
	/// 开始战斗前的倒数出场
	/// </summary>
	private void _Prepare() {
		// The text countdown stays hidden while the image countdown plays.
		countDownTxt.gameObject.SetActive (false);
		StartCoroutine (_DoPrepare ());
	}

	/// <summary>
	/// 准备的倒数协程
	/// </summary>
	private IEnumerator _DoPrepare() {
		
		countDownBeforeFightImg.gameObject.SetActive (true);
		
		// Counts down from at most 3. With 5 seconds left it shows J_kz_3, J_kz_2 and J_kz_1 one
		// second apart, and with 2 left only J_kz_2 and J_kz_1. With 0 or fewer it goes straight
		// to the ready sprite.
		for (int i = Mathf.Min(3,ManagerTemplate<ArenaManager>.instance.GetCurrentStatusRestSceonds ()); i > 0 ; i--) {
			countDownBeforeFightImg.spriteName = COUNT_DOWN_HEAD + (i);
			// Resizes the sprite to its new image's native size, since the frames may differ in
			// size.
			countDownBeforeFightImg.MakePixelPerfect ();
			yield return new WaitForSeconds(1f);
		}
		countDownBeforeFightImg.spriteName = READY_SPRITE_NAME;
		countDownBeforeFightImg.MakePixelPerfect ();
		// The ready request goes out once the count ends, and the ready sprite stays up for
		// readyLastingTime before hiding.
		_ChangeStatus ();
		_HideStartFlagAsyn ();
	}

	private void _HideStartFlagAsyn() {
		// The hide is scheduled only while the image is showing, so entering status 3 without a
		// countdown starts no hide coroutine.
		if (countDownBeforeFightImg.gameObject.activeSelf) {
			StartCoroutine(_DoHideStartFlagAsyn());
		}
	}

	private IEnumerator _DoHideStartFlagAsyn() {
		yield return new WaitForSeconds(readyLastingTime);
		countDownBeforeFightImg.gameObject.SetActive(false);
	}
	/// <summary>
	/// 初始化跳转按钮
	/// </summary>
	private void _InitReady() {
		if (ManagerTemplate<ArenaManager>.instance.nowFightingStatus.nowStatus == 1) {
			_ChangeStatus ();
		}
	}

	/// <summary>
	/// 战斗开始
	/// </summary>
	private void _FightReady() {
		if (ManagerTemplate<ArenaManager>.instance.nowFightingStatus.nowStatus == 3) {
			_HideStartFlagAsyn();
			_StartFightCountDown();
			return;
		} 

	}

	/// <summary>
	/// 开始协程倒数
	/// </summary>
	private void _StartFightCountDown() {
		StartCoroutine (_DoFightCountDown ());
	}

	/// <summary>
	/// 战斗倒数的计时器
	/// </summary>
	/// <returns>The fight count down.</returns>
	private IEnumerator _DoFightCountDown() {
		// Ticks once a second for as long as the coroutine runs. In status 4 the label is hidden
		// and the tick is skipped; any other status shows the remaining time.
		while (true) {
			if(ManagerTemplate<ArenaManager>.instance.nowFightingStatus.nowStatus == 4) {
				countDownTxt.gameObject.SetActive(false);
				yield return new WaitForSeconds(1);
				continue;
			} else {
				countDownTxt.gameObject.SetActive(true);
			}
			
			_ShowFightCountDown(ManagerTemplate<ArenaManager>.instance.GetCurrentStatusRestSceonds());
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// 显示战斗倒数
	/// </summary>
	/// <param name="sec">Sec.</param>
	private void _ShowFightCountDown( int sec) {
		if (!countDownTxt.gameObject.activeSelf) {
			countDownTxt.gameObject.SetActive(true);
		}
		// The text reads the remaining seconds from ArenaManager again and formats them as h:m:s.
		countDownTxt.text = ManagerTemplate<TimeManager>.instance.GetCountDown (ManagerTemplate<ArenaManager>.instance.GetCurrentStatusRestSceonds (),"h:m:s");
	}

	private void _OnPlayerInfoChanged(params object[] args) {
		_UpdateMyHp ();
	}
	/// <summary>
	///  注册事件
	/// </summary>
	private void _InitListener() {
		// Each handler added here has a matching removal in _RemoveListener, which _OnDisable
		// calls, so the same delegates come off when the panel closes.
		EventManager.instance.AddEventListener (ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoChanged);
		EventManager.instance.AddEventListener (ManagerTemplate<ArenaManager>.instance, ArenaNotes.ARENA_FIGHT_STATUS_UPDATED, _OnArenaFightingStatusChanged);
		EventManager.instance.AddEventListener (ManagerTemplate<ArenaManager>.instance, ArenaNotes.ARENA_FIGHT_TARGET_UPDATED, _OnTargetPlayerUpdated);
		EventManager.instance.AddEventListener (ManagerTemplate<ArenaManager>.instance, ArenaNotes.ARENA_FIGHT_RESULT_UPDATED, _OnArenaResultUpdated);
	}


	/// <summary>
	/// 反注册事件
	/// </summary>
	private void _RemoveListener() {
		EventManager.instance.RemoveEventListener (ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoChanged);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ArenaManager>.instance, ArenaNotes.ARENA_FIGHT_STATUS_UPDATED, _OnArenaFightingStatusChanged);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ArenaManager>.instance, ArenaNotes.ARENA_FIGHT_TARGET_UPDATED, _OnTargetPlayerUpdated);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ArenaManager>.instance, ArenaNotes.ARENA_FIGHT_RESULT_UPDATED, _OnArenaResultUpdated);
	}

	private void _OnArenaResultUpdated(params object[] args) {
		// args[0] is expected to hold the ArenaFightOverResp; 'as' gives null for any other type.
		ArenaFightOverResp resp =  args [0] as ArenaFightOverResp;
		// Auto attack is cleared as soon as the result arrives, before the delayed panel appears.
		if (FightManager.ENABLE_AUTO_ATK) {
			FightManager.CleanAutoATKState();
		}
		StartCoroutine (_ShowArenaResultDelayly (resp));
	}

	private IEnumerator _ShowArenaResultDelayly(ArenaFightOverResp resp) {
		yield return new WaitForSeconds (secondsBeforeResult);
		// Activated before UpdateContent so the result view's OnEnable hooks its confirm button
		// first.
		resultView.gameObject.SetActive (true);
		resultView.UpdateContent (resp);
	}

	private void _OnArenaFightingStatusChanged(params object[] args) {
		// The info is refreshed only once an opponent is known, but routing runs on every status
		// event.
		if (ManagerTemplate<ArenaManager>.instance.targetPlayerInfo != null) {
			_UpdateFightInfo ();
		}
		_Routing ();
	}

	private void _OnTargetPlayerUpdated(params object[] args) {
		_UpdateFightInfo ();
	}

	private void _ChangeStatus(){
		// Sent both from status 1 and from the end of the status 2 countdown, and the request has
		// no body.
		ProtocolManager.Send(CommandCode.ARENA_FIGHT_READY_REQ, null);
	}

}
