/*
 * Drives a tabbed social window: friend, enemy and blacklist lists, a recommend/search list,
 * invite-reward, invite-code and invited-friend pages, and an enemy tracking popup. Tab toggles
 * and buttons set mCurType and switch which child panels are active. Each then either sends a
 * PureMVC notification to Social_NewCommand or redraws from data held by SocialManager. Friend,
 * enemy and blacklist share one paged mainBox: SetMainPage slices the sorted list into
 * NUM_PER_MAIN_PAGE rows and keeps _curMainPage and _maxMainPage for the page buttons. Tracking
 * runs goToZhuiZongPanel, then ClickZhuiZong, then GetZhuiZongEndCallBack, and mZhuiZongType tells
 * the popup button whether to send a request or close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using JsonFx;

public class Social_NewPanel : Panel
{
	/// <summary>
	/// Tab state kept in mCurType; Recommend is the add-friend/search tab, and None holds only
	/// until the first tab handler runs.
	/// </summary>
	public enum MenuType
	{
		None = -1,
		Friend = 0,
		Enemy = 1,
		BlackList = 2,
		Recommend = 3,
	}
	public GameObject friendPanel;
	public GameObject addFriendPlane;
	public GameObject clickEnemyPanel;
	public GameObject clickBlackListPanel;
	public GameObject inviteMainPanelObj;
	public GameObject awardPanelObj;
	public GameObject inviteCodePanelObj;
	public GameObject invitedFriendListPanelObj;
	public BGTemplate bgTemplate;
	private Social_NewPanel.MenuType mCurType = Social_NewPanel.MenuType.None;	// 当前页面状态，None为没有指定，0为好友列表页面，1为对手列表页面，2为黑名单列表页面
	public GameObject drogPanelObj;
	/// <summary>
	/// Invited-friend rows, indexed by row position; refreshInvitedFriendListPanel destroys and
	/// clears them before each rebuild.
	/// </summary>
	private List<Socia_NewPlayerInfoBT> sociaBTInviteList = new List<Socia_NewPlayerInfoBT>();
	public UIInput SearchKeyWords;
	public GameObject drogBTTemplet;
	public GameObject recommedDrogBTTemplet;
	public GameObject inviteDrogBTTemplet;
	public GameObject inviteDrogPanelObj;
	public UILabel PlayerNumLabel;
	public UILabel PlayerNumTitle;
	public UIButton searchButton;
	private int mCurNumPlayer = 0;
	private long mCurPlayerId = 0;
	private float hight;
	public PhalanxBox mainBox;
	public UIButton nextMainBtn;
	public UIButton preMainBtn;
	public UILabel curPageTxt;
	/// <summary>
	/// Rows per mainBox page, and the divisor of all page math: with 8 per page, 17 entries give
	/// ceil(17/8) = 3 pages.
	/// </summary>
	public int NUM_PER_MAIN_PAGE = 8;
	/// <summary>
	/// Player from the last ClickPlayerItem; goToZhuiZongPanel and clickEnemyInfo read it, so a row
	/// must be clicked before either runs.
	/// </summary>
	private NetProtocol.FriendInfo mInfo;
	private int _curMainPage;
	private int _maxMainPage;
	// 追踪
	public GameObject nZhuiZongPlane;
	public UILabel nZhuiZongLabName;
	public UILabel nZhuiZongLabNum;
	public UILabel nZhuiZongLabBt;
	public UILabel nPosDec;
	/// <summary>
	/// 0 while the popup shows the cost prompt, 1 after a result is shown; ClickZhuiZong closes the
	/// popup instead of sending a request when it is 1.
	/// </summary>
	private int mZhuiZongType = 0;
	private Dictionary<int,GameObject> pageDic = new Dictionary<int, GameObject>();	// 显示页面按钮
	private bool loopScrollViewNearIsInit = false;							// NearBox是否被初始化
	private bool loopScrollViewFriendIsInit = false;						// FriendBox是否被初始化
	/// <summary>
	/// Item whose count ClickZhuiZong and goToZhuiZongPanel check before offering or sending a
	/// tracking request.
	/// </summary>
	private int mItempId = 340501;
	public UIToggle btnFriendList;
	public UIToggle btnEnermyList;
	public UIToggle btnBlackList;
	public UIToggle btnShowAddFriendList;
	public UIToggle btnShowInviteRewardList1;
	public UIButton btnShowInviteRewardList2;
	public UIButton btnInviteCode;
	public UIButton btnShowInvitedFriendList;
	public UIButton btnClose;
	public UISprite nShineSp;						// 头像上的高亮。
	public GameObject zhuizongCloseGo;
	public PhalanxBox searchList;
	/// <summary>
	/// The toggle handlers are hooked to onChange, which in NGUI fires on both check and uncheck,
	/// so each handler tests its toggle's value. The UIEventListener hooks use "=", replacing any
	/// earlier click handler on those objects.
	/// </summary>
	protected override void _FirstInit()
	{
		RegiestRedPoint();
		// 按钮点击事件绑定
		EventDelegate.Add(btnFriendList.onChange, OnClickBtnFriendList);
		EventDelegate.Add(btnEnermyList.onChange, OnClickBtnEnermyList);
		EventDelegate.Add(btnBlackList.onChange, OnClickBtnBlackList);
		EventDelegate.Add(btnShowAddFriendList.onChange, OnClickbBtnShowAddFriendList); 
		EventDelegate.Add(btnShowInviteRewardList1.onChange, OnClickShowInviteRewardList);
		EventDelegate.Add (searchButton.onClick, OnSearchForFriend);
		Pool.GetComponent<UIEventListener> (btnShowInviteRewardList2).onClick = OnClickShowInviteRewardListIn;
		Pool.GetComponent<UIEventListener>(btnInviteCode).onClick = OnClickBtnInviteCode;
		Pool.GetComponent<UIEventListener>(btnShowInvitedFriendList).onClick = OnClickBtnShowInvitedFriendList;
		Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
		Pool.GetComponent<UIEventListener>(zhuizongCloseGo).onClick = OnClickCloseZhuiZong;
	}

	protected override void _Init()
	{
		// 请求推荐列表
		NetProtocol.FriendRecommendReq friendrecommendreq = new NetProtocol.FriendRecommendReq();
		NetProtocol.InviteRewardReq inviteRewardReq = new NetProtocol.InviteRewardReq();
		// Both requests go through Social_NewCommand, keyed by the type string; this panel only
		// sends them and redraws when its refresh methods are called.
		Facade.Instance.SendNotification(Social_NewCommand.NAME, friendrecommendreq, "_SOCIAL_RECOMMEND_FRIEND");
		Facade.Instance.SendNotification(Social_NewCommand.NAME, inviteRewardReq, "_SOCIAL_SERVER_REWARD_LIST");

		Socia_NewPlayerInfoBT sociaBT = drogBTTemplet.GetComponent<Socia_NewPlayerInfoBT>();

		// 如果没有打开附加功能
		if (GetFunType() == string.Empty)
		{	// 默认界面为好友界面
			// "2" is the code that _FunPanel maps to the friend tab.
			SetFunType("2");
		}
	}
	protected override void _OnEnable()
	{
		base._OnEnable();
		// 绑定翻页按钮事件
		// 下一页按钮
		Pool.GetComponent<UIEventListener>(nextMainBtn).onClick += _OnClickNextMainBtn;
		// 上一页按钮
		Pool.GetComponent<UIEventListener>(preMainBtn).onClick += _OnClickPreMainBtn;
	}

	protected override void _OnDisable()
	{
		base._OnDisable();
		// 移除翻页按钮事件
		// 下一页按钮
		Pool.GetComponent<UIEventListener>(nextMainBtn).onClick -= _OnClickNextMainBtn;
		// 上一页按钮
		Pool.GetComponent<UIEventListener>(preMainBtn).onClick -= _OnClickPreMainBtn;
	}

	/// <summary>
	/// 获取按钮提示器
	/// </summary>
	/// <returns>按钮提示器.</returns>
	/// <param name="toggle">UIToggle</param>
	private ButtonHint getButtonHint(UIToggle toggle)
	{
		// The toggle must also carry a UIButton; otherwise GetComponent returns null and reading
		// hint throws.
		UIButton button = toggle.GetComponent<UIButton>();
		return button.hint;
	}

	/// <summary>
	/// 系统标签注册红点.
	/// </summary>
	private void RegiestRedPoint()
	{
		// 绑定好友系统红点
		RedPointManager.instance.bindView("Social2", getButtonHint(btnFriendList));
		// 绑定仇敌系统红点
		RedPointManager.instance.bindView("Social3", getButtonHint(btnEnermyList));
		// The keys Social2 to Social4 match the _FunPanel codes of the tabs they mark; Social5 is
		// read in OnClickShowInviteRewardList.
		RedPointManager.instance.bindView("Social4", getButtonHint(btnShowAddFriendList));
	}

	/// <summary>
	/// 头像高亮注册。
	/// </summary>
	private void ShineForFriend()
	{
		// Returns early when no highlight sprite is assigned; otherwise the sprite follows
		// SocialManager's reward flag.
		if(null == nShineSp) { return; }
		bool isOn = SocialManager.instance.GetRewardShine();
		nShineSp.gameObject.SetActive(isOn);
	}

	/// <summary>
	/// 点击关闭追踪界面
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickCloseZhuiZong(GameObject go)
	{
		CloseZhuiZongPlane();
	}

	#region 界面点击类
	/// <summary>
	/// 点击好友按钮触发事件
	/// </summary>
	public void OnClickBtnFriendList()
	{

		// Only the toggle that has just turned on acts; the uncheck event from the tab being left
		// falls through.
		if(btnFriendList.value) // 点击了好友按钮
		{
			// Captured before mCurType is overwritten on the next line; without it the None check
			// below could never be true.
			MenuType prevType = mCurType;
			mCurType = MenuType.Friend;		// 切换到好友列表界面
			friendPanel.SetActive(true);
			addFriendPlane.SetActive(false);
			clickEnemyPanel.SetActive(false);
			clickBlackListPanel.SetActive(false);
			inviteMainPanelObj.SetActive(false);
			awardPanelObj.SetActive(false);
			inviteCodePanelObj.SetActive(false);
			invitedFriendListPanelObj.SetActive(false);
			// When no tab was shown before, a FriendSelectReq is sent; otherwise the friend tab
			// refreshes from cached data.
			if(prevType == MenuType.None)
			{	// 如果之前没有打开这个界面
				// 请求数据
				mCurType = MenuType.Friend;
				NetProtocol.FriendSelectReq friendselectreq = new NetProtocol.FriendSelectReq();
				Facade.Instance.SendNotification(Social_NewCommand.NAME, friendselectreq, "_SOCIAL_SELECT_FRIEND_LIST");
			}
			else
			{
				// 直接刷新界面
				mCurType = MenuType.Friend;
				// 直接初始化界面
				InitFriendInfoList(null);
			}	
		}
	}

	/// <summary>
	/// 点击仇敌按钮触发事件
	/// </summary>
	public void OnClickBtnEnermyList()
	{
		if(btnEnermyList.value) // 点击了仇敌按钮
		{
			// No request is sent here; the enemy list is drawn from whatever SocialManager already
			// holds.
			mCurType = MenuType.Enemy;		// 切换到仇敌列表界面
			friendPanel.SetActive(true);
			addFriendPlane.SetActive(false);
			clickEnemyPanel.SetActive(false);
			clickBlackListPanel.SetActive(false);
			inviteMainPanelObj.SetActive(false);
			awardPanelObj.SetActive(false);
			inviteCodePanelObj.SetActive(false);
			invitedFriendListPanelObj.SetActive(false);
			// 直接初始化界面
			InitFriendInfoList(null);
		}
	}

	/// <summary>
	/// 黑名单按钮触发事件
	/// </summary>
	public void OnClickBtnBlackList()
	{
		if(btnBlackList.value) // 点击了黑名单按钮
		{
			mCurType = MenuType.BlackList;	// 切换到黑名单列表界面
			friendPanel.SetActive(true);
			addFriendPlane.SetActive(false);
			clickEnemyPanel.SetActive(false);
			clickBlackListPanel.SetActive(false);
			inviteMainPanelObj.SetActive(false);
			awardPanelObj.SetActive(false);
			inviteCodePanelObj.SetActive(false);
			invitedFriendListPanelObj.SetActive(false);
			// 直接初始化界面
			InitFriendInfoList(null);
		}
	}

	/// <summary>
	/// 添加好友界面触发事件
	/// </summary>
	public void OnClickbBtnShowAddFriendList()
	{
		if(btnShowAddFriendList.value) // 点击了添加好友按钮
		{
			// 更换列表类型
			mCurType = MenuType.Recommend;
			// 显示界面物体
			friendPanel.SetActive(false);
			addFriendPlane.SetActive(true);
			clickEnemyPanel.SetActive(false);
			clickBlackListPanel.SetActive(false);
			inviteMainPanelObj.SetActive(false);
			awardPanelObj.SetActive(false);
			inviteCodePanelObj.SetActive(false);
			invitedFriendListPanelObj.SetActive(false);
			// 初始化
			InitRecommendFriendList();
		}
	}

	private void OnClickShowInviteRewardListIn (GameObject go)
	{
		// Adapter for the UIEventListener signature; it still does nothing unless
		// btnShowInviteRewardList1 is on.
		OnClickShowInviteRewardList ();
	}

	/// <summary>
	/// 开通邀请功能
	/// </summary>
	public void OnClickShowInviteRewardList()
	{
		if(btnShowInviteRewardList1.value) // 点击了邀请奖励按钮
		{
			//如果已经正在显示一些数据，那么不需要重新刷新界面。
			if (awardPanelObj.activeInHierarchy) {
				return;
			}

			RedPointNode RedNode = RedPointManager.instance.getNode("Social5");
			// The node may not be registered, so OnRead runs only when getNode finds it.
			if(RedNode != null)
			{
				RedNode.OnRead();	// 刷新红点信息
			}

			friendPanel.SetActive(false);
			addFriendPlane.SetActive(false);
			clickEnemyPanel.SetActive(false);
			clickBlackListPanel.SetActive(false);
			inviteMainPanelObj.SetActive(true);
			awardPanelObj.SetActive(true);
			inviteCodePanelObj.SetActive(false);
			invitedFriendListPanelObj.SetActive(false);
			// refreshAwardsPanel redraws only when awardPanelObj is active in the hierarchy, which
			// the lines above arrange.
			refreshAwardsPanel();
		}
	}

	/// <summary>
	/// 显示邀请码界面
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnClickBtnInviteCode(GameObject go)
	{
		friendPanel.SetActive(false);
		addFriendPlane.SetActive(false);
		clickEnemyPanel.SetActive(false);
		clickBlackListPanel.SetActive(false);
		inviteMainPanelObj.SetActive(true);
		awardPanelObj.SetActive(false);
		inviteCodePanelObj.SetActive(true);
		invitedFriendListPanelObj.SetActive(false);
		// 发送请求
		NetProtocol.InviteInfoReq inviteInfoReq = new NetProtocol.InviteInfoReq();
		// The panel opens before any reply; refreshInviteCodePanel is what fills it.
		Facade.Instance.SendNotification (Social_NewCommand.NAME, inviteInfoReq, "_SOCIAL_GET_INVITE_CODE");
	}

	/// <summary>
	/// 显示已邀请界面
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnClickBtnShowInvitedFriendList(GameObject go)
	{
		friendPanel.SetActive(false);
		addFriendPlane.SetActive(false);
		clickEnemyPanel.SetActive(false);
		clickBlackListPanel.SetActive(false);
		inviteMainPanelObj.SetActive(true);
		awardPanelObj.SetActive(false);
		inviteCodePanelObj.SetActive(false);
		invitedFriendListPanelObj.SetActive(true);
		// 发送请求
		NetProtocol.InviteListReq inviteListReq = new NetProtocol.InviteListReq ();
		// The panel opens before any reply; refreshInvitedFriendListPanel rebuilds its rows from
		// SocialManager.inviteFriendListResp.
		Facade.Instance.SendNotification (Social_NewCommand.NAME, inviteListReq, "_SOCIAL_GET_INVITE_FRIEND_LIST");
	}

	/// <summary>
	/// 显示好友列表界面
	/// </summary>
	public void ShowFriendListPanel()
	{
		// Changes neither mCurType nor the toggles, so the list drawn is whichever tab type is
		// current.
		friendPanel.SetActive(true);
		addFriendPlane.SetActive(false);
		clickEnemyPanel.SetActive(false);
		clickBlackListPanel.SetActive(false);
		inviteMainPanelObj.SetActive(false);
		awardPanelObj.SetActive(false);
		inviteCodePanelObj.SetActive(false);
		invitedFriendListPanelObj.SetActive(false);
		InitFriendInfoList(null);
	}


	//==================================================================追踪相关
	/// <summary>
	/// 点击追踪按钮。
	/// </summary>
	public void ClickZhuiZong()
	{
		// 如果是追踪结果界面,直接关们。
		if(mZhuiZongType == 1)
		{
			nZhuiZongPlane.SetActive(false);
			return;
		}

		//当前的追踪时间
		long time = SocialManager.instance.nFriendTrackingTime.time - TimeManager.instance.CurServerTimeSec();

		// time is the seconds left in the paid tracking window, and a positive value means it is
		// still running. The request goes out if any one holds: a tracking item in the bag, time
		// left, or at least 10 bound or normal gold. For example, with no item, an expired window
		// and bind_gold 10, it is sent.
		if(ItemManager.instance.SpecifyItemCount(mItempId) > 0 || time >0 || PlayerManager.me.bind_gold >= 10 || PlayerManager.me.gold >= 10)
		{
			NetProtocol.FriendUseTrackingReq friendusetrackingreq = new NetProtocol.FriendUseTrackingReq ();
			friendusetrackingreq.id = mCurPlayerId;

			Facade.Instance.SendNotification(Social_NewCommand.NAME, friendusetrackingreq, "_SOCIAL_LOOK_ENEMY");
		}
		else
		{
			TipsManager.ShowTip("缺少追踪所需要的道具,无法追踪！");
		}

	}

	/// <summary>
	/// 关闭追踪界面。
	/// </summary>
	public void CloseZhuiZongPlane()
	{
		nZhuiZongPlane.SetActive(false);
	}

	/// <summary>
	/// 获取追踪结果
	/// </summary>
	public void GetZhuiZongEndCallBack()
	{
		// status 0 is the success branch; the [rrggbb]...[-] pairs are NGUI color tags.
		nZhuiZongPlane.SetActive(true);

		// 玩家追踪的位置
		nPosDec.text = string.Empty;
		if(0 ==  SocialManager.instance.nFriendTrackingDec.status)
		{
			NetProtocol.FriendUseTrackingResp dec = SocialManager.instance.nFriendTrackingDec;
			nPosDec.text = "[6bcfff]"+ dec.player_name + "[-]" +" 在 "+ "[0cff00]" + dec.map_name + "【" + dec.pos_x.ToString()+ "," + dec.pos_y.ToString() + "】";
		}
		else
		{
			nPosDec.text = "[a3bed1]玩家不在线或追踪失败,获取不到玩家信息!";
		}
		// 设置追踪结果类型。
		mZhuiZongType = 1;
		// Clears the cost text and relabels the button; with mZhuiZongType now 1, the next
		// ClickZhuiZong only closes the popup.
		nZhuiZongLabName.text = string.Empty;
		nZhuiZongLabNum.text = string.Empty;
		nZhuiZongLabBt.text = "确 定";
	}

	/// <summary>
	/// 展示追踪消耗面板
	/// </summary>
	public void goToZhuiZongPanel()
	{
		// A negative time means the window has expired, so the cost prompt is shown. Zero or more
		// skips the prompt and sends the request. For example, an end time of 1000 at server time
		// 1200 gives -200, which shows the prompt.
		long time = SocialManager.instance.nFriendTrackingTime.time - TimeManager.instance.CurServerTimeSec();

		//判断如果是消耗货币状态界面。
		if(time < 0)
		{
			string biaoSe = "[44fd6c]";
			string biaoSeName = "[6bcfff]";
			string biaoSeWen = "[a3bed1]";
			string biaoSeLab = "[0cff00]";

			nZhuiZongLabName.text = biaoSeWen + "是否开启[-]"+ biaoSe + "限时"+ biaoSeWen + "追踪功能，对[-] "+ biaoSeName + mInfo.name + "[-] " + biaoSeWen +"位置进行追踪(持续"+ biaoSe +"30[-]"+ biaoSeWen + "分钟，持续时间内可对任意仇人进行追踪）。";
			// Default cost text; the branches below only override it for gold, and the item text
			// stays when none of them match.
			nZhuiZongLabNum.text = biaoSeWen + "追踪消耗：[-]" + biaoSe +"追踪符*1[-]";

			if(ItemManager.instance.SpecifyItemCount(mItempId) >0)
			{
				nZhuiZongLabNum.text = biaoSeWen + "追踪消耗：[-]" +biaoSe +"追踪符*1[-]";
			}
			else if(PlayerManager.me.bind_gold > 10)
			{
				nZhuiZongLabNum.text = biaoSeWen + "追踪消耗：[-]" + biaoSe +"绑定钻石*10[-]";
			}
			else if(PlayerManager.me.gold > 10)
			{
				nZhuiZongLabNum.text = biaoSeWen + "追踪消耗：[-]" + biaoSe +"钻石*10[-]";
			}

			nZhuiZongLabBt.text = "追 踪";
	
			nPosDec.text = string.Empty;
			// Resetting to 0 makes the popup button send a request through ClickZhuiZong instead
			// of closing.
			mZhuiZongType = 0;
			nZhuiZongPlane.SetActive(true);
		}
		else
		{ 
			//如果已经处于可用性状态界面。
			NetProtocol.FriendUseTrackingReq friendusetrackingreq = new NetProtocol.FriendUseTrackingReq();
			friendusetrackingreq.id = mCurPlayerId;
			
			Facade.Instance.SendNotification(Social_NewCommand.NAME, friendusetrackingreq, "_SOCIAL_LOOK_ENEMY");
		}

	}


	public void OnSearchForFriend()
	{
		string searchType = SearchKeyWords.value;
		// The raw input text is the notification body; no trimming or empty check is done here.
		Facade.Instance.SendNotification (Social_NewCommand.NAME, searchType, "_SOCIAL_LOOKFOR_FRIEND");
	}
	
	public void CloseFindPlane()
	{
		addFriendPlane.SetActive(false);
	}
	/// <summary>
	/// 关闭界面的触发事件
	/// </summary>
	public void clickClose()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Social/SocialPanel", true);
	}


	/// <summary> 有可以邀请的好友时的处理
	/// 
	/// </summary>
	/// <param name="fi">玩家的信息.</param>
	/// <param name="numId">Number identifier.</param>
	private void createInvitePlayerBT(NetProtocol.FriendInfo fi, int numId)
	{

		JZLog.Log("####################createRecommendPlayerBT:" + fi.name,string.Empty);
		int i = sociaBTInviteList.Count;
		// 设置坐标和尺寸
		Vector3 pos = inviteDrogBTTemplet.transform.localPosition;
		// Each row sits 50 units below the template per index: numId 3 gives template y minus 150.
		pos.y -= 50 * numId;
		
		GameObject newObj = null;
		Socia_NewPlayerInfoBT handle = null;
		// A row is made only when the pool has none at this index; otherwise the pooled row is
		// reused and shown again.
		if(sociaBTInviteList.Count <= numId)
		{
			newObj = Instantiate(inviteDrogBTTemplet);		// 生成一个新物体
			handle = newObj.GetComponent<Socia_NewPlayerInfoBT>();					// 获取该物体句柄
			sociaBTInviteList.Add(handle);											// 保存到列表中
			newObj.transform.parent = inviteDrogPanelObj.transform;	
			
			// Set after parenting, so the position is relative to inviteDrogPanelObj.
			newObj.transform.localPosition = pos;
			newObj.transform.localScale = inviteDrogBTTemplet.transform.localScale;
			JZLog.Log("####################sociaBTInviteList.Count <= numId:",string.Empty);
		}
		else
		{
			JZLog.Log("####################else",string.Empty);
			newObj = sociaBTInviteList[numId].gameObject;							// 获取该物体
			handle = sociaBTInviteList[numId];										// 获取该物体控制句柄

		}
		newObj.SetActive(true);

		handle.setRecommendFriendInfo(fi);
	}

	/// <summary>
	/// 点击选中某个玩家时的界面处理
	/// </summary>
	public void ClickPlayerItem(NetProtocol.FriendInfo player)
	{
		// Stored for the later actions: tracking, DelFriend and clickEnemyInfo all use this
		// player.
		mInfo = player;
		mCurPlayerId = player.id;
		// 请求该玩家的详细信息
		switch(mCurType)
		{
		case MenuType.Friend:
			PlayerManager.instance.ReqOtherPlayerInfo(player.id);
			break;
		case MenuType.Enemy:
			clickEnemyPanel.SetActive (true);
			clickBlackListPanel.SetActive (false);
			break;
		// BlackList and Recommend both reach this default and open the blacklist popup.
		default:
			clickBlackListPanel.SetActive(true);
			clickEnemyPanel.SetActive(false);
			break;
		}
	}
	/// <summary>
	/// 点击敌人信息
	/// </summary>
	public void clickEnemyInfo()
	{
		Facade.Instance.SendNotification("CHECKPLAYER_REQ_TARGET_DATA", mInfo.id);
		clickBlackListPanel.gameObject.SetActive(false);
	}
	
	//点击追踪敌人
	public void showZhuiZongPanel()
	{
		clickEnemyPanel.SetActive(false);
		addFriendPlane.SetActive(false);
		goToZhuiZongPanel();
	}
	
	//点击删除好友
	public void DelFriend()
	{
		// A blacklisted player is removed through SocialManager directly; any other player goes
		// out as a delete request. Both popups close either way.
		if(SocialManager.instance.IsInBlackList(mCurPlayerId))
		{
			SocialManager.instance.RemovePlayerFromBlackList(mCurPlayerId);
			
		}
		else
		{
			
			Facade.Instance.SendNotification (Social_NewCommand.NAME, mCurPlayerId, "_SOCIAL_DEL_FRIEND");
		}
		clickBlackListPanel.SetActive(false);
		clickEnemyPanel.SetActive(false);
		
	}

	private void OnClickbtnClose (GameObject go)
	{
		clickEnemyPanel.SetActive (false);
	}

	#endregion 界面点击类

	#region 界面刷新类
	/// <summary>
	/// 刷新领取邀请奖励界面
	/// </summary>
	public void refreshAwardsPanel()
	{
		if (awardPanelObj.activeInHierarchy) {
			// Needs an InvitePanel on awardPanelObj, and runs only while it is visible.
			awardPanelObj.GetComponent<InvitePanel>().UpdateAwardsPanel();
		}
	}
	/// <summary>
	/// 刷新已邀请界面
	/// </summary>
	public void refreshInvitedFriendListPanel()
	{
		int num = 0;
		for(int i = 0; i < sociaBTInviteList.Count; ++i)
		{
			Destroy(sociaBTInviteList[i].gameObject);
		}
		// All old rows are destroyed first, so every createInvitePlayerBT call below builds a new
		// row.
		sociaBTInviteList.Clear();
		NetProtocol.InviteListResp invitedFriendListResp = SocialManager.instance.inviteFriendListResp;
		if(invitedFriendListResp!=null && invitedFriendListResp.friend_info!=null)
		{
			// Sorting a copy leaves the response's own order unchanged.
			List<NetProtocol.FriendInfo> tmpList = new List<NetProtocol.FriendInfo>(invitedFriendListResp.friend_info);
			FriendCompare sc = new FriendCompare();
			tmpList.Sort(sc);
			foreach (NetProtocol.FriendInfo fi in tmpList)
			{
				// num++ gives row indices 0, 1, 2… and so their vertical offsets.
				createInvitePlayerBT(fi, num++);
			}
		}
	}
	/// <summary>
	/// 刷新邀请码界面
	/// </summary>
	public void refreshInviteCodePanel()
	{
		if (inviteCodePanelObj.activeInHierarchy) {
			inviteCodePanelObj.GetComponent<InvitePanel>().UpdateInviteCodePanel();
		}
	}
	#endregion 界面刷新类

	#region 其他类

	/// <summary>
	/// 接受功能参数，更换功能类
	/// </summary>
	/// <param name="funType">Fun type.</param>
	public override void _FunPanel(string funType)
	{
		// Codes map to tabs: 2 friend, 3 enemy, 4 add friend, 5 invite reward. The handler is
		// called directly after the toggle is set; any other code leaves the panel as it is.
		if (funType == "2") {
			btnFriendList.value = true;
			OnClickBtnFriendList ();
		} else if (funType == "3") {
			btnEnermyList.value = true;
			OnClickBtnEnermyList ();
		} else if (funType == "4") {
			btnShowAddFriendList.value = true;
			OnClickbBtnShowAddFriendList ();
		} else if (funType == "5") {
			btnShowInviteRewardList1.value = true;
			OnClickShowInviteRewardList ();
		}
	}
	
	#endregion 其他类


	#region 更新好友列表数据

	/// <summary>
	/// 初始化推荐界面滚动视图
	/// </summary>
	public void InitRecommendFriendList()
	{
		if(mCurType != MenuType.Recommend) { return; }
		InitRecommendScrollView(8);
	}
	
	/// <summary>
	/// 初始化推荐界面滚动视图
	/// </summary>
	private void InitRecommendScrollView(int iMaxCount)
	{
		List<NetProtocol.FriendInfo> friendList = SocialManager.instance.GetFriendInfoList(MenuType.Recommend);
		// 清理掉在线状态为 -- 的玩家信息
		friendList.RemoveAll(e => { return 0 == e.status; });
		
		FriendCompare sc = new FriendCompare();
		friendList.Sort(sc);
	
		// 搜索结果显示:
		int count = friendList.Count;
		PlayerNumTitle.text = "搜索结果：";
		PlayerNumLabel.text = count.ToString();
		// One row per remaining player; the loop then fills rows 0..count-1 in sorted order.
		searchList.Reset(count,1,count);
		for(int i = 0; i < count; ++i)
		{
			searchList.items[i].GetComponent<Socia_NewPlayerInfoBT>().setInfo(friendList[i]);	
		}
		//PhalanxBox should scroll to top
		searchList.GetComponent<UIScrollView>().ResetPosition();

	}
	
	
	/// <summary>
	/// 初始化NearBox的信息列表 : Friend, Enermy Panel
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="isFriend">If set to <c>true</c> is friend.</param>
	/// <param name="isEnemy">If set to <c>true</c> is enemy.</param>
	public void InitFriendInfoList(NetProtocol.FriendInfo info, bool isFriend, bool isEnemy)
	{
		// On the friend tab only friend updates pass, and on the enemy tab only enemy updates
		// pass; the blacklist tab lets every update through.
		if(mCurType == MenuType.Friend && false == isFriend) { return; }
		if(mCurType == MenuType.Enemy && false == isEnemy) { return; }
		InitFriendInfoList(info);
	}

	/// <summary>
	/// 初始化好友列表信息（Friend, Enermy Panel）.
	/// </summary>
	/// <param name="info">Info.</param>
	public void InitFriendInfoList(NetProtocol.FriendInfo info)
	{
		// The recommend tab uses searchList, so the main list is skipped. A null info rebuilds
		// from page 1.
		if(mCurType == MenuType.Recommend) { return; }

		if(null == info){
			InitMainPage();
		}else{
			UpdateScrollView(info);
		}
	}

	/// <summary>
	/// SCrollView，数据Update。
	/// </summary>
	/// <param name="info">Info.</param>
	private void UpdateScrollView(NetProtocol.FriendInfo info)
	{
		if(null == info || false == loopScrollViewFriendIsInit){ return; }
	}
	

	
	/// <summary>
	///  按照状态，刷新 Friend，Emermy界面信息。
	/// </summary>
	/// <param name="info">玩家信息。</param>
	/// <param name="isFriend">是否是好友。</param>
	/// <param name="isEnemy">是否是敌人。</param>
	public void UpdatePlayerStatus(NetProtocol.FriendInfo info, bool isFriend, bool isEnemy)
	{
		if(mCurType == MenuType.Friend)
		{
			if(isFriend) { return; }
		}

		if(mCurType == MenuType.Enemy)
		{
			if(isEnemy) { return; }
		}
		
		UpdateScrollView(info);
	}
	
	/// <summary>
	/// 初始化BlackList界面滚动视图
	/// </summary>
	public void InitBlackListScrollView()
	{
		// Redraws only when the blacklist tab is current.
		if(mCurType != MenuType.BlackList) { return; }
		InitFriendInfoList(null);
	}


	/// <summary>
	/// 设置玩家Title和玩家Num
	/// </summary>
	/// <param name="listCfg">玩家列表.</param>
	private void SetPlayerTitleAndNumber(List<NetProtocol.FriendInfo> listCfg)
	{
		int count = 0;
		int total = listCfg.Count;
		for(int i = 0; i < total; ++i)
		{
			// Counts entries whose status is not 0: five entries with two at 0 show "3/5".
			if(listCfg[i].status != 0) { count++; }
		}

		switch(mCurType)
		{
		case MenuType.Friend:
			PlayerNumTitle.text = "好友人数：";
			break;
		case MenuType.Enemy:
			PlayerNumTitle.text = "对手人数：";
			break;
		// BlackList, and anything else, use the blocked-count title.
		default:
			PlayerNumTitle.text = "屏蔽人数：";
			break;
		}
		PlayerNumLabel.text = count.ToString() + "/" + total.ToString();
		PlayerNumTitle.MakePixelPerfect();
	}

	/// <summary>
	/// 删除好友后，更改ScrollView数据。
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="isFriend">If set to <c>true</c> is friend.</param>
	/// <param name="isEnemy">If set to <c>true</c> is enemy.</param>
	public void DelFriendUpdateScrollView(NetProtocol.FriendInfo info, bool isFriend, bool isEnemy)
	{
		// 状态更新。
		if(mCurType == MenuType.Enemy)
		{
			if(!isEnemy) { return; }
		}
		
		if(mCurType == MenuType.Friend)
		{
			if(!isFriend) { return; }
		}

		// Acts only if a row on the visible page shows this id; otherwise the page is left as it
		// is.
		GameObject target = mainBox.items.Find(e=>{ return e.GetComponent<Socia_NewPlayerInfoBT>().mCurFriendInfo.id == info.id ;});
		if(null == target){ return; }
		// The max page is recomputed from SocialManager's current count, and the page is kept if
		// still in range, else clamped. For example, with 8 entries left, page 2 falls back to
		// page 1.
		_maxMainPage = _CalculateMaxPage();
		if(_curMainPage <= _maxMainPage)
		{
			SetMainPage(_curMainPage);
		}
		else
		{
			SetMainPage(_maxMainPage);
		}
	}
	
	/// <summary>
	/// 初始化FriendScrollView（主界面）
	/// </summary>
	private void InitMainPage()
	{
		// 根据类型设置排序
		List<NetProtocol.FriendInfo> friendList = SocialManager.instance.GetFriendInfoList(mCurType);
		FriendCompare sc = new FriendCompare();
		friendList.Sort(sc);
		SetMainPage(1);
	}
	
	/// <summary>
	/// 设置当前页面
	/// </summary>
	/// <param name="page">Page.</param>
	private void SetMainPage(int targetPage)
	{
		// 获取朋友数据
		List<NetProtocol.FriendInfo> friendList = SocialManager.instance.GetFriendInfoList(mCurType);
		// 计算最大值
		_maxMainPage = Mathf.CeilToInt( (float)friendList.Count / NUM_PER_MAIN_PAGE);
		// Only an upper clamp is applied. An empty list gives max 0 and page 0, so the start index
		// is -8 and the early branch below shows "0/0" with both buttons off.
		targetPage = Math.Min(targetPage, _maxMainPage);
		// 计算当前页的
		int curStartIndex = _CalculateStartIndex(targetPage);
		// With 17 entries, page 3 gives start 16 and end min(16, 23) = 16, a single row.
		int curEndIndex = Math.Min(friendList.Count - 1, _CalculateEndIndex(targetPage));
		// Set before _UpdatePageStatus reads it in either branch.
		_curMainPage = targetPage;
		// 不在列表里面
		if(curStartIndex < 0 || curStartIndex >= friendList.Count)
		{
			// 设置函数
			SetPlayerTitleAndNumber(friendList);
			_UpdatePageStatus();
			mainBox.Reset(0,0,0);
			return;
		}
		FriendCompare sc = new FriendCompare();
		// Slices are taken by index alone, so the sort must come before the rows are filled for
		// pages to follow FriendCompare order.
		friendList.Sort(sc);
		// 设置函数
		SetPlayerTitleAndNumber(friendList);
		_UpdatePageStatus();
		// The box gets end - start + 1 rows; the loop fills them in order while advancing
		// curStartIndex.
		mainBox.Reset(curEndIndex - curStartIndex + 1, 1,curEndIndex - curStartIndex + 1);
		for(int i = 0; i < mainBox.items.Count; ++i)
		{
			mainBox.items[i].gameObject.GetComponent<Socia_NewPlayerInfoBT>().setInfo(friendList[curStartIndex]);
			curStartIndex++;
		}
	}

	private void _UpdatePageStatus()
	{
		preMainBtn.isEnabled = _curMainPage > 1 ;
		nextMainBtn.isEnabled = _curMainPage < _maxMainPage;
		curPageTxt.text = _curMainPage + "/" + _maxMainPage;
	}

	/// <summary>
	/// 计算某页玩家列表开始下标
	/// </summary>
	/// <returns>The start index.</returns>
	/// <param name="page">Page.</param>
	private int _CalculateStartIndex(int page)
	{
		// First index of a page: page 1 gives 0, page 3 gives 16 with 8 per page.
		return page * NUM_PER_MAIN_PAGE - NUM_PER_MAIN_PAGE;
	}

	/// <summary>
	/// 计算某页玩家列表结束下标
	/// </summary>
	/// <returns>The end index.</returns>
	/// <param name="page">Page.</param>
	private int _CalculateEndIndex(int page)
	{
		// Last index before clamping: page 1 gives 7; SetMainPage caps it at count - 1.
		return page * NUM_PER_MAIN_PAGE - 1;
	}
	/// <summary>
	/// 计算最大页数
	/// </summary>
	/// <returns>The max page.</returns>
	private int _CalculateMaxPage()
	{
		return _CalculateMaxPage(SocialManager.instance.GetFriendInfoList(mCurType).Count);
	}
	/// <summary>
	/// 计算最大页数
	/// </summary>
	/// <returns>The max page.</returns>
	/// <param name="num">Number.</param>
	private int _CalculateMaxPage(int num)
	{
		return Mathf.CeilToInt( (float)num / NUM_PER_MAIN_PAGE);
	}

	#region 下一页
	/// <summary>
	/// 下一页点击事件
	/// </summary>
	/// <param name="go">Go.</param>
	private void _OnClickNextMainBtn(GameObject go)
	{
		// Checks against the max recomputed from the current data rather than the cached
		// _maxMainPage.
		if(_curMainPage >= _CalculateMaxPage())
		{
			TipsManager.ShowTip("已经是最后一页");
			return;
		}
		SetMainPage(_curMainPage + 1);
	}
	#endregion 下一页


	#region 上一页
	/// <summary>
	/// 上一页点击事件
	/// </summary>
	/// <param name="go">Go.</param>
	private void _OnClickPreMainBtn(GameObject go)
	{
		if(_curMainPage <= 1)
		{
			TipsManager.ShowTip("已经是第一页");
			return;
		}
		SetMainPage(_curMainPage - 1);
	}
	#endregion 上一页

	/// <summary>
	/// 滚动组件融合
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="_data">Data.</param>
	private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
	{
		// If _data is not a SocialScrollViewData, the as-cast yields null and the next call
		// throws.
		SocialScrollViewData _tmpData = _data as SocialScrollViewData;
		SocialScrollView _scrollView = item.mWidget.GetComponent<SocialScrollView>();
		_scrollView.SetData(_tmpData.GetData(),_tmpData.GetIsRecommend());
	}
	#endregion 更新列表数据
}
