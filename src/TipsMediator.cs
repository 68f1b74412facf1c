/*
 * Turns tip notifications into on-screen views and chat messages, and TipsNotes holds the
 * notification names involved. HandleNotification routes seven names to handlers. A TipShowData
 * tip is resolved to its config, its '#' placeholders are expanded into rendered teams, players,
 * items, scenes and so on, and the result is sent as chat through EventManager and shown in pooled
 * views reused per group and tip type. BB messages go through AddBBMsg, which caps and rate-limits
 * them per chat type and queues the rest. Each BILIBILI_RUN_SECOND notification then releases one
 * queued message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using System;
using PureMVC.Interfaces;
using System.Text.RegularExpressions;
using Config;

public class TipsNotes
{
    public const string SHOW_TIPS = "SHOP_TIPS";
    public const string SHOW_PICTURE_TIPS = "SHOW_PICTURE_TIPS";
    public const string SHOW_ANIMATION_TIPS = "SHOW_ANIMATION_TIPS";
    public const string SHOW_PKZW_ANIMATION_TIPS = "SHOW_PLAYER_ANIMATION_TIPS";
    public const string BILIBILI_RUN_SECOND = "BILIBILI_RUN_SECOND";
    public const string CHAT_TIPS = "CHAT_TIPS";
    public const string ADD_BBMSG = "ADD_BBMSG";
    public const string SHOW_HEAD_TEXT_TIPS = "SHOW_HEAD_TEXT_TIPS";
}

public class TipsMediator : Mediator
{
    public new static string NAME = "TipsMediator";
    /// <summary>
    /// Keyed by GetKey(group, tipsType), so repeated tips of one group and type update a single
    /// view instead of spawning new ones.
    /// </summary>
    private Dictionary<string, GameObject> tipsObjectDict = new Dictionary<string, GameObject>();
    private long lastShowBBTime;
    /// <summary>
    /// Messages deferred by AddBBMsg because their chat type fired within the last 3 seconds;
    /// OnBBMsgRunSecond drains them one at a time.
    /// </summary>
    Queue<NetProtocol.RespChatInfo> BBMsgQueue = new Queue<NetProtocol.RespChatInfo>();
    List<BiliBiliView> BBMsgViewList = new List<BiliBiliView>();
    /// <summary>
    /// Chat type mapped to the local time, in seconds, when a message of that type was first shown;
    /// AddBBMsg adds an entry only when none exists.
    /// </summary>
    Dictionary<int, long> bilibiliTimeStamp = new Dictionary<int, long>();
    private char[] chars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
    BiliBiliView.positionType lastPosition;
    /// <summary>
    /// Last y value handed out by GetRandomYPos, used to keep consecutive messages more than 50
    /// units apart vertically.
    /// </summary>
    int lastRandomYPos;
    /// <summary>
    /// Both config tables are loaded on first use and cached here.
    /// </summary>
    VipSpeakercfgTbl cfgData;
    BilibiliPosConfigTbl biliCfgData;

    public TipsMediator(object data)
        : base(NAME)
    {
    }

    /// <summary>
    /// CHAT_TIPS is not in this list, because this class sends it through EventManager rather than
    /// receiving it.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> l = new List<string>();
        l.Add(TipsNotes.SHOW_TIPS);
        l.Add(TipsNotes.ADD_BBMSG);
        l.Add(TipsNotes.BILIBILI_RUN_SECOND);
        l.Add(TipsNotes.SHOW_PICTURE_TIPS);
        l.Add(TipsNotes.SHOW_ANIMATION_TIPS);
        l.Add(TipsNotes.SHOW_HEAD_TEXT_TIPS);
        l.Add(TipsNotes.SHOW_PKZW_ANIMATION_TIPS);
        return l;
    }

    /// <summary>
    /// Each case casts Body to the type its sender must supply, so a body of another type throws
    /// here (as keyword casts give null, other casts throw).
    /// </summary>
    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {
            case TipsNotes.SHOW_TIPS:
                var data1 = notification.Body as TipsManager.TipShowData;
                OnShowTips(data1);
                break;
            case TipsNotes.BILIBILI_RUN_SECOND:
                // Body must be a boxed int; unboxing any other boxed type, even an enum or a byte,
                // throws InvalidCastException.
                OnBBMsgRunSecond((BiliBiliView.positionType)(int)notification.Body);
                break;
            case TipsNotes.ADD_BBMSG:
                AddBBMsg((NetProtocol.RespChatInfo)notification.Body);
                break;
            case TipsNotes.SHOW_PICTURE_TIPS:
                string picture = (string)notification.Body;
                this._OnShowPictureTip(picture);
                break;
            case TipsNotes.SHOW_ANIMATION_TIPS:
                string animation = (string)notification.Body;
                this._OnShowFrameAnimationTip(animation);
                break;
            case TipsNotes.SHOW_PKZW_ANIMATION_TIPS:
                string animation2 = (string)notification.Body;
                this._OnShowPKZWAnimationTip(animation2);
                break;
            case TipsNotes.SHOW_HEAD_TEXT_TIPS:
                string text = (string)notification.Body;
                this._OnShowHeadText(text);
                break;
        }
    }

    /// <summary>
    /// The positionType argument is not used. At most one message leaves the queue per call, and it
    /// skips the cap and timestamp checks in AddBBMsg.
    /// </summary>
    void OnBBMsgRunSecond(BiliBiliView.positionType positionType)
    {
        if (BBMsgQueue.Count > 0)
        {
            var resp = BBMsgQueue.Dequeue();
            // The channel's config is looked up again here; a null result (no matching and no type
            // 0 entry) reaches showBBMsg and fails there.
            showBBMsg(resp, GetBiliBiliPosData(resp.channel));
        }
    }


    /// <summary>
    /// Example for chat type 5: the first message at t=100 is recorded and shown; one at t=102
    /// (difference 2, not above 3) is queued; one at t=104 (difference 4) is shown at once.
    /// Messages are dropped when no config is found or when BilibiliTipsShowCount is already 11 or
    /// more.
    /// </summary>
    void AddBBMsg(NetProtocol.RespChatInfo respChatInfo)
    {
        var cfg = GetBiliBiliPosData(respChatInfo.channel);
        if (cfg != null)
        {
            if (ManagerTemplate<TipsManager>.instance.BilibiliTipsShowCount > 10)
            {
                return;
            }
            if (!bilibiliTimeStamp.ContainsKey(cfg.chatType))
            {
                bilibiliTimeStamp.Add(cfg.chatType, ManagerTemplate<TimeManager>.instance.CurLocalTimeSec());
                showBBMsg(respChatInfo, cfg);
            }
            else if (ManagerTemplate<TimeManager>.instance.CurLocalTimeSec() - bilibiliTimeStamp[cfg.chatType] > 3)
            {
                showBBMsg(respChatInfo, cfg);
            }
            else
            {
                BBMsgQueue.Enqueue(respChatInfo);
            }
        }
    }

    /// <summary>
    /// Cycles up, middle, down and back to up; any other current value restarts the cycle at up.
    /// </summary>
    BiliBiliView.positionType GetPositionType()
    {
        if (lastPosition == BiliBiliView.positionType.up)
        {
            lastPosition = BiliBiliView.positionType.middle;
        }
        else if (lastPosition == BiliBiliView.positionType.middle)
        {
            lastPosition = BiliBiliView.positionType.down;
        }
        else if (lastPosition == BiliBiliView.positionType.down)
        {
            lastPosition = BiliBiliView.positionType.up;
        }
        else
        {
            lastPosition = BiliBiliView.positionType.up;
        }
        return lastPosition;
    }

    /// <summary>
    /// Takes a pooled view at x=200 and a random y from the config range, fills it with the message
    /// and the VIP speaker config, and increments the shared show count that AddBBMsg caps. cfg
    /// must not be null, and cfg.minPos must be an integer string, or int.Parse throws
    /// FormatException.
    /// </summary>
    void showBBMsg(NetProtocol.RespChatInfo respChatInfo, Config.BilibiliPosConfig cfg)
    {
        var go = Pool.Get("UI/Prefab/Common/BiliBili", Scene.Instance.uiLayer);
        go.transform.localPosition = new Vector3(200, GetRandomYPos(int.Parse(cfg.minPos), cfg.maxPos), 0);
        var bv = go.GetComponent<BiliBiliView>();
        bv.AddMsg(respChatInfo, cfg, GetVipSpeakerData(respChatInfo.vip));
        BBMsgViewList.Add(bv);
        ManagerTemplate<TipsManager>.instance.BilibiliTipsShowCount++;
    }

    /// <summary>
    /// Draws up to 10 values in [minPos, maxPos) and keeps the first one more than 50 away from the
    /// previous y; if all 10 fail, the last draw is used anyway. Example: previous 300, draws 320
    /// (difference 20, rejected) then 380 (difference 80, kept). Random.Next throws if minPos &gt;
    /// maxPos and returns minPos when they are equal.
    /// </summary>
    int GetRandomYPos(int minPos, int maxPos)
    {
        System.Random ran = new System.Random();
        int num = 0;
        for (int i = 0; i < 10; i++)
        {
            num = ran.Next(minPos, maxPos);
            if (System.Math.Abs(lastRandomYPos - num) > 50)
            {
                lastRandomYPos = num;
                return num;
            }
        }
        lastRandomYPos = num;
        return num;
    }

    VipSpeakercfg GetVipSpeakerData(byte vip)
    {
        if (cfgData == null)
        {
            cfgData = ConfigDataManage.getInstance().VipSpeakercfgTbl;
        }
        // List.Find returns null when no entry has this VIP level, and that null is passed on to
        // BiliBiliView.AddMsg.
        return cfgData.data.Find(e => e.viplv == vip);
    }

    BilibiliPosConfig GetBiliBiliPosData(int type)
    {
        if (biliCfgData == null)
        {
            biliCfgData = ConfigDataManage.getInstance().BilibiliPosConfigTbl;
        }
        // Returns null only when the table has neither the requested chat type nor a type 0 entry.
        var cfg = biliCfgData.data.Find(e => e.chatType == type);
        if (cfg == null)
        {
            cfg = biliCfgData.data.Find(e => e.chatType == 0);//默认是立即弹出内容
        }
        return cfg;
    }

    /// <summary>
    /// Replaces placeholders of the form '#' plus a letter plus one digit, where the digit is a
    /// 1-based list index: "#p2" yields Substring(2) = "2", so player_list[1]. Only one digit is
    /// matched, so "#p12" replaces "#p1" and leaves the "2". No try/catch here, so exceptions reach
    /// the caller.
    /// </summary>
    public static string ExtendChatText(string text, NetProtocol.RespChatInfo resp, NetProtocol.TipsResp tipsResp, List<UiUrl> urlList)
    {
        //team xx
        text = Regex.Replace(text, "#u\\d", match =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(2));
            // This pass has no length check, so an index past team2_list's end throws.
            return TipsUtil.GetTeam2Tips(tipsResp.team2_list[index - 1]);
        });

        //view xx
        text = Regex.Replace(text, "#v\\d", match =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(2));
            // The check only compares against text_list's length; a zero index ("#v0") still
            // passes and then indexes at -1, and urlList must be at least as long as text_list.
            if (tipsResp.text_list.Length < index)
            {
                return string.Empty;
            }
            return TipsUtil.GetUIViewTips(tipsResp.text_list[index - 1], urlList[index - 1]);
        });

        //player xx
        text = Regex.Replace(text, "#p\\d", match =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(2));
            if (resp.player_list.Length < index)
            {
                return string.Empty;
            }
            NetProtocol.PlayerSnapshot snapshot = resp.player_list[index - 1];
            return TipsUtil.GetPlayerChat(snapshot);
        });

        //item xx
        text = Regex.Replace(text, "#i\\d", match =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(2));
            if (resp.item_infos.Length < index)
            {
                return string.Empty;
            }
            return TipsUtil.GetItemChat(resp.item_infos[index - 1]);
        });

        //scene xx
        text = Regex.Replace(text, "#s\\d", match =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(2));
            if (resp.scene_list.Length < index)
            {
                return string.Empty;
            }
            return TipsUtil.GetSceneChat(resp.scene_list[index - 1]);
        });
        //assist xx
        text = Regex.Replace(text, "#h\\d", match =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(2));
            if (tipsResp.support_req_list.Length < index)
            {
                return string.Empty;
            }
            return TipsUtil.GetAssistChat(tipsResp.support_req_list[index - 1]);
        });
        return text;
    }

    /// <summary>
    /// Same passes as ExtendChatText but with the Tips renderers and without the "#h" pass, so "#h"
    /// markers stay literal. Each Replace result is assigned back to text before the next pass, so
    /// after an exception the text keeps the passes already done.
    /// </summary>
    private string ExtendTipsText(string text, NetProtocol.TipsResp resp, List<UiUrl> urlList)
    {
        try
        {
            text = Regex.Replace(text, "#u\\d", match =>
            {
                int index = int.Parse(match.Groups[0].Value.Substring(2));
                return TipsUtil.GetTeam2Tips(resp.team2_list[index - 1]);
            });

            //view xx
            text = Regex.Replace(text, "#v\\d", match =>
            {
                int index = int.Parse(match.Groups[0].Value.Substring(2));
                if (resp.text_list.Length < index)
                {
                    return string.Empty;
                }
                return TipsUtil.GetUIViewTips(resp.text_list[index - 1], urlList[index - 1]);
            });

            //player xx
            text = Regex.Replace(text, "#p\\d", match =>
            {
                int index = int.Parse(match.Groups[0].Value.Substring(2));
                if (resp.player_list.Length < index)
                {
                    return string.Empty;
                }
                return TipsUtil.GetPlayerTips(resp.player_list[index - 1]);
            });

            //item xx
            text = Regex.Replace(text, "#i\\d", match =>
            {
                int index = int.Parse(match.Groups[0].Value.Substring(2));
                if (resp.item_infos.Length < index)
                {
                    return string.Empty;
                }
                return TipsUtil.GetItemTips(resp.item_infos[index - 1]);
            });

            //scene xx
            text = Regex.Replace(text, "#s\\d", match =>
            {
                int index = int.Parse(match.Groups[0].Value.Substring(2));
                if (resp.scene_list.Length < index)
                {
                    return string.Empty;
                }
                return TipsUtil.GetSceneTips(resp.scene_list[index - 1]);
            });


        }
        catch (Exception e)
        {
            DaltaVo.LogError("TipsMediator ExtentipsText Exception, Exception Deatail : " + e.ToString());
        }
        return text;
    }

    /// <summary>
    /// Handles one tip type for one tip; each type expands the text itself. The "== null" check
    /// uses Unity's overloaded comparison, so a destroyed pooled object counts as missing and is
    /// replaced. Checking ContainsKey first avoids KeyNotFoundException. Types without a case are
    /// ignored.
    /// </summary>
    void OnShowTips(string group, int tipsType, string text, Config.TipsData data, NetProtocol.TipsResp resp)
    {
        var key = GetKey(group, tipsType);

        switch (tipsType)
        {

            case ConfigGroup.TIPS_TYPE_NORMAL://poptip
                GameObject gameobject1;
                if (!tipsObjectDict.ContainsKey(key) || tipsObjectDict[key] == null)
                {
                    gameobject1 = Pool.Get("UI/Prefab/Common/Tip", Scene.Instance.uiLayer);
                }
                else
                {
                    gameobject1 = tipsObjectDict[key];
                }
                var tipsView = gameobject1.GetComponent<TipsView>();
                // Reset on every show, unlike the other view types, which are positioned only when
                // first taken from the pool.
                gameobject1.transform.localPosition = new Vector3(0, -180, 0);
                tipsView.txtTips.text = ExtendTipsText(text, resp, data.tipsFunc);
                tipsView.PlayTips();
                tipsObjectDict[key] = gameobject1;
                break;

            case ConfigGroup.TIPS_TYPE_MAREEN://traintip
                GameObject gameobject2;
                if (!tipsObjectDict.ContainsKey(key) || tipsObjectDict[key] == null)
                {
                    gameobject2 = Pool.Get("UI/Prefab/Common/Mareen", Scene.Instance.uiLayer);
                    gameobject2.transform.localPosition = new Vector3(0, 400, 0);
                }
                else
                {
                    gameobject2 = tipsObjectDict[key];
                }
                var mareen = gameobject2.GetComponent<Mareen>();

                // The second argument is whether the tip id equals 3907; the third is the first
                // player's id, or 0 when player_list is empty.
                mareen.AddMsg(ExtendTipsText(text, resp, data.tipsFunc), data.tipsId == 3907, resp.player_list.Length <= 0 ? 0 : resp.player_list[0].id);
                tipsObjectDict[key] = gameobject2;
                break;
            case ConfigGroup.TIPS_TYPE_GET_ITEM://itemGettips
                GameObject itemTipObject;
                if (!tipsObjectDict.ContainsKey(key) || tipsObjectDict[key] == null)
                {
                    itemTipObject = Pool.Get("UI/Prefab/Common/GetItemTip2", Scene.Instance.uiLayer);
                    itemTipObject.transform.localPosition = new Vector3(-380, -230, 0);
                }
                else
                {
                    itemTipObject = tipsObjectDict[key];
                }
                var get = itemTipObject.GetComponent<TipsGetItem2>();
                get.AddMsg(ExtendTipsText(text, resp, data.tipsFunc));
                tipsObjectDict[key] = itemTipObject;
                break;
            case ConfigGroup.TIPS_TYPE_TASK_PROCESS:
                break;
            case ConfigGroup.TIPS_TYPE_SYSTEM_HINT:
                // System hints get no view of their own and are forwarded as a notification
                // carrying the expanded text.
                SendNotification("TOWN_SHOW_ENDLESS_TIPS", ExtendTipsText(text, resp, data.tipsFunc));
                break;
        }


    }

    /// <summary>
    /// Builds a system-style chat entry with no speaker, VIP 0 and content type 2. The three list
    /// fields share the response's arrays rather than copying them. time is left at 0 here because
    /// OnShowChatTips sets it afterwards.
    /// </summary>
    private void FillChatInfo(NetProtocol.RespChatInfo chatInfo, string text, Config.TipsData data, NetProtocol.TipsResp resp) {
        
        chatInfo.id = resp.chat_id;
        chatInfo.chat_param = data.tipsId;
        chatInfo.content_type = 2;
        chatInfo.content = text;
        chatInfo.sound_length = 0;
        chatInfo.sound_url =  string.Empty;
        chatInfo.talk_player_id = 0;
        chatInfo.talk_player_name =  string.Empty;
        chatInfo.talk_player_sex = 0;
        chatInfo.to_player_name =  string.Empty;
        chatInfo.to_vip = 0;
        chatInfo.time = 0;
        chatInfo.vip = 0;
        chatInfo.item_infos = resp.item_infos;
        chatInfo.scene_list = resp.scene_list;
        chatInfo.player_list = resp.player_list;
    }
    
    /// <summary>
    /// A tips_id missing from config gets a message naming the id and borrows config id 1 for its
    /// channels and types; if id 1 is missing too, nothing is shown. All chat channels are sent
    /// before any on-screen type is shown, and an exception in ExtendChatText stops the rest.
    /// </summary>
    void OnShowTips(TipsManager.TipShowData showData)
    {
        var resp = showData.Data;
        Config.TipsData data = ManagerTemplate<TipsManager>.instance.GetData(resp.tips_id);
        string text = string.Empty;
        if (data == null)
        {
            text = "没有提示ID[" + resp.tips_id + "]";
            data = ManagerTemplate<TipsManager>.instance.GetData(1);
        }
        else
        {
            text = get_text(resp.tips_id, resp);
        }
        if (data == null)
        {
            return;
        }
        data.chatType.ForEach(e =>
        {
            OnShowChatTips(showData.Group, e, text, data, resp);
        });
        data.tipsType.ForEach(e =>
        {
            OnShowTips(showData.Group, e, text, data, resp);
        });
    }

	public void _OnShowHeadText(string text)
	{
        // The view is parented under the player's header transform, so the text follows the
        // player.
        GameObject go = Pool.Get("UI/Prefab/Common/HeadTextTip", PlayerManager.PlayerView.header.transform);
        // Only the last character is tested: "-120" ends in '0', which parses, so isMinus is true;
        // "Miss" ends in 's', so it is false. An empty string makes Substring throw.
        string dam = text.Substring(text.Length - 1, 1);
        bool isMinus = true;
        try
        {
            // The parsed value is not used; only whether parsing succeeds matters.
            int damValue = int.Parse(dam);
        }
        catch
        {
            isMinus = false;
        }
        HeadTextTip tip = go.AddComponent<HeadTextTip>();
        tip.UpdateContent(text, isMinus);
	}

    void _OnShowPictureTip(string picture)
    {
        GameObject go = Pool.Get("UI/Prefab/Common/PictureTip", Scene.Instance.uiLayer);
        PictureTip tip = go.AddComponent<PictureTip>();
        tip.UpdateContent(picture, 3);
    }

    void _OnShowFrameAnimationTip(string animationName)
    {

        GameObject go = Pool.Get("UI/Prefab/Common/FrameAnimationTip", Scene.Instance.uiLayer);
        FrameAnimationTip tip = go.AddComponent<FrameAnimationTip>();
        tip.UpdateContent(animationName);
    }

    void _OnShowPKZWAnimationTip(string animationName)
    {
        // Parented to the hero's transform rather than the UI layer; the offset is applied after
        // UpdateContent.
        GameObject go = Pool.Get("UI/Prefab/Common/FrameAnimationTip", PlayerManager.heroVO.transform);
        FrameAnimationTip tip = go.AddComponent<FrameAnimationTip>();
        tip.UpdateContent(animationName);
        go.transform.localPosition = new Vector3(0, -125, 0);
    }

    /// <summary>
    /// e is the chat channel. It is truncated to a byte for chatInfo.channel, and p is not used.
    /// The expanded content is built from chatInfo, whose lists are resp's own. The event carries
    /// the ChatResp and the config's chat title.
    /// </summary>
    void OnShowChatTips(string p, int e, string text, Config.TipsData data, NetProtocol.TipsResp resp)
    {
        NetProtocol.ChatResp changeInfoRes = new NetProtocol.ChatResp();
        NetProtocol.RespChatInfo chatInfo = new NetProtocol.RespChatInfo();
        FillChatInfo(chatInfo, text, data, resp);
        chatInfo.content = ExtendChatText(text, chatInfo, resp, data.tipsFunc);
        changeInfoRes.resp_chat_info = chatInfo;
        chatInfo.channel = (byte)e;
        chatInfo.time = ManagerTemplate<TimeManager>.instance.CurServerTime();
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, TipsNotes.CHAT_TIPS, new object[] { changeInfoRes, data.chatTitle});
    }

    string GetKey(string group, int tipsType)
    {
        // Example: group "town" with tips type 2 gives "town_2".
        return group + "_" + tipsType;
    }

    string get_text(int tipsID, NetProtocol.TipsResp resp)
    {
        // Maps the numeric tip id to its string id through TipsManager, then resolves it through
        // OTManager with the response's text_list as arguments.
        return PrireLin.Managers.OTManager.instance.GetOT(TipsManager.GetTipsStrID(tipsID), resp.text_list);
    }

    public override void OnRegister()
    {
        
    }

    public override void OnRemove()
    {
        
    }
}
