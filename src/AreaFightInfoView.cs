/*
 * Overlay for a manor battle scene, showing each side's guild, the statue health bars and the
 * stage countdown; once the fight ends, it shows box timers for the manor the player's guild
 * holds. Data comes from GuildWarFightInfoResp, which GetFightInfo loads lazily from GuildManager,
 * and from GuildManager's stage and HP info. Events registered in _OnEnable push HP and scene
 * changes, while Update redraws timers and statue names every eleventh frame. A static instance is
 * kept from _Awake until _OnDestroy.
 */
using PrireLin.Managers;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using PureMVC.Interfaces;
using System;
using Config;

public class AreaFightInfoView : Panel
{
    /// <summary>
    /// Set in _Awake and cleared in _OnDestroy, so Instance returns null when no view exists.
    /// </summary>
    private static AreaFightInfoView gInstance;
    public UIButton BtnClose;
    public TweenPosition tweener;
    public TweenPosition tweener_other;
    public UILabel txtHasTime;
    public UILabel MyBloodText;
    public UILabel OtherBloodText;
    public UILabel MyGuildName;
    public UILabel OtherGuildName;
    public UISprite MyGuildSprite;
    public UISprite OtherGuildSprite;
    public UIProgressBar MyBloodBar;
    public UIProgressBar OtherBloodBar;
    //血量信息
    public GameObject BloodInfo;
    //宝箱信息
    public GameObject BoxInfo;
    public UILabel leftTime;
    public UILabel nextWaveTime;
    /// <summary>
    /// True when the hero has a buff of type 53. It decides which side counts as "my" side in the
    /// name and HP widgets.
    /// </summary>
    private bool mIsMeAttack;
    private GuildWarFightInfoResp mGuildWarFightInfoResp;
    private GuildManorInfoResp cacheGuildManorInfoResp;
    /// <summary>
    /// Tracks whether the panel is slid out; OnClickBtn flips it and _Init resets it to true.
    /// </summary>
    private bool isShow = true;
    /// <summary>
    /// Frame countdown for Update, which explains the cycle.
    /// </summary>
    int mDelayIndex = 10;

	public static AreaFightInfoView Instance()
	{
		return AreaFightInfoView.gInstance;
	}

	public void RefreshGuildWarFightInfoResp(GuildWarFightInfoResp data)
	{
		this.SetFightInfo(data);
		// With no attacking guild id, the attacker's name is replaced by a fixed literal, so the
		// name widgets and statue labels still have text.
		if (this.GetFightInfo() != null && this.GetFightInfo().attack_guild == 0L)
		{
			this.GetFightInfo().attack_guild_name = "进攻方";
		}
		// The side flag must be set before UpdateGuildInfo and OnUpdateBloodView run, because both
		// read it.
		this.mIsMeAttack = PlayerManager.heroVO.buffVO.hasBuffByType(53L);
		this.UpdateGuildInfo();
		this.OnUpdateBloodView(new object[0]);
	}

	public void ShowQuitPanel()
	{
		GameObject panelObj = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Common/ComfirmPanel", true, string.Empty, 0, null, 100, false);
		if (panelObj != null)
		{
			ComfirmPanel comfirmPanel = panelObj.GetComponent<ComfirmPanel>();
			if (comfirmPanel != null)
			{
				comfirmPanel._FunPanel("你要离开领地战吗？");
				// Cancel only closes the confirm panel, while confirm sends
				// DUNGEONS_BOSSHOME_LEAVE.
				comfirmPanel.OnCancelClicked = new Action(this.OnClickCancel);
				comfirmPanel.OnComfirmClicked = new Action(this.OnClickOK);
			}
		}
	}

	protected override void _Awake()
	{
		AreaFightInfoView.gInstance = this;
	}

	protected override void _FirstInit()
	{
		UIEventListener.Get(this.BtnClose.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickBtn);
	}

	protected override void _Init()
	{
		this.isShow = true;
		// The tweens stay off until the first toggle, so they do not play when the panel opens.
		this.tweener.enabled = false;
		this.tweener_other.enabled = false;
	}

	protected override void _OnEnable()
	{
		EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", new EventListener(this.OnStageChanged), false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_AREA_FIGHT_BLOOD_VIEW", new EventListener(this.OnUpdateBloodView), false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", new EventListener(this.OnSceneChange), false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "SHOW_BY_BUFFCLICK", new EventListener(this.OnShowView), false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "HIDE_BY_BUFFCLICK", new EventListener(this.OnHideView), false, false);
	}

