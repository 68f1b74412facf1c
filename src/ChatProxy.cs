/*
 * Keeps the client's chat state between server replies and the chat views. Outgoing requests are
 * built from view data and sent by protocol code. Live replies and system tips go through
 * AddMessage, which stores the line, queues it in _pending and bumps that channel's unread count;
 * history replies are only stored. Storage keeps one capped list across all channels plus one list
 * per channel. FlushChatMessage later empties _pending and notifies the views per channel. A voice
 * line the player sent is shown at once and then patched in place when the server echoes it.
 */
using System.Collections.Generic;
using NetProtocol;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Chat state and traffic: sends chat (61001), GM commands (61002), history (61003) and voice
/// clip (61010) requests; keeps the received lines per channel with unread counts, and hands new
/// lines to the views in batches (FlushChatMessage, driven by ChatMessageTicker).
/// </summary>
public class ChatProxy : Proxy
{
    /// <summary>
    /// Declared new static so this proxy is registered and retrieved under its own name, hiding the
    /// base Proxy NAME.
    /// </summary>
    public new static string NAME = "ChatProxy";

    public const int CHAT_CODE = 61001;
    public const int GM_CODE = 61002;
    public const int HISTORY_CODE = 61003;
    public const int SOUND_CODE = 61010;

    /// <summary>
    /// CHANNEL_ALL acts as a selector for the getters below: GetChatListByType(0) returns _all and
    /// GetUnreadMessagesNum(0) sums every channel.
    /// </summary>
    public const int CHANNEL_ALL = 0;
    public const int CHANNEL_TEAM = 3;
    public const int CHANNEL_PRIVATE = 4;

    /// <summary>Lines kept per list, as many as the chat panel shows.</summary>
    public const int MAX_MESSAGES = 50;

    /// <summary>Server time of the player's last chat send (set by ChatView, read for the cooldown).</summary>
    public long lastTalkTime = 0;

    /// <summary>
    /// _all and each per-channel list hold the same ChatData objects but are capped separately at
    /// MAX_MESSAGES. After 60 world lines and then one team line, _all keeps 49 world lines plus
    /// the team line, while the world list keeps 50.
    /// </summary>
    private List<ChatData> _all = new List<ChatData>();
    private Dictionary<int, List<ChatData>> _byChannel = new Dictionary<int, List<ChatData>>();
    private Dictionary<int, int> _unread = new Dictionary<int, int>();
    /// <summary>
    /// Lines added since the last FlushChatMessage; history lines never enter it.
    /// </summary>
    private List<ChatData> _pending = new List<ChatData>();
    /// <summary>
    /// The player's own voice line, shown before the server echoed it; only one is held at a time.
    /// </summary>
    private ChatData _pendingSpeech = null;
    private ChatMessageTicker _ticker;

