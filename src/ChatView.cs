/*
 * Shows the chat panel: a scrolling list of messages for the selected channel, text or voice
 * input, a private-chat "@name:" header, shared goods and unread-channel markers, and the
 * slide-in/slide-out tween. ShowMsg rebuilds the list for a channel from the newest five messages,
 * then _DoShowMsgAsyn adds older ones one per frame while the newest item is still visible. AddMsg
 * appends live messages and caps the list at 50 items. ChatItemViewDict maps chat id to item view,
 * and its parent container is what gets destroyed. Update runs every frame to keep the input text
 * and channel toggles consistent, and notifications go out through the PureMVC facade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using System;
using System.Text.RegularExpressions;
using Config;


/// <summary>
/// Overrides Panel's _Init and _OnDisable hooks; EventManager listeners added in _Init are removed
/// again in _OnDisable.
/// </summary>
public class ChatView : Panel
{
	public UIButton BtnSend;              //发送按钮  
	public MicroPhoneInput BtnMicroInput;  //录音按钮  
	public UIButton BtnSpeaker;
	public UISprite speakingImg;	//喇叭
	public UIButton BtnFace;              //表情按钮  
	public UIInput InputMsg;              //输入框  
	
	public List<UIToggle> channelBtns;
	public List<TweenAlpha> animations;
	public UIToggle BtnScene;            //同场景聊天模式  
	public UIToggle BtnAll;            //世界  
	public UIToggle BtnGuild;            //帮派  
	public UIToggle BtnTeam;            //队伍  
	public UIToggle BtnPrivate;            //私聊  
	public UIToggle BtnBlessings;       //祝福 
	public UIToggle BtnCamp;       //阵营
	public UIToggle BtnAutoTrans;		// 自动翻译
	
	public UIScrollView ScrollView;
	public UIPanel panel;
	public GameObject recycleParent;
	public UIButton btnSwitch;
	public GameObject textInputArea;

	public TweenPosition tp;

	public UIButton btnShow;
	public GameObject mainContent;

	public GameObject FaceView;
	public VerticalTable ListParent;           //container  
	public SpeakerIconView SpeakerIcon;

	/// <summary>
	/// Keyed by chat id; each value is the me/other/sys item view, whose transform parent is the
	/// pooled container placed under ListParent.
	/// </summary>
	private Dictionary<long, GameObject> ChatItemViewDict = new Dictionary<long, GameObject>();
	private bool _isTextInput = true;
	private long latestChatId = 0;
	/// <summary>
	/// Number of entries, counted back from the end of ChannelChatList, that are in the list;
	/// _DoShowMsgAsyn uses it to find the next older message.
	/// </summary>
	private int shownCount = 0;
	private ChatMessageItem latestShownItem = null;
	/// <summary>
	/// Set while a _DoShowMsgAsyn chain runs, so a second chain cannot start on top of it.
	/// </summary>
	private bool _isLoadingChatMessage = false;
	private Vector2 _lastPanelOffset;
	/// <summary>
	/// Panel position at drag start, compared in OnDragScrollFinish to decide whether to load older
	/// messages.
	/// </summary>
	private Vector3 _lastPanelLocalPosition;
	/// <summary>
	/// Set when ShowMsg arrives before the panel is fully open; _OnMoveFinished then builds the
	/// deferred items.
	/// </summary>
	private bool _cannceled = false;

	private ChatProxy _chatProxy;
	/// <summary>
	/// Fetched from the PureMVC facade on first access and cached after that.
	/// </summary>
	public ChatProxy chatProxy
	{
		get
		{
			if(null == _chatProxy)
			{
				_chatProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
			}
			return _chatProxy;
		}
	}
	private long _lastMessageTime;
	public long lastMessageTime
	{
		get
		{
			return _lastMessageTime;
		}
	}

	private int sChannel;
	private bool lastSelectState;//上一次输入框状态
	private bool selectStateChange;//输入框状态是否改变
	private string curContent;

	/// <summary>
	/// The setter refreshes the input header, so assigning the private channel rewrites the input
	/// text.
	/// </summary>
	public int SelectChannel
	{
		get{return sChannel;}
		set
		{
			sChannel = value;
			UpdateMsgInputHeader();
		}
	}

	//私聊头  
	public long privateChatPlayerID = 0;
	public string privateChatPlayerName;
	public int privateChatPlayerVIP;
	public string privateMSGHead;

	public ChatShowGoods showGoodsObj=null;

	/// <summary>
	/// Also used by AddSystemTip as an increasing counter for naming the tip's container.
	/// </summary>
	public int ChannelChatListCount = 0;

	public List<ChatData> ChannelChatList=null;

	private int ChatItemIndex = 0;

	/// <summary>
	/// Becomes true after the first finished drag; from then on, new messages from other players no
	/// longer scroll the list back.
	/// </summary>
	private bool IsDragScrollView = false;
	public GameObject GetChatItemView(long chatID)
	{
		if(ChatItemViewDict.ContainsKey(chatID))
		{
			return ChatItemViewDict[chatID];
		}
		return null;
	}
	/// <summary>
	/// The onChange handler is set before _OnInputValueChanged is called directly, so the send and
	/// switch buttons match any text already in the field.
	/// </summary>
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(BtnSend).onClick = ClickSendMsg;
		
		_isLoadingChatMessage = false;

		_AddChannelBtnEvents();
		Pool.GetComponent<UIEventListener>(BtnFace).onClick = ClickFace;
		Pool.GetComponent<UIEventListener>(BtnAutoTrans).onClick = ClickAutoTrans;
		Pool.GetComponent<UIEventListener>(BtnMicroInput).onPress = OnPressbtnMicro;

		Pool.GetComponent<UIEventListener>(btnShow).onClick = _OnClickShow;
		Pool.GetComponent<UIEventListener>(btnSwitch).onClick = _OnClickSwitchChatWay;

		// Replaces the finished list, so _OnMoveFinished is the only handler for both tween
		// directions.
		tp.onFinished = new List<EventDelegate>{new EventDelegate(_OnMoveFinished)};

		SpeakerIcon.SetSpeakerCount();

		ScrollView.onDragFinished = OnDragScrollFinish;
		ScrollView.onDragStarted = OnDragScrollStarted;

		BtnAutoTrans.value = SettingManager.instance.soundData.IsAutoTranslate;

		EventManager.instance.AddEventListener(EventManager.instance, "SELECT_FACE", OnSelectFace, false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "GET_CHAT_ITEM_COMP", OnGetChatItemInfo, false, false);
		
		InputMsg.onChange = new List<EventDelegate>{ new EventDelegate(_OnInputValueChanged)};
		_OnInputValueChanged();

		if(null != ManagerTemplate<PlayerManager>.instance.strBuf)
		{
			// Each assignment replaces the value, so the last buffered string is what stays in the
			// input.
			ManagerTemplate<PlayerManager>.instance.strBuf.ForEach((str) =>
			                                                        { 
				InputMsg.value = str; 
			});
		}

		_UpdateInputWay();
		speakingImg.gameObject.SetActive(false);
		ListParent.Reposition();
		IsDragScrollView = false;
		_InitAnimation();

		// Sends false on open; _OnDisable and _Hide send true when the panel goes away.
		PureMVC.Patterns.Facade.Instance.SendNotification("CHAT_GROUP_SHOW", false);
	}

	/// <summary>
	/// Handlers are added with +=, and _OnDisable removes them with -=; without that, a second
	/// _Init would add the handler again and one click would fire it twice.
	/// </summary>
	private void _AddChannelBtnEvents()
	{
		for (int i = 0; i < channelBtns.Count; ++i)
		{
			if(null == channelBtns[i])
			{
				continue;
			}
			Pool.GetComponent<UIEventListener>(channelBtns[i]).onClick += ClickMsgChannel;
		}
	}
	
	private void _RemoveChannelBtnEvents()
	{
		for (int i = 0; i < channelBtns.Count; ++i)
		{
			if(null == channelBtns[i])
			{
				continue;
			}
			Pool.GetComponent<UIEventListener>(channelBtns[i]).onClick -= ClickMsgChannel;
		}
	}

	/// <summary>
	/// Index i of animations is treated as a channel number; channels with unread messages show
	/// their marker.
	/// </summary>
	private void _InitAnimation()
	{
		for (int i = 0; i < animations.Count; ++i)
		{
			if(null == animations[i])
			{
				continue;
			}

			if(chatProxy.GetUnreadMessagesNum(i) > 0)
			{
				PlayAnimationByChannel(i);
			}
			else
			{
				StopAnimationByChannel(i);
			}
		}
	}

	/// <summary>
	/// The channel being viewed never shows a marker; its unread count is reset instead.
	/// </summary>
	public void PlayAnimationByChannel(int channel)
	{
		if(channel == SelectChannel)
		{
			chatProxy.ResetUnreadMessages(channel);
			return;
		}
		if(null != animations[channel])
		{
			animations[channel].gameObject.SetActive(true);
		}
	}
	
	public void StopAnimationByChannel(int channel)
	{
		chatProxy.ResetUnreadMessages(channel);
		if(null != animations[channel])
		{
			animations[channel].gameObject.SetActive(false);
		}
	}
	public void ResetPosition()
	{
		mainContent.transform.localPosition = tp.from;
	}
	private void _OnInputValueChanged()
	{
		int len = SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE ? privateMSGHead.Length : 0;
		if(InputMsg.value.Length > len)
		{
			BtnSend.gameObject.SetActive(true);
			btnSwitch.gameObject.SetActive(false);
		}
		else
		{
			BtnSend.gameObject.SetActive(false);
			btnSwitch.gameObject.SetActive(true);
		}
	}

	private void _OnClickSwitchChatWay(GameObject go)
	{
		_isTextInput = !_isTextInput;
		_UpdateInputWay();
	}

	/// <summary>
	/// The text area and the mic button are never shown together; speakingImg follows voice mode.
	/// </summary>
	private void _UpdateInputWay()
	{
		textInputArea.SetActive(_isTextInput);
		BtnMicroInput.gameObject.SetActive(!_isTextInput);
		speakingImg.gameObject.SetActive(!_isTextInput);
	}

	/// <summary>
	/// Presses during the send cooldown are dropped before they reach the mic input.
	/// </summary>
	void OnPressbtnMicro(GameObject go, bool state) 
	{
		if(CheckFreq())
		{
			return;
		}
		speakingImg.gameObject.SetActive(state);
		BtnMicroInput.OnPressbtnMicro(go, state);
	}

	/// <summary>
	/// Returns true, and shows tip 508, when under 6000 server-time units have passed since
	/// lastTalkTime; Math.Abs makes a lastTalkTime ahead of the clock block too.
	/// </summary>
	private bool CheckFreq()
	{
		if(Math.Abs(ManagerTemplate<TimeManager>.instance.CurServerTime()-chatProxy.lastTalkTime)<6000)
		{
			TipsManager.ShowTip(508);
			return true;
		}
		return false;
	}

	private void ClickAutoTrans(GameObject go)
	{
		SettingManager.instance.soundData.IsAutoTranslate = BtnAutoTrans.value;
		if(BtnAutoTrans.value)
		{
			TipsManager.ShowTip(3731);
		}
		else
		{
			TipsManager.ShowTip(3732);
		}
	}

	/// <summary>
	/// Destroys the container (parent) of every tracked item, not only the view itself, and then
	/// empties the dictionary.
	/// </summary>
	protected override void _OnDisable()
	{
		foreach(var item in ChatItemViewDict.Values)
		{
			GameObject.Destroy(item.transform.parent.gameObject);
		}
		ChatItemViewDict.Clear();
		_RemoveChannelBtnEvents();
		PureMVC.Patterns.Facade.Instance.SendNotification("CHAT_GROUP_SHOW", true);
		IsDragScrollView = false;
		BtnMicroInput.CloseConnection();

		EventManager.instance.RemoveEventListener(EventManager.instance,"SELECT_FACE",OnSelectFace);
		EventManager.instance.RemoveEventListener(EventManager.instance,"GET_CHAT_ITEM_COMP", OnGetChatItemInfo);
	}

	private void OnDragScrollStarted()
	{
		_lastPanelLocalPosition = panel.transform.localPosition;
		_lastPanelOffset = panel.clipOffset;
	}

	/// <summary>
	/// Loads up to five older messages when the panel's local y has not risen since the drag began.
	/// </summary>
	private void OnDragScrollFinish()
	{
		IsDragScrollView = true;
		if(_lastPanelLocalPosition.y >= panel.transform.localPosition.y)
		{
			_AddMsgAsynAfterScroll();
		}
	}

	//发送聊天消息
	void ClickSendMsg(GameObject go)
	{
		if(InputMsg.value==string.Empty)return;

		if(CheckFreq())return;

		if(SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE)
		{
			if(0 == privateChatPlayerID)
			{
				TipsManager.ShowTip(268);
				return;
			}
			if(InputMsg.value == privateMSGHead)
			{
				return;
			}
		}
		if(SelectChannel == ConfigGroup.CHAT_CHANNEL_GUILD && PlayerManager.me.guild_id<=0)
		{
			TipsManager.ShowOTTip("no_guild");
			return;
		}
		if(SelectChannel == ConfigGroup.CHAT_CHANNEL_TEAM && PlayerManager.me.team_id<=0)
		{
			TipsManager.ShowOTTip("no_team");
			return;
		}
		// Sends curContent, the text captured by Update, not InputMsg.value read now.
		string content = _FilterContent(curContent);
		PureMVC.Patterns.Facade.Instance.SendNotification("SEND_MSG", content);
		InputMsg.value = string.Empty;
		// Stamping lastTalkTime here is what makes CheckFreq block the next send.
		chatProxy.lastTalkTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
		showGoodsObj = null;
		UpdateMsgInputHeader();

		ManagerTemplate<PlayerManager>.instance.strBuf.Clear();

	}

	//过滤内容
	private string _FilterContent(string content)
	{
		return NGUIText.StripSymbols(content);
	}

	/// <summary>
	/// Masks six-character alphanumeric bracket tags, so "[ff0000]hi[-]" becomes "********hi***".
	/// </summary>
	private string _FilterColorContent(string content)
	{
		Regex reg = new Regex("\\[([a-zA-Z0-9]){6}\\]");
		content = reg.Replace(content, "********");
		return content.Replace("[-]", "***");
	}


	//更新消息输入框头  
	private void UpdateMsgInputHeader()
	{
		if(SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE)
		{
			InputMsg.value = privateMSGHead;
			if(InputMsg.value != privateMSGHead)
			{
				InputMsg.UpdateLabel();
			}
		}		
		if(showGoodsObj != null)
			InputMsg.value += showGoodsObj.goodName;
	}
		

	/// <summary>
	/// selectStateChange is true only on the frame in which focus or text changed; the header
	/// checks below run only on the frames after that.
	/// </summary>
	void Update()
	{
		if(InputMsg.isSelected != lastSelectState || InputMsg.value != curContent)
		{
			lastSelectState = InputMsg.isSelected;
			selectStateChange = true;
			curContent = InputMsg.value;
		}
		else
		{
			selectStateChange = false;
		}

		// The else branch indexes channelBtns by SelectChannel, so the list needs an entry at
		// every channel index in use.
		if(SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE && !BtnPrivate.value)
		{
			BtnPrivate.value = true;
		}
		else if(!channelBtns[SelectChannel].value)
		{
			channelBtns[SelectChannel].value = true;
		}

		if(InputMsg.isSelected && !selectStateChange)
		{
			if(SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE)
			{
				// Restores a damaged header: if the user deletes the colon from "@Bob:", the
				// shorter "@Bob" fails the check and the input becomes "@Bob:" again.
				if(InputMsg.value.Length < privateMSGHead.Length || privateMSGHead != InputMsg.value.Substring(0,privateMSGHead.Length))
				{
					InputMsg.value = privateMSGHead;
				}
			}

			if(showGoodsObj != null)
			{
				int index = InputMsg.value.IndexOf(showGoodsObj.goodName);
				// Once the goods name is edited out of the text, the input is cleared back to the
				// header and the share is dropped.
				if(index == -1)
				{
					InputMsg.value = SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE ? privateMSGHead : string.Empty;
					showGoodsObj = null;
				}
			}
		}
	}

	/// <summary>
	/// Toggles the panel: at the tween start it activates and slides in; otherwise it slides back
	/// and _Hide runs after 0.2 seconds.
	/// </summary>
	public void Show()
	{
		if(tp.value == tp.from)
		{
			mainContent.gameObject.SetActive(true);
			tp.PlayForward();
		}
		else
		{
			Invoke("_Hide", 0.2f);
			tp.PlayReverse();
		}
	}

	private void _Hide()
	{
		mainContent.gameObject.SetActive(false);
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Chat/ChatPanel",true);
		PureMVC.Patterns.Facade.Instance.SendNotification("CHAT_GROUP_SHOW", true);
	}

	//私聊
	public void SendMsgToPlayer(long playerID, string playerName, int playerVIP, string message = "")
	{
		SelectChannel = ConfigGroup.CHAT_CHANNEL_PRIVATE;
		BtnPrivate.value = true;
		privateChatPlayerID = playerID;
		privateChatPlayerName = playerName;
		privateChatPlayerVIP = playerVIP;
		privateMSGHead = "@" + playerName + ":";

		UpdateMsgInputHeader();
		InputMsg.value += message;
	}

	public void ShowGoodsToOther(ChatShowGoods obj)
	{
		InputMsg.value = string.Empty;
		curContent = string.Empty;
		showGoodsObj = obj;
		UpdateMsgInputHeader();
	}

	private void OnSelectFace(params object[] args)
	{
		string str = ((string)args[0]).Substring(7);
		InputMsg.value += "@" + str;
	}

	private void ClickFace(GameObject go)
	{
		FaceView.SetActive(!FaceView.activeInHierarchy);
	}

	void _OnClickShow(GameObject go)
	{
		Show();
	}

	/// <summary>
	/// At the start position the panel closes; at the open end it builds any list ShowMsg deferred,
	/// then begins loading older messages.
	/// </summary>
	void _OnMoveFinished()
	{
		if(tp.value == tp.from)
		{
			mainContent.gameObject.SetActive(false);
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Chat/ChatPanel",true);
			PureMVC.Patterns.Facade.Instance.SendNotification("CHAT_GROUP_SHOW", true);
		}
		else
		{
			if(_cannceled && null == latestShownItem && null != ChannelChatList)
			{
				AddChatItemsToList(ChannelChatList, 5);
				_cannceled = false;
			}
			ShowMsgAsyn();
			ResetScrollPosition();
		}
	}

	//消息栏分栏按钮  
	void ClickMsgChannel(GameObject go)
	{
		int channel = int.Parse(go.name.Substring(3, go.name.Length - 3)) - 1;
		if(channel == SelectChannel)
		{
			return;
		}
		SelectChannel = channel;

		//私聊更新头  
		if(channel == ConfigGroup.CHAT_CHANNEL_PRIVATE)
		{
			if(!string.IsNullOrEmpty(privateMSGHead) && 0 != privateChatPlayerID)
			{
				InputMsg.value = privateMSGHead;
			}
		}
		else
		{
			if(InputMsg.value == privateMSGHead)
			{
				InputMsg.value = string.Empty;
			}
		}
		// Btn15 also clears the input text.
		if(go.name == "Btn15")
		{
			channel++;
			InputMsg.value = string.Empty;
		}
		PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_CHANNEL_MSG", SelectChannel);
		StopAnimationByChannel(SelectChannel);
	}

	void ClickClose(GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_MSG_PANEL", 0);
	}

	/// <summary>
	/// Ignored unless the chat panel is shown; the item tip compares against one equipped item, or
	/// against both hands when two are equipped.
	/// </summary>
	private void OnGetChatItemInfo(params object[] args)
	{
		if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Chat/ChatPanel"))
		{
			return;
		}
		ClientGoodsInfo obj = ClientGoodsInfo.fromGoodsInfoList(args[0] as NetProtocol.GoodsInfoList);
		InvGameItem equipItem = new InvGameItem(obj);
		var tips = ManagerTemplate<UIManager>.instance.CreateTips();
		var hasEquips = ManagerTemplate<ItemManager>.instance.HasEquip(equipItem);
		if(hasEquips.Count == 1)
		{
			var hasEquip1 = hasEquips[0];
			tips.AddCompare(hasEquip1, "佩戴后属性");
		}
		else if(hasEquips.Count == 2)
		{
			var hasEquip1 = hasEquips[0];
			var hasEquip2 = hasEquips[1];
			tips.AddCompare(hasEquip1, "对比右手");
			tips.AddCompare(hasEquip2, "对比左手");
		}
		tips.ShowTips(equipItem,null);
	}

	/// <summary>
	/// Destroys all existing containers and clears the dictionary first, so a null list leaves an
	/// empty view.
	/// </summary>
	public void ShowMsg(List<ChatData> msgList, int channel)
	{
		latestChatId = 0;
		latestShownItem = null;
		var originals = ListParent.GetComponentsInChildren<ChatMessageItemContainer>();
		foreach(var item in originals)
		{
			item.gameObject.SetActive(false);
			GameObject.Destroy(item.gameObject);
		}
		ChatItemViewDict.Clear();
		if(null == msgList)
		{
			return;
		}
		ChannelChatListCount = msgList.Count;
		ChatItemIndex = ChannelChatListCount;
		// A copy is kept, so later changes to the caller's list do not affect paging.
		ChannelChatList = new List<ChatData>(msgList.ToArray());
		if(tp.value == tp.to)
		{
			// Only builds while the panel is fully open; otherwise _cannceled defers it to
			// _OnMoveFinished.
			AddChatItemsToList(ChannelChatList, 5);
			ListParent.Reposition();
			ResetScrollPosition();
			ShowMsgAsyn();
		}
		else
		{
			_cannceled = true;
		}
	}

	/// <summary>
	/// Loads without a count limit (num -1) until the newest item is out of view or the list runs
	/// out.
	/// </summary>
	private void ShowMsgAsyn(bool isReScrollView=true)
	{
		if(_isLoadingChatMessage)
		{
			return;
		}
		StartCoroutine(_DoShowMsgAsyn(isReScrollView));
	}

	private void _AddMsgAsynAfterScroll()
	{
		if(_isLoadingChatMessage)
		{
			return;
		}
		StartCoroutine(_DoShowMsgAsyn(false, true, 5));
	}

	/// <summary>
	/// Waits a frame so the layout settles, then adds the next older message if the newest item is
	/// still visible; each step starts a new coroutine with num counted down.
	/// </summary>
	private IEnumerator _DoShowMsgAsyn(bool isReScrollView=true, bool ifKeepPosition=false, int num=-1)
	{
		_isLoadingChatMessage = true;
		yield return null;
		if(((num == -1 && null != latestShownItem && _IsVisible(latestShownItem)) || (num > 0 && null != latestShownItem && _IsVisible(latestShownItem))))
		{
			// With 20 messages and 5 shown, start is 14, the newest message not yet shown; below 0
			// all are shown.
			int start = ChannelChatList.Count - shownCount - 1;
			if(start >= 0)
			{
				if(null == _firstAddedGo)
				{
					// AddMsg also makes the added item latestShownItem, so the next visibility
					// check is on that older item; it returns null when the channel does not
					// match.
					_firstAddedGo = AddMsg(ChannelChatList[start], false);
				}
				else
				{
					AddMsg(ChannelChatList[start], false);
				}
				shownCount++;
				latestChatId = ChannelChatList[start].ChatID;
				_isAdded = true;
				ListParent.Reposition();
				if(isReScrollView)
				{
					ResetScrollPosition();
				}
				// A limited count goes 5, 4, and so on; at 0 the num > 0 test fails and the chain
				// ends.
				StartCoroutine(_DoShowMsgAsyn(isReScrollView, ifKeepPosition, num == -1 ? num : (--num)));
			}
			else
			{
				_isLoadingChatMessage = false;
			}
		}
		else
		{
			_isLoadingChatMessage = false;
			if(isReScrollView)
			{
				ResetScrollPosition();
			}
			// Resets the batch markers, ready for the next drag-triggered load.
			if(ifKeepPosition && _isAdded)
			{
				_isAdded = false;
				if(null != _firstAddedGo)
				{
					var firstTransform = _Get1stScrollItem();
					_firstAddedGo = null;
				}
			}
		}
	}

	private void _Position(Vector3 vec)
	{
		ScrollView.DisableSpring();
	}

	/// <summary>
	/// Returns the last entry of ListParent's child list, or null when there are none.
	/// </summary>
	private Transform _Get1stScrollItem()
	{
		var childList = ListParent.GetChildList();
		if(childList.Count > 0)
		{
			return childList[childList.Count - 1];
		}
		return null;
	}

	/// <summary>
	/// An item counts as visible when any widget in its title or content layout is visible in the
	/// clipping panel.
	/// </summary>
	private bool _IsVisible(ChatMessageItem cmi)
	{
		if(cmi.title != null && _IsVisible(cmi.title))
		{
			return true;
		}
		if(cmi.content != null && _IsVisible(cmi.content))
		{
			return true;
		}
		return false;
	}

	private bool _IsVisible(ChatMessageLayout layout)
	{
		for(int i = 0; i < layout.contents.Count; ++i)
		{
			if(panel.IsVisible(layout.contents[i].widget))
			{
				return true;
			}
		}
		return false;
	}

	//根据消息类型选择频道  页签  
	void SelectChannelByType(int channel)
	{
		SelectChannel = channel;

		if(channelBtns[channel] != null)
		{
			channelBtns[channel].value = true;
		}
		else
		{
			channelBtns[0].value = true;
		}
	}

	//添加消息项  
	private void AddChatItemsToList(List<ChatData> msgList, int CreatCount)
	{
		List<ChatData> showList=null;
		if(msgList.Count>CreatCount)
		{
			showList = msgList.GetRange(msgList.Count-CreatCount, CreatCount);
		}
		else
		{
			showList=msgList;
		}
		// Reset to 0, and then updated after each new item, so each item's SetData gets the time
		// of the new item before it (0 for the first).
		_lastMessageTime = 0;
		foreach(var chatInfo in showList)
		{
			GameObject obj = null;
			// Items already known are moved back under ListParent and reactivated instead of being
			// created again.
			if(ChatItemViewDict.ContainsKey(chatInfo.ChatID))
			{
				obj = ChatItemViewDict[chatInfo.ChatID];
				obj.transform.parent.transform.parent = ListParent.transform;

				obj.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				obj = AddItem(chatInfo);
				ChatItemViewDict.Add(chatInfo.ChatID, obj);
				
				_lastMessageTime = chatInfo.ChatInfo.time;
				latestChatId = Math.Max(chatInfo.ChatID, latestChatId);
			}
			obj.transform.parent.gameObject.name = getChatItemName(chatInfo.ChatID);
			
			// latestShownItem ends up as the item with the highest chat id in the batch.
			if(null == latestShownItem || latestShownItem.chatId < chatInfo.ChatID)
			{
				latestShownItem = obj.GetComponent<ChatMessageItem>();
			}
		}
		shownCount = showList.Count;
		ListParent.Reposition();
	}

	/// <summary>
	/// Skips ids already shown and repositions once; the scroll is reset unless the user has
	/// dragged, or when one of the messages is the player's own.
	/// </summary>
	public void AddMsg(List<ChatData> resps)
	{
		foreach(var resp in resps)
		{
			if(!ChatItemViewDict.ContainsKey(resp.ChatID))
			{
				AddMsg(resp, false);
			}
		}
		ListParent.Reposition();
		if(!IsDragScrollView || _HasSelfMessage(resps))
		{
			// Deferred with Invoke instead of a direct call.
			Invoke("ResetScrollPosition", 0f);
		}
	}

	private bool _HasSelfMessage(List<ChatData> resps)
	{
		return resps.Exists(
			(e) => { return e.ChatInfo.talk_player_id == PlayerManager.me.id; }
		);
	}

	private GameObject _firstAddedGo = null;
	private bool _isAdded = false;

	/// <summary>
	/// At 50 or more items, the one with the smallest key below 0x7fffffff is destroyed with its
	/// container before anything is added; this eviction happens even when the message's channel
	/// does not match.
	/// </summary>
	public GameObject AddMsg(ChatData ChatResp, bool isReposition=true)
	{
		//限制消息的条数  
		if(ChatItemViewDict.Count >= 50)
		{
			long chatId = 0x7fffffff;
			GameObject go = null;
			long del_key = 0;
			foreach(var item in ChatItemViewDict)
			{
				if(item.Key < chatId)
				{
					chatId = item.Key;
					go = item.Value;
					del_key = item.Key;
				}
			}
			if(null != go)
			{
				GameObject.Destroy(go.transform.parent.gameObject);
				ChatItemViewDict.Remove(del_key);
			}
		}

		// Only messages for the selected channel, or any message while viewing CHANNEL_ALL, are
		// shown; others return null.
		if(SelectChannel == ChatResp.ChatInfo.channel || SelectChannel == ChatProxy.CHANNEL_ALL)
		{
			GameObject go = AddItem(ChatResp);

			if(!ChatItemViewDict.ContainsKey(ChatResp.ChatID))
			{
				ChatItemViewDict.Add(ChatResp.ChatID, go);
			}
			latestShownItem = go.GetComponent<ChatMessageItem>();

			go.transform.parent.gameObject.name = getChatItemName(ChatResp.ChatID);
			_lastMessageTime = (long)Mathf.Max((float)chatProxy.lastTalkTime, (float)ChatResp.ChatInfo.time);
			if(isReposition)
			{
				ListParent.Reposition();
				if(!IsDragScrollView || ChatResp.ChatInfo.talk_player_id == PlayerManager.me.id)
				{
					Invoke("ResetScrollPosition", 0f);
				}
			}

			return go;
		}
		return null;
	}

	/// <summary>
	/// Pads the id to 12 digits, for example 123 becomes "000000000123", so names have equal length
	/// and compare in numeric order.
	/// </summary>
	private string getChatItemName(long ChannelChatListCount)
	{
		string str = "";

		str = ChannelChatListCount.ToString();

		str = str.PadLeft(12,'0');
		
		return str;
	}

	private GameObject systemTipObj = null;

	/// <summary>
	/// A single tip object is reused; its text is set only when first built, and later calls
	/// re-show it and rename it with the next counter value.
	/// </summary>
	public void AddSystemTip(string msg)
	{
		if(null == systemTipObj)
		{
			NetProtocol.RespChatInfo info = new NetProtocol.RespChatInfo();
			info.time = ManagerTemplate<TimeManager>.instance.CurServerTime();
			info.is_horn = 6;
			info.content_type = 2;
			info.content = msg;
			systemTipObj = AddItem(ChatData.CreateChatData(info));
		}
		systemTipObj.gameObject.SetActive(true);
		systemTipObj.transform.parent.gameObject.name = getChatItemName(ChannelChatListCount++);
		ListParent.Reposition();
		Invoke("ResetScrollPosition", 0f);
	}

	/// <summary>
	/// Overwrites the channel in the passed data before building the item.
	/// </summary>
	private GameObject AddMsgItem(ChatData msgData, byte type)
	{
		msgData.ChatInfo.channel = type;
		var msg = AddItem(msgData);
		return msg;
	}

	/// <summary>
	/// Takes a pooled NewMsgItem under ListParent, named by the chat id padded to at least two
	/// digits (7 becomes "07"), and returns the chosen variant, not the container.
	/// </summary>
	private GameObject AddItem(ChatData info)
	{
		GameObject msg = Pool.Get("UI/Prefab/Chat/NewMsgItem", ListParent.transform);
		msg.name = info.ChatID.ToString().PadLeft(2, '0');
		ChatMessageItem msgView = _GetChatMsgItem(msg, info);
		msgView.contentColor = GetMsgColor(info.ChatInfo.channel);
		if(info.ChatInfo.channel == (int)emChannelType.CHANNEL_TYPE_SYSTEM)
		{
			msgView.headerColor = GetMsgColor(info.ChatInfo.channel);
		}
		msgView.SetData(info, _lastMessageTime);
		return msgView.gameObject;
	}

	/// <summary>
	/// System-channel messages and those with talk_player_id 0 use the sys variant with its
	/// check-player button scaled to zero; the player's own messages use me and all others use
	/// other. Hidden variants are also scaled to zero. Returns null when the container is missing.
	/// </summary>
	private ChatMessageItem _GetChatMsgItem(GameObject go, ChatData info)
	{
		ChatMessageItemContainer container = Pool.GetComponent<ChatMessageItemContainer>(go);
		if(null == container)
		{
			return null;
		}
		if(info.ChatInfo.channel == (int)emChannelType.CHANNEL_TYPE_SYSTEM || info.ChatInfo.talk_player_id == 0)
		{
			container.me.gameObject.SetActive(false);
			container.other.gameObject.SetActive(false);
			container.me.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			container.other.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			container.sys.gameObject.SetActive(true);
			container.sys.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			container.sys.btnCheckPlayer.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			return container.sys;
		}
		else
		{
			if(PlayerManager.me.id == info.ChatInfo.talk_player_id)
			{
				container.me.gameObject.SetActive(true);
				container.me.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				container.other.gameObject.SetActive(false);
				container.other.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				container.sys.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				container.sys.gameObject.SetActive(false);
				return container.me;
			}
			else
			{	
				container.sys.gameObject.SetActive(false);
				container.me.gameObject.SetActive(false);
				container.other.gameObject.SetActive(true);
				container.sys.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				container.me.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				container.other.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				return container.other;
			}
		}
	}

	public void ResetScrollPosition()
	{
		ScrollView.ResetPosition();
	}

	/// <summary>
	/// Each branch returns the same NGUI color tag "[000000]".
	/// </summary>
	public static string GetMsgColor(byte chatType)
	{
		if(chatType == 0)
		{
			return "[000000]";
		}
		else if(chatType == ConfigGroup.CHAT_CHANNEL_WORLD)
		{
			return"[000000]";
		}
		else if(chatType == ConfigGroup.CHAT_CHANNEL_GUILD)
		{
			return "[000000]";
		}
		else if(chatType == ConfigGroup.CHAT_CHANNEL_TEAM)
		{
			return "[000000]";
		}
		else if(chatType == ConfigGroup.CHAT_CHANNEL_PRIVATE)
		{
			return "[000000]";
		}
		else if(chatType == 12)
		{
			return "[000000]";
		}
		else 
		{
			return "[000000]";
		}
	}
}