	protected override void _OnDisable()
	{
		// Mirrors every registration in _OnEnable, so a disabled panel gets none of these events.
		EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", new EventListener(this.OnStageChanged));
		EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_AREA_FIGHT_BLOOD_VIEW", new EventListener(this.OnUpdateBloodView));
		EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", new EventListener(this.OnSceneChange));
		EventManager.instance.RemoveEventListener(EventManager.instance, "SHOW_BY_BUFFCLICK", new EventListener(this.OnShowView));
		EventManager.instance.RemoveEventListener(EventManager.instance, "HIDE_BY_BUFFCLICK", new EventListener(this.OnHideView));
	}

	private void Update()
	{
		// Starting from 10, each frame decrements the counter toward 0 and returns. The frame that
		// finds 0 resets it and updates, so the timers refresh once every 11 frames.
		if (this.mDelayIndex > 0)
		{
			this.mDelayIndex--;
			return;
		}
		this.mDelayIndex = 10;
		this.UpdateTimeInfo();
	}

	protected override void _OnDestroy()
	{
		AreaFightInfoView.gInstance = null;
	}

	private void SetFightInfo(GuildWarFightInfoResp value)
	{
		this.mGuildWarFightInfoResp = value;
		if (this.mGuildWarFightInfoResp != null)
		{
			// Enabling or disabling this component also starts or stops Update, so null data halts
			// the timer refresh.
			base.enabled = true;
			return;
		}
		base.enabled = false;
		DaltaVo.LogError("Can not get GuildWarFightInfoResp , data error!!!", string.Empty);
	}

	private GuildWarFightInfoResp GetFightInfo()
	{
		// On a miss, it reads GuildManager's copy and runs RefreshGuildWarFightInfoResp. The
		// GetFightInfo calls inside that method then find the field already set, so they do not
		// recurse further.
		if (this.mGuildWarFightInfoResp == null)
		{
			this.mGuildWarFightInfoResp = ManagerTemplate<GuildManager>.instance.guildWarFightInfoResp;
			if (this.mGuildWarFightInfoResp != null)
			{
				this.RefreshGuildWarFightInfoResp(this.mGuildWarFightInfoResp);
			}
		}
		return this.mGuildWarFightInfoResp;
	}

