/*
 * Connects the chat panel and the main-menu chat strip to the chat command and proxy. Incoming
 * messages, single or batched per channel, are added to the open panel and to the strip. Outgoing
 * text or voice passes through a fixed chain: custom and GM commands, then horn or normal sending,
 * then a level check, then a SendChatMSG built from the panel's selected channel. That message
 * goes to ChatCommand. The chatView field is set only when a handler opens the panel or finds it
 * already shown, and the send and build steps read it directly, so they expect the panel to have
 * been opened first.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using UnityEngine;

public class ChatMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME; ChatModule uses this key to register and later remove the mediator.
    /// </summary>
    public new static string NAME = "ChatMediator";

    /// <summary>
    /// Path of the chat panel, used by every UIManager show, lookup and is-shown check in this
    /// class.
    /// </summary>
    private const string CHAT_PANEL_PATH = "UI/Prefab/Chat/ChatPanel";

    /// <summary>
    /// ChatView component of the chat panel, cached once a handler opens or finds the panel; null
    /// before that.
    /// </summary>
    private ChatView chatView;

    private ChatShotcutView shortcutView;

    public ChatShotcutView ShortcutView
    {
        // Resolved lazily from the main menu's chat part; while the menu or that part is missing
        // it returns null, and the next read tries again.
        get
        {
            if (shortcutView == null && ManagerTemplate<UIManager>.instance.MainMenuUI != null
                && ManagerTemplate<UIManager>.instance.MainMenuUI.chatpart != null)
            {
                shortcutView = ManagerTemplate<UIManager>.instance.MainMenuUI.chatpart.GetComponent<ChatShotcutView>();
            }
            return shortcutView;
        }
    }

    /// <summary>
    /// The data argument is not used; only NAME goes to the base mediator.
    /// </summary>
    public ChatMediator(object data)
        : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(Notes.GET_MSG);
        list.Add(Notes.ADD_BBMSG);
        list.Add(Notes.SEND_SPEAKER_MSG);
        list.Add(Notes.SEND_MSG);
        list.Add(Notes.SEND_MICRO_MSG);
        list.Add(Notes.DELETE_MSG);
        list.Add(Notes.SHOW_CHANNEL_MSG);
        list.Add(Notes.SHOW_MSG_PANEL);
        list.Add(Notes.CHAT_PRIVATE);
        list.Add(Notes.CHAT_TEAM);
        list.Add(Notes.CHAT_SHOW_GOODS);
        list.Add(Notes.GET_SOUND_SPEECH);
        list.Add(Notes.UPDATE_SOUND_MSG_URL);
        list.Add(Notes.GET_CHAT_HISTORY_COMP);
        list.Add(Notes.CHAT_SHOW_BY_GOODS);
        list.Add(Notes.FLUSH_MSG);
        return list;
    }

    ///<summary>
    ///消息通知
    ///</summary >
    public override void HandleNotification(INotification notification)
    {
        // Each note carries a different body: a ChatData, a channel with its message list, a
        // string, a SoundData, an int channel and so on. `as` casts give null on a wrong type,
        // while the unboxing casts throw.
        switch (notification.Name)
        {
            case Notes.GET_MSG:
                OnGetMsg(notification.Body as ChatData);
                break;
            case Notes.FLUSH_MSG:
                OnGetMsg((KeyValuePair<int, List<ChatData>>)notification.Body);
                break;
            case Notes.GET_CHAT_HISTORY_COMP:
                OnGetHistoryMsg();
                break;
            case Notes.SEND_MSG:
                SendMsgReq(notification.Body as string);  //消息通知
                break;
            case Notes.ADD_BBMSG:
                UpdaetSpeakerCount();
                break;
            case Notes.SEND_MICRO_MSG:
                // Voice messages pass empty text, so GMSpeaker sees an empty trimmed string and
                // returns false, letting the send continue.
                SendMsgReq(string.Empty, (SoundData)notification.Body);
                break;
            case Notes.SHOW_CHANNEL_MSG:
                ShowChannelMsg( (int)notification.Body);
                break;
            case Notes.SHOW_MSG_PANEL:
                OnShowMsgPanel((int)notification.Body);
                break;
            case Notes.CHAT_PRIVATE:
                OnChatPrivate(notification.Body as ChatPrivateOBJ);
                break;

            case Notes.CHAT_TEAM:
                OnChatTeam((SendChatMSG.ChatType)notification.Body);
                break;
            case Notes.CHAT_SHOW_GOODS:
                OnChatShowGoods(notification.Body as ChatShowGoods);      //show goods
                break;
            case Notes.GET_SOUND_SPEECH:
                OnGetSoundSpeechContent((SoundData)notification.Body);
                break;
            case Notes.UPDATE_SOUND_MSG_URL:
                OnUpdateSoundMsgURL(notification.Body as ChatData);
                break;
            case Notes.CHAT_SHOW_BY_GOODS:
                ChatShowByGoodsUse();
                break;
            default:
                break;
        }
    }


    private void OnChatShowGoods(ChatShowGoods chatShowGoods)
    {
        // Stays on the private channel if the panel is showing it; otherwise the panel opens on
        // the all-channels view.
        int channel = chatView != null && chatView.SelectChannel == ConfigGroup.CHAT_CHANNEL_PRIVATE ? ConfigGroup.CHAT_CHANNEL_PRIVATE : ChatProxy.CHANNEL_ALL;

        // Whichever branch runs, chatView is set before the item is inserted, either by opening
        // the panel or by taking the component of the panel already shown.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow(CHAT_PANEL_PATH))
        {
            OnShowMsgPanel(channel);
        }
        else if (chatView == null)
        {
            chatView = ManagerTemplate<UIManager>.instance.getPanel(CHAT_PANEL_PATH).gameObject.GetComponent<ChatView>();
        }
        chatView.ShowGoodsToOther(chatShowGoods);
    }

    private void OnGetHistoryMsg()
    {
        if (null != ShortcutView)
        {
            ShortcutView.Init();
        }
    }

    private void OnUpdateSoundMsgURL(ChatData data)
    {
        if (chatView != null)
        {
            // Finds the message row by ChatID and refills it with the updated data; nothing
            // happens if the panel or the row is missing.
            GameObject gObj = chatView.GetChatItemView(data.ChatID);
            if (gObj != null && null != chatView)
            {
                long lastMessageTime = null == chatView ? 0 : chatView.lastMessageTime;
                gObj.GetComponent<ChatMessageItem>().SetData(data, lastMessageTime);
            }
        }
    }

    /// <summary>
    /// 语音聊天，提取문字
    /// </summary>
    /// <param name="sData"></param>
    private void OnGetSoundSpeechContent(SoundData sData)
    {
        // Builds a ChatResp locally, shaped like a received message, and hands it to ChatCommand
        // with the SEND_SOUND_SPEECH type. content_type is 2 with auto-translate on and 1 without
        // it. sound_length is cast to a byte, so a time of 300 becomes 44.
        ChatResp chatMsg = new ChatResp();
        RespChatInfo chatInfo = new RespChatInfo();
        // The filtered text is written back into sData as well as used for the message content.
        sData.voiceTxt = SpecialManager.instance.getPeopleWord(sData.voiceTxt);
        FillChatInfo(chatInfo, sData.voiceTxt);
        chatMsg.resp_chat_info = chatInfo;
        chatMsg.resp_chat_info.content_type = (byte)(SettingManager.instance.soundData.IsAutoTranslate ? 2 : 1);
        chatMsg.resp_chat_info.sound_length = (byte)sData.time;
        SendNotification(ChatCommand.NAME, chatMsg, Notes.SEND_SOUND_SPEECH);
    }

    /// <summary>
    /// Needs a non-null chatView. Fills sender fields from the current player and the channel from
    /// the panel selection. When a private partner is set, chat_param and to_player_name take the
    /// partner's values, and vip is overwritten with the partner's VIP.
    /// </summary>
    private void FillChatInfo(RespChatInfo chatInfo, string text)
    {
        // CHANNEL_ALL or -1, the unset selection, maps to the world channel. For example, a panel
        // on CHANNEL_ALL sends to CHAT_CHANNEL_WORLD, while a panel on the guild channel keeps the
        // guild channel.
        chatInfo.channel = (byte)(chatView.SelectChannel != ChatProxy.CHANNEL_ALL &&
                                  chatView.SelectChannel != -1 ? chatView.SelectChannel : ConfigGroup.CHAT_CHANNEL_WORLD);
        chatInfo.is_horn = 0;
        chatInfo.chat_param = 0;
        chatInfo.content_type = 1;
        chatInfo.content = text;
        chatInfo.sound_length = 0;
        chatInfo.sound_url = string.Empty;
        chatInfo.talk_player_id = PlayerManager.me.id;
        chatInfo.talk_player_name = PlayerManager.me.nick_name;
        chatInfo.talk_player_sex = PlayerManager.me.sex;
        chatInfo.to_player_name = string.Empty;
        chatInfo.to_vip = 0;
        chatInfo.time = TimeManager.instance.CurServerTime();
        chatInfo.vip = PlayerManager.me.vip;
        chatInfo.icon_url = PlayerManager.me.icon_url;
        chatInfo.charge_card_type = (short)ManagerTemplate<NewActivityManager>.instance.GetNianOrYueCardType();
        if (chatView.privateChatPlayerID > 0)
        {
            chatInfo.chat_param = chatView.privateChatPlayerID;
            chatInfo.to_player_name = chatView.privateChatPlayerName;
            chatInfo.vip = (byte)chatView.privateChatPlayerVIP;
        }
    }



    /// <summary>
    /// GM and custom commands are checked first so that command text is never sent as chat. After
    /// that, the horn toggle decides between a horn send and a normal send.
    /// </summary>
    private void SendMsgReq(string content, SoundData soundData = null)
    {
        //GM控制
        if (GMSpeaker(content))
        {
            return;
        }

        //如果发送的小喇叭消息
        if (chatView != null && chatView.SpeakerIcon != null && chatView.SpeakerIcon.sendToggle != null && chatView.SpeakerIcon.sendToggle.value)
        {
            // A horn send needs at least one item 341201 or the VIP free-trumpet privilege.
            // Without either, tip 5062 is shown and the mall dialog opens for that item instead.
            if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(341201) > 0 || ManagerTemplate<VipManager>.instance.GetVipPrivilegeFreeTrumpet() == true)
            {
                SendSpeakerMsg(content, soundData);
            }
            else
            {
                TipsManager.ShowTip(5062);
                SendNotification("mall_show_dialog", MallDialog.Open(1, 341201));
            }
        }
        else
        {
            SendMsg(content, soundData);
        }
    }

    private void SendSpeakerMsg(string content, SoundData soundData = null)
    {
        if (!CheckSendMsg())
        {
            return;
        }

        // Voice uses its recognised text and typed text is trimmed. Empty typed text is dropped,
        // but voice goes out even when its text is empty.
        string trimContent = soundData != null ? soundData.voiceTxt : content.Trim();
        if (trimContent.Length == 0 && soundData == null)
            return;

        SendChatMSG sendChatMsg = getChatOBJ(trimContent, soundData);
        // contentType is 1 only for voice without auto-translate; typed text and translated voice
        // get 2.
        sendChatMsg.contentType = soundData != null && !SettingManager.instance.soundData.IsAutoTranslate ? (byte)1 : (byte)2;
        sendChatMsg.channel = (byte)(chatView.SelectChannel != ChatProxy.CHANNEL_ALL && chatView.SelectChannel != -1 ? chatView.SelectChannel : ConfigGroup.CHAT_CHANNEL_WORLD);
        // Overrides the isHorn value of 0 that getChatOBJ set.
        sendChatMsg.isHorn = 1;
        SendNotification(ChatCommand.NAME, sendChatMsg, Notes.SEND_MSG_REQ);
    }


    private void SendMsg(string content, SoundData soundData = null)
    {
        // The level check runs before the unset-channel check, so a low-level player sees the tip
        // even with no channel chosen.
        if (!CheckSendMsg())
        {
            return;
        }

        //未初始化
        if (chatView != null && chatView.SelectChannel == -1)
        {
            return;
        }

        // Whitespace-only text without voice is dropped, for example "   " trims to length 0.
        if (soundData == null && content.Trim().Length == 0)
            return;

        if (soundData == null)
        {
            string trimContent = content.Trim();
            if (trimContent.Length > 0)
            {
                SendChatMSG sendChatMsg = getChatOBJ(trimContent);
                sendChatMsg.contentType = 2;
                SendNotification(ChatCommand.NAME, sendChatMsg, Notes.SEND_MSG_REQ);
            }
        }
        else
        {
            SendChatMSG sendChatMsg = getChatOBJ(soundData.voiceTxt, soundData);
            // Same content-type rule as OnGetSoundSpeechContent: 2 with auto-translate, otherwise
            // 1.
            sendChatMsg.contentType = (byte)(SettingManager.instance.soundData.IsAutoTranslate ? 2 : 1);
            SendNotification(ChatCommand.NAME, sendChatMsg, Notes.SEND_MSG_REQ);
        }
    }

    private void UpdaetSpeakerCount()
    {
        // Refreshes the horn count on ADD_BBMSG, but only while the panel view is cached.
        if (chatView != null)
        {
            chatView.SpeakerIcon.SetSpeakerCount();
        }
    }


    /// <summary>
    /// 定制聊天信息
    /// </summary>
    /// <param name="talkMsg"></param>
    /// <returns></returns>
    private bool CusteomMsg(string talkMsg)
    {
        //eg: !noclip 无碰撞体

        if (talkMsg == "ml@ml")
        {
            ManagerTemplate<UIManager>.instance.OpenTheLogPlane();
            return true;
        }
        if (talkMsg == "@!code!@")
        {
            if(chatView != null)
            {
                chatView.AddSystemTip(GameConfig.GameVersion);
            }
            return true;
        }

        switch (talkMsg)
        {
            case "dz":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonTeamPanel");
                return true;

            case "mall":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mall/ShopPanel");
                return true;
            case "ff":
                ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.SELL_HALL_PANEL);
                return true;
            case "ee":
                ManagerTemplate<UIManager>.instance.ShowUIPanel ("UI/Prefab/MainPanel/FunctionGroupView");
                return true;
            case "cc":
                PrireLin.Managers.SocketManager.instance.Close(true);
                return true;
            case "daily":
                ManagerTemplate<UIManager>.instance.ShowUIPanel ("UI/Prefab/DailyActivity/DailyActivityPanel");
                return true;
            case "tt":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("TestUpdate");
                return true;
            case "ds":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Arena/DungeonPointShopPanel");
                return true;
            case "rc":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel",true,"1");
                return true;
            case "@close":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyLoginGift/CloseGamePanel");
                return true;
            case "zx":
                SendNotification("NEW_VITALITY_SHOW_PANEL");
                return true;
            case "cm":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Arena/ClashPointShopPanel");
                return true;
            case "zz":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarHonorPanel");
                return true;
            case "a":
                return true;
            case "shine":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/OpenSkyBox");
                return true;
            case "ronglu":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2");
                return true;
            case "qiyu":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel",true,"4");
                return true;
            case "kaifu":
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel");
                return true;
            case "cj":
                // Writes the current scene id to the error log.
                Config.SceneTemplate chang_jing = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
                DaltaVo.LogError("......changjingID......." + chang_jing.sceneId.ToString());
                return true;
            case "kf":
                //打开跨服战界面
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/CrossServiceBattle");
                return true;

            case "!noclip":
                ManagerTemplate<DataManager>.instance.noclip = !ManagerTemplate<DataManager>.instance.noclip;
                return false;
            case "!testGp":
                ManagerTemplate<GuildManager>.instance.TestGuildPresent();
                return true;
            case "!resetRE":
                ManagerTemplate<GuildManager>.instance.ResetGuildRedEnvolopeTest();
                return true;
        }
        return false;
    }

    /// <summary>
    /// GM聊天控制
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    private bool GMSpeaker(string content)
    {
        // Empty text returns false so the caller goes on, which is what lets voice messages with
        // empty text through.
        string strip = content.Trim();
        if (strip.Length == 0) return false;

        if (CusteomMsg(strip))
        {
            return true;
        }
        else if (strip.Substring(0, 1) == "!")//快捷GM口令
        {
            SendChatMSG chat = getChatOBJ(strip);
            chat.contentType = (byte)(SendChatMSG.ContentType.Text);
            SendNotification(ChatCommand.NAME, strip, Notes.SENT_GM);
            return true;
        }

        return false;
    }


    //检查发送聊天消息的状态，必须20级才可以向世界发送
    private bool CheckSendMsg()
    {
        // Level below 20 shows a tip and blocks the send. SendMsg and SendSpeakerMsg both call
        // this, whatever the channel.
        if (PlayerManager.me.lv < 20)
        {
            TipsManager.ShowOTTip("chat_world_lv_limit");
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取发送聊天对象
    /// </summary>
    /// <param name="msg">聊天信息</param>
    /// <param name="soundData">语音数据</param>
    private SendChatMSG getChatOBJ(string msg, SoundData soundData = null)
    {
        SendChatMSG sendChatMsg = new SendChatMSG();
        sendChatMsg.msg = msg;
        sendChatMsg.channel = (byte)(chatView.SelectChannel != ChatProxy.CHANNEL_ALL && 
                                     chatView.SelectChannel != -1  ? chatView.SelectChannel : ConfigGroup.CHAT_CHANNEL_WORLD);
        sendChatMsg.isHorn = 0;

        if (soundData != null)
        {
            sendChatMsg.soundUrl = soundData.soundURL;
            sendChatMsg.soundTime = (byte)soundData.time;
        }

        if (sendChatMsg.channel == ConfigGroup.CHAT_CHANNEL_GUILD)
        {
            sendChatMsg.param = PlayerManager.me.guild_id;
        }
        if(sendChatMsg.channel == ConfigGroup.CHAT_CHANNEL_TEAM)
        {
            sendChatMsg.param = PlayerManager.me.team_id;
        }
        if(sendChatMsg.channel == ConfigGroup.CHAT_CHANNEL_PRIVATE)
        {
            sendChatMsg.channel = ConfigGroup.CHAT_CHANNEL_PRIVATE;
            // The private partner's id goes in param so the message is addressed to that player.
            sendChatMsg.param = chatView.privateChatPlayerID;
            // For a private message the private header, when msg starts with privateMSGHead, is
            // cut off the front.
            sendChatMsg.msg = msg.StartsWith(chatView.privateMSGHead, StringComparison.Ordinal) ? msg.Substring(chatView.privateMSGHead.Length) : msg;
        }

        if (chatView.showGoodsObj != null)
        {
            // Only the text after the shown item's name is kept, or the whole text when the name is
            // gone. For example, "Sword hello" with item "Sword" sends " hello" plus the item id.
            int position = msg.IndexOf(chatView.showGoodsObj.goodName);
            string showGoodStr = position < 0 ? sendChatMsg.msg : msg.Substring(position + chatView.showGoodsObj.goodName.Length);
            // Cap on the text after the item name. For example, 45 characters after the name keep
            // only the first 30.
            showGoodStr = showGoodStr.Length <= 30 ? showGoodStr : showGoodStr.Substring(0, 30);
            sendChatMsg.msg = showGoodStr;
            sendChatMsg.items = new List<long>();
            sendChatMsg.items.Add(chatView.showGoodsObj.goodId);
        }
        else
        {
            // Without an item, a 40-character message is cut to its first 30 characters.
            sendChatMsg.msg = sendChatMsg.msg.Length <= 30 ? sendChatMsg.msg : sendChatMsg.msg.Substring(0, 30);
        }

        return sendChatMsg;
    }

    private void OnChatTeam(SendChatMSG.ChatType type)
    {
        // When the panel is not shown, it is opened on the channel whose number is the ChatType
        // value. The method returns quietly if the panel or its ChatView cannot be got.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow(CHAT_PANEL_PATH))
        {
            GameObject gchat = ManagerTemplate<UIManager>.instance.ShowUIPanel(CHAT_PANEL_PATH, false);

            if (gchat == null)
            {
                return;
            }

            chatView = gchat.GetComponent<ChatView>();
            if (chatView == null)
            {
                return;
            }

            chatView.SelectChannel = (int)type;
            ShowChannelMsg(chatView.SelectChannel);
            chatView.ResetPosition();
            chatView.Show();
        }
        else
        {
            if (chatView == null)
            {
                chatView = ManagerTemplate<UIManager>.instance.getPanel(CHAT_PANEL_PATH).gameObject.GetComponent<ChatView>();
            }
            chatView.Show();
        }

        // Both branches end here. Depths 30, 31 and 32 stack the face view above the inner panel,
        // and the inner panel above the root.
        chatView.GetComponent<UIPanel>().depth = 30;
        chatView.panel.depth = 31;
        chatView.FaceView.GetComponent<UIPanel>().depth = 32;
    }

    private void OnChatPrivate(ChatPrivateOBJ data)
    {
        // Opens the panel if needed, then switches its list to the private channel before handing
        // the partner and the message to the view.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow(CHAT_PANEL_PATH))
        {
            OnShowMsgPanel(ChatProxy.CHANNEL_ALL);
        }
        ShowChannelMsg(ConfigGroup.CHAT_CHANNEL_PRIVATE);
        chatView.SendMsgToPlayer(data.playerID, data.playerName, data.playerVIP, data.message);
    }

    private void ShowChannelMsg(int channel)
    {
        // Takes that channel's list from the proxy and shows it; nothing happens when no view is
        // cached.
        if (chatView != null)
        {
            List<ChatData> chatDatas = Proxy.GetChatListByType(channel);
            chatView.ShowMsg(chatDatas, channel);
        }
    }

    private void OnShowMsgPanel( int channel = ChatProxy.CHANNEL_ALL )
    {
        // When the panel is already shown, the channel argument is ignored and the panel is only
        // brought up.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow(CHAT_PANEL_PATH))
        {
            GameObject gchat = ManagerTemplate<UIManager>.instance.ShowUIPanel(CHAT_PANEL_PATH);
            chatView = gchat.GetComponent<ChatView>();

            // The panel opens on the channel asked for.
            chatView.SelectChannel = channel;
            ShowChannelMsg(chatView.SelectChannel);
            chatView.ResetPosition();
            chatView.Show();
        }
        else
        {
            chatView.Show();
        }

    }

    private void  ChatShowByGoodsUse()
    {
        // Only acts while the panel is shown, and then resets its list to the all-channels view.
        if (ManagerTemplate<UIManager>.instance.isPanelShow(CHAT_PANEL_PATH))
        {
            if (chatView == null)
            {
                GameObject chatObject = ManagerTemplate<UIManager>.instance.getPanel(CHAT_PANEL_PATH).gameObject;
                chatView = chatObject.GetComponent<ChatView>();
            }
            ShowChannelMsg(ChatProxy.CHANNEL_ALL);
        }
        
    }


    private void OnGetMsg(ChatData chatResp)
    {
        // The panel is updated only while it is active in the hierarchy; the strip gets the
        // message whenever it can be resolved.
        if(chatView != null && chatView.gameObject.activeInHierarchy)
        {
            chatView.AddMsg(chatResp, true);
        }

        if (null != ShortcutView)
        {
            ShortcutView.AddMsg(chatResp);
        }
    }

    private void OnGetMsg(KeyValuePair<int, List<ChatData>> ChannelAndchatResps)
    {
        if (chatView != null && chatView.gameObject.activeInHierarchy)
        {
            chatView.AddMsg(ChannelAndchatResps.Value);
            // The batch's key is the channel whose animation is played after the messages are
            // added.
            chatView.PlayAnimationByChannel(ChannelAndchatResps.Key);
        }

        if (null != ShortcutView)
        {
            ShortcutView.AddMsg(ChannelAndchatResps.Value);
        }
    }

    public ChatProxy Proxy
    {
        // Looked up from the facade on every read; `as` gives null if the registered proxy is not
        // a ChatProxy.
        get { return Facade.RetrieveProxy(ChatProxy.NAME) as ChatProxy; }
    }
    public override void OnRemove()
    {
    }


}