    public ChatProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent(CHAT_CODE, OnChatResp);
        ProtocolManager.instance.AddProtocolListent(HISTORY_CODE, OnHistoryResp);
        ProtocolManager.instance.AddProtocolListent(SOUND_CODE, OnSoundResp);
        EventManager.instance.AddEventListener(EventManager.instance, TipsNotes.CHAT_TIPS, OnChatTips);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", RequestGroupHistory);
        // The ticker that drives FlushChatMessage is created only when the engine instance exists;
        // without it, queued lines reach the views only if something else calls FlushChatMessage.
        if (ZALMERIOBaseEngine.instance != null)
        {
            _ticker = new ChatMessageTicker();
            ZALMERIOBaseEngine.AddTickObject(_ticker);
        }
        // With no PlayerManager.me yet, only the world request goes out; the guild and team
        // requests follow on GET_HERO_INFO.
        RequestHistory();
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CHAT_CODE, OnChatResp);
        ProtocolManager.instance.RemoveProtocolListent(HISTORY_CODE, OnHistoryResp);
        ProtocolManager.instance.RemoveProtocolListent(SOUND_CODE, OnSoundResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, TipsNotes.CHAT_TIPS, OnChatTips);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", RequestGroupHistory);
        if (_ticker != null && ZALMERIOBaseEngine.instance != null)
        {
            ZALMERIOBaseEngine.RemoveTickObject(_ticker);
        }
        _ticker = null;
    }

    #region requests
    public void SendMsg(SendChatMSG msg)
    {
        if (msg == null)
        {
            return;
        }
        ChatReq req = new ChatReq();
        req.channel = msg.channel;
        req.is_horn = msg.isHorn;
        req.sound_length = msg.soundTime;
        req.chat_param = msg.param;
        req.content_type = msg.contentType;
        // Null item lists and strings become empty arrays and empty strings, so the request never
        // carries null in these fields.
        req.item_infos = msg.items == null ? new long[0] : msg.items.ToArray();
        req.content = msg.msg ?? string.Empty;
        req.sound_url = msg.soundUrl ?? string.Empty;
        ProtocolManager.instance.SendMessage(CHAT_CODE, req);
    }

    public void SentGM(string content)
    {
        GmCmdReq req = new GmCmdReq();
        req.content = content;
        ProtocolManager.instance.SendMessage(GM_CODE, req);
    }

    public void GetSoundData(int soundId)
    {
        ChatRequestSoundReq req = new ChatRequestSoundReq();
        req.sound_id = soundId;
        ProtocolManager.instance.SendMessage(SOUND_CODE, req);
    }

    /// <summary>
    /// Shows the player's own voice line at once, before the server has the clip; the server's
    /// copy then only fills in its url (UPDATE_SOUND_MSG_URL).
    /// </summary>
    public void SendFakeSoundSpeech(ChatResp resp)
    {
        if (resp == null || resp.resp_chat_info == null)
        {
            return;
        }
        // The line takes the normal AddMessage path, so it is stored, queued and counted as unread
        // like any received line.
        _pendingSpeech = AddMessage(resp.resp_chat_info, false, null);
    }

    /// <summary>History of the world channel, and of the guild and team the player is in.</summary>
    private void RequestHistory()
    {
        RequestHistory((byte)SendChatMSG.ChatType.World, 0);
        RequestGroupHistory();
    }

    /// <summary>History of the guild and team the player is in, asked again once the hero's info (13001) gives them.</summary>
    private void RequestGroupHistory(params object[] args)
    {
        PlayerAllInfo me = PlayerManager.me;
        if (me == null)
        {
            return;
        }
        if (me.guild_id > 0)
        {
            RequestHistory((byte)SendChatMSG.ChatType.Guild, me.guild_id);
        }
        if (me.team_id > 0)
        {
            RequestHistory((byte)SendChatMSG.ChatType.Team, me.team_id);
        }
    }

    private void RequestHistory(byte type, long para)
    {
        ChatRequestHistoryReq req = new ChatRequestHistoryReq();
        req.type = type;
        req.para = para;
        ProtocolManager.instance.SendMessage(HISTORY_CODE, req);
    }
    #endregion

    #region replies
    private void OnChatResp(params object[] args)
    {
        // args[0] is the reply's result code and args[1] the decoded body; any non-zero code drops
        // the reply.
        if ((int)args[0] != 0)
        {
            return;
        }
        ChatResp resp = args[1] as ChatResp;
        if (resp == null || resp.resp_chat_info == null)
        {
            return;
        }
        RespChatInfo info = resp.resp_chat_info;
        PlayerAllInfo me = PlayerManager.me;
        // A reply counts as the echo of the pending voice line when it comes from the player and
        // carries a sound url. The existing ChatData is patched in place, so the copy already in
        // _all and in its channel list changes too. No second line, unread count or flush entry is
        // made.
        if (_pendingSpeech != null && me != null && info.talk_player_id == me.id && !string.IsNullOrEmpty(info.sound_url))
        {
            ChatData speech = _pendingSpeech;
            _pendingSpeech = null;
            speech.ChatInfo.id = info.id;
            speech.ChatInfo.sound_url = info.sound_url;
            speech.ChatInfo.time = info.time;
            SendNotification(ChatNotes.UPDATE_SOUND_MSG_URL, speech);
            return;
        }
        AddMessage(info, false, null);
    }

    private void OnHistoryResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        ChatRequestHistoryResp resp = args[1] as ChatRequestHistoryResp;
        if (resp != null && resp.info_list != null)
        {
            foreach (RespChatInfo info in resp.info_list)
            {
                if (info != null)
                {
                    // History lines are only stored: they skip _pending, the unread counts, and
                    // the horn, team and private notifications of AddMessage.
                    Store(ChatData.CreateChatData(info));
                }
            }
        }
        // Sent even when the reply holds no list, but not when the result code is non-zero.
        SendNotification(ChatNotes.GET_CHAT_HISTORY_COMP);
    }

    private void OnSoundResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        ChatRequestSoundResp resp = args[1] as ChatRequestSoundResp;
        if (resp != null)
        {
            SendNotification(ChatNotes.RECEIVE_SOUND_DATA, resp);
        }
    }

    /// <summary>A system tip shown in a chat channel (TipsMediator): args are the ChatResp and the tip's title.</summary>
    private void OnChatTips(params object[] args)
    {
        ChatResp resp = args[0] as ChatResp;
        if (resp == null || resp.resp_chat_info == null)
        {
            return;
        }
        // The title is optional; a missing second argument, or one that is not a string, gives a
        // null title.
        AddMessage(resp.resp_chat_info, true, args.Length > 1 ? args[1] as string : null);
    }
    #endregion

    private ChatData AddMessage(RespChatInfo info, bool isTips, string title)
    {
        ChatData data = ChatData.CreateChatData(info);
        data.isTipsChat = isTips;
        data.title = title;
        Store(data);
        _pending.Add(data);
        int unread;
        // TryGetValue leaves unread at 0 for a channel not yet seen, so the first line on channel
        // 3 sets its count to 1.
        _unread.TryGetValue(info.channel, out unread);
        _unread[info.channel] = unread + 1;

        if (info.is_horn == 1)
        {
            SendNotification(TipsNotes.ADD_BBMSG, info);
        }
        if (info.channel == CHANNEL_TEAM)
        {
            EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, "UPDATE_PARTY_CHAT_INFO", info);
        }
        PlayerAllInfo me = PlayerManager.me;
        // A private line raises the chat button status only when it comes from another player with
        // a non-zero id and the chat panel is closed.
        if (info.channel == CHANNEL_PRIVATE && me != null && info.talk_player_id != me.id && info.talk_player_id != 0
            && !ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Chat/ChatPanel"))
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_BTN_CHAT_MESSAGE_STATUS", data);
        }
        return data;
    }

    private void Store(ChatData data)
    {
        Append(_all, data);
        List<ChatData> list;
        if (!_byChannel.TryGetValue(data.ChatInfo.channel, out list))
        {
            list = new List<ChatData>();
            _byChannel[data.ChatInfo.channel] = list;
        }
        Append(list, data);
    }

    private static void Append(List<ChatData> list, ChatData data)
    {
        list.Add(data);
        // Drops the oldest line once the list passes 50, so a list never holds more than
        // MAX_MESSAGES lines after Append.
        if (list.Count > MAX_MESSAGES)
        {
            list.RemoveAt(0);
        }
    }

    /// <summary>Lines of one channel, oldest first; channel 0 gives every channel.</summary>
    public List<ChatData> GetChatListByType(int channel)
    {
        if (channel == CHANNEL_ALL)
        {
            // Returns copies, so callers can reorder or trim the list without touching storage;
            // the ChatData objects themselves are shared.
            return new List<ChatData>(_all);
        }
        List<ChatData> list;
        return _byChannel.TryGetValue(channel, out list) ? new List<ChatData>(list) : new List<ChatData>();
    }

    public int GetUnreadMessagesNum(int channel)
    {
        if (channel == CHANNEL_ALL)
        {
            int sum = 0;
            foreach (int n in _unread.Values)
            {
                sum += n;
            }
            return sum;
        }
        int count;
        return _unread.TryGetValue(channel, out count) ? count : 0;
    }

    public void ResetUnreadMessages(int channel)
    {
        if (channel == CHANNEL_ALL)
        {
            _unread.Clear();
            return;
        }
        _unread[channel] = 0;
    }

    /// <summary>Hands the lines received since the last flush to the views, one batch per channel (FLUSH_MSG).</summary>
    public void FlushChatMessage()
    {
        if (_pending.Count == 0)
        {
            return;
        }
        // The queue is swapped out before any notification is sent, so lines added by handlers
        // during the flush go into the next batch.
        List<ChatData> pending = _pending;
        _pending = new List<ChatData>();
        Dictionary<int, List<ChatData>> byChannel = new Dictionary<int, List<ChatData>>();
        List<int> order = new List<int>();
        // Channels are notified in the order they first appear, and lines within each keep arrival
        // order: pending [world A, team B, world C] gives FLUSH_MSG (world, [A, C]) and then
        // (team, [B]).
        foreach (ChatData data in pending)
        {
            int channel = data.ChatInfo.channel;
            if (!byChannel.ContainsKey(channel))
            {
                byChannel[channel] = new List<ChatData>();
                order.Add(channel);
            }
            byChannel[channel].Add(data);
        }
        foreach (int channel in order)
        {
            SendNotification(ChatNotes.FLUSH_MSG, new KeyValuePair<int, List<ChatData>>(channel, byChannel[channel]));
        }
    }
}