	private void OnClickCancel()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Common/ComfirmPanel", true);
	}

	private void OnClickOK()
	{
		Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");
	}

	private GuildManorStageResp GetCurActivityStageInfo()
	{
		if (ManagerTemplate<GuildManager>.instance == null)
		{
			return null;
		}
		return ManagerTemplate<GuildManager>.instance.manorStageInfo;
	}

	private void OnStageChanged(params object[] args)
	{
		if (ManagerTemplate<GuildManager>.instance.IsManorWarEnd)
		{
		}
	}

	private void OnSceneChange(params object[] args)
	{
		// The panel stays open only in scenes of sceneType 5; entering any other scene closes it.
		if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType != 5)
		{
			this.CloseSelf();
		}
	}

	private void CloseSelf()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/AreaFightInfoView", true);
	}

	private void OnClickBtn(GameObject go)
	{
		this.isShow = !this.isShow;
		// When hidden, the toggle button turns 180 degrees about Y. Both tweens play forward when
		// hiding and in reverse when showing.
		Vector3 angles = (!this.isShow) ? new Vector3(0f, 180f, 0f) : Vector3.zero;
		this.BtnClose.transform.localEulerAngles = angles;
		this.tweener.enabled = true;
		this.tweener.Play(!this.isShow);
		this.tweener_other.enabled = true;
		this.tweener_other.Play(!this.isShow);
	}

	private void OnShowView(params object[] args)
	{
		// Both buff-click events toggle through OnClickBtn, so the resulting state depends on
		// isShow at that moment.
		this.OnClickBtn(base.gameObject);
	}

	private void OnHideView(params object[] args)
	{
		this.OnClickBtn(base.gameObject);
	}

	private string GetTimeColor(long leftTime)
	{
		// Under 60 seconds left, the time uses colorString07, otherwise colorString06; 59 and 60
		// fall on either side.
		if (leftTime < 60L)
		{
			return ColorConst.colorString07;
		}
		return ColorConst.colorString06;
	}

	private void ShowBoxInfo()
	{
		if (this.IsEndState())
		{
			this.cacheGuildManorInfoResp = ManagerTemplate<GuildManager>.instance.mGMIR;
			if (this.cacheGuildManorInfoResp != null && ManagerTemplate<GuildManager>.instance.guildInfo != null && ManagerTemplate<GuildManager>.instance.guildInfo.id != 0L)
			{
				long captureTime = 0L;
				short manor_id = 0;
				// Scans all manors for the one whose master is the player's guild. If several
				// match, the last one wins; if none match, manor_id and captureTime stay 0.
				for (int i = 0; i < this.cacheGuildManorInfoResp.manor_info.Length; i++)
				{
					if (this.cacheGuildManorInfoResp.manor_info[i].master.guildid == ManagerTemplate<GuildManager>.instance.guildInfo.id)
					{
						captureTime = this.cacheGuildManorInfoResp.manor_info[i].capture_time;
						manor_id = this.cacheGuildManorInfoResp.manor_info[i].manor_id;
					}
				}
				GuildAreaInfo guildAreaInfo = ManagerTemplate<GuildManager>.instance.GetGuildAreaInfo(manor_id);
				if (guildAreaInfo != null)
				{
					// Seconds since capture, measured on server time.
					long passedTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - captureTime;
					this.leftTime.text = ColorConst.colorString06 + TimeTool.GetTimeStr(guildAreaInfo.boxClean - passedTime);
					// Boxes come in boxWaveCount waves, boxRefresh seconds apart. For example, 3
					// waves of 300 s give 900 s, so 250 s after capture the next wave shows (900 −
					// 250) % 300 = 50 s.
					if (passedTime < guildAreaInfo.boxWaveCount * guildAreaInfo.boxRefresh)
					{
						this.nextWaveTime.text = ColorConst.colorString06 + TimeTool.GetTimeStr((guildAreaInfo.boxWaveCount * guildAreaInfo.boxRefresh - passedTime) % guildAreaInfo.boxRefresh);
					}
					else
					{
						this.nextWaveTime.text = ColorConst.colorString06 + "全部宝箱刷新完毕";
					}
				}
			}
		}
	}

	private bool IsPrepareState()
	{
		return this.GetCurActivityStageInfo() != null && this.GetCurActivityStageInfo().stage == 3;
	}

	private bool IsEndState()
	{
		return this.GetCurActivityStageInfo() != null && this.GetCurActivityStageInfo().stage == 5;
	}

	private bool IsFightState()
	{
		return this.GetCurActivityStageInfo() != null && this.GetCurActivityStageInfo().stage == 4;
	}

	private void UpdateTimeInfo()
	{
		// Each tick starts from the fight layout; only the stage 5 branch swaps to the box layout.
		this.BloodInfo.SetActive(true);
		this.BoxInfo.SetActive(false);
		if (this.GetCurActivityStageInfo() == null)
		{
			return;
		}
		if (this.IsPrepareState())
		{
			long waitTime = 0L;
			// The stage time is read as the end of the current stage. For example, time 1000 at
			// server second 940 gives 60 s left, and a time already passed stays 0.
			if (this.GetCurActivityStageInfo().time > ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
			{
				waitTime = this.GetCurActivityStageInfo().time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
				waitTime = Math.Max(0L, waitTime);
			}
			this.txtHasTime.text = this.GetTimeColor(waitTime) + "等待时间：" + TimeManager.TimeFormat_Full(waitTime);
		}
		else if (this.IsFightState())
		{
			long remainTime = 0L;
			if (this.GetCurActivityStageInfo().time > ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
			{
				remainTime = this.GetCurActivityStageInfo().time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
				remainTime = Math.Max(0L, remainTime);
			}
			this.txtHasTime.text = this.GetTimeColor(remainTime) + "剩余时间：" + TimeManager.TimeFormat_Full(remainTime);
		}
		else if (this.GetCurActivityStageInfo().stage == 5)
		{
			this.txtHasTime.text = "已结束";
			this.BloodInfo.SetActive(false);
			this.BoxInfo.SetActive(true);
			this.ShowBoxInfo();
		}
		else
		{
			this.txtHasTime.text = "等待对方进入";
		}
		if (this.GetFightInfo() != null)
		{
			MapAvatarData attackAvatar = ManagerTemplate<MonsterManager>.instance.getAvatarData(this.GetFightInfo().attack_boss);
			MapAvatarData defendAvatar = ManagerTemplate<MonsterManager>.instance.getAvatarData(this.GetFightInfo().defend_boss);
			if (attackAvatar != null)
			{
				// A known guild name is wrapped in brackets with a fixed suffix; otherwise the
				// avatar keeps its current nick name.
				string attackName = (!string.IsNullOrEmpty(this.GetFightInfo().attack_guild_name)) ? ("【" + this.GetFightInfo().attack_guild_name + "】的雕像") : attackAvatar.PlayerVO.playerInfo.nick_name;
				if (this.GetFightInfo().attack_guild == PlayerManager.me.guild_id)
				{
					attackAvatar.PlayerVO.playerInfo.nick_name = attackName;
					attackAvatar.PlayerView.UpdatePlayerName();
				}
				else
				{
					// Statues of other guilds get colorString07 plus the NGUI "[-]" closing tag,
					// while the player's own guild keeps the plain name.
					attackAvatar.PlayerVO.playerInfo.nick_name = ColorConst.colorString07 + attackName + "[-]";
					attackAvatar.PlayerView.UpdatePlayerName();
				}
			}
			if (defendAvatar != null)
			{
				string defendName = (!string.IsNullOrEmpty(this.GetFightInfo().defend_guild_name)) ? ("【" + this.GetFightInfo().defend_guild_name + "】的雕像") : defendAvatar.PlayerVO.playerInfo.nick_name;
				if (this.GetFightInfo().defend_guild == PlayerManager.me.guild_id)
				{
					defendAvatar.PlayerVO.playerInfo.nick_name = defendName;
					defendAvatar.PlayerView.UpdatePlayerName();
				}
				else
				{
					// The prefix check stops the color tag from stacking on each tick when
					// defendName falls back to an already colored nick name.
					defendAvatar.PlayerVO.playerInfo.nick_name = defendName.StartsWith(ColorConst.colorString07, StringComparison.Ordinal) ? defendName : ColorConst.colorString07 + defendName + "[-]";
					defendAvatar.PlayerView.UpdatePlayerName();
				}
			}
		}
	}

	private void UpdateGuildInfo()
	{
		if (this.GetFightInfo() == null)
		{
			return;
		}
		// The attacker always gets "ZJ_fb_fang" and the defender "ZJ_fb_shou"; mIsMeAttack only
		// decides which of them fills the "my" widgets.
		if (this.mIsMeAttack)
		{
			this.MyGuildName.text = this.GetFightInfo().attack_guild_name;
			this.OtherGuildName.text = this.GetFightInfo().defend_guild_name;
			this.MyGuildSprite.spriteName = "ZJ_fb_fang";
			this.OtherGuildSprite.spriteName = "ZJ_fb_shou";
		}
		else
		{
			this.MyGuildName.text = this.GetFightInfo().defend_guild_name;
			this.OtherGuildName.text = this.GetFightInfo().attack_guild_name;
			this.MyGuildSprite.spriteName = "ZJ_fb_shou";
			this.OtherGuildSprite.spriteName = "ZJ_fb_fang";
		}
	}

	private void OnUpdateBloodView(params object[] args)
	{
		// Without HP data or fight info, both bars show full with "0/0" text.
		GuildBossHpResp curManorWarHpInfo = ManagerTemplate<GuildManager>.instance.CurManorWarHpInfo;
		if (curManorWarHpInfo != null && this.GetFightInfo() != null)
		{
			if (this.mIsMeAttack)
			{
				this.UpdateBloodInfo(this.MyBloodBar, this.MyBloodText, curManorWarHpInfo.attack_hp, this.GetFightInfo().attack_hp_max);
				this.UpdateBloodInfo(this.OtherBloodBar, this.OtherBloodText, curManorWarHpInfo.defend_hp, this.GetFightInfo().defend_hp_max);
			}
			else
			{
				this.UpdateBloodInfo(this.MyBloodBar, this.MyBloodText, curManorWarHpInfo.defend_hp, this.GetFightInfo().defend_hp_max);
				this.UpdateBloodInfo(this.OtherBloodBar, this.OtherBloodText, curManorWarHpInfo.attack_hp, this.GetFightInfo().attack_hp_max);
			}
		}
		else
		{
			this.MyBloodBar.value = 1f;
			this.OtherBloodBar.value = 1f;
			this.MyBloodText.text = "0/0";
			this.OtherBloodText.text = "0/0";
		}
	}

	private void UpdateBloodInfo(UIProgressBar bar, UILabel label, int curHp, int maxHp)
	{
		// The division is done in float, so 2500 of 10000 gives 0.25, and a maxHp of 0 yields
		// infinity or NaN rather than an exception.
		float value = curHp * 1f / maxHp;
		bar.value = value;
		label.text = curHp + "/" + maxHp;
	}
}
