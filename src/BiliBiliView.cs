/*
 * Scrolls one chat message across the screen from right to left. AddMsg fills the inherited title
 * and content parts from the chat data and scales the content table to the configured font size.
 * It then tweens the banner from a random x leftward by the text width plus 1350. Once a second,
 * SecondNotice checks how close the banner is to its end and sends one notification for its
 * channel. VIP level 10 messages outside the private and primary channels cycle content colors
 * twice a second. When the tween ends the object goes back to the pool, and while enabled a clear
 * event destroys it.
 */
using UnityEngine;
using PrireLin.Managers;
using Config;
using System;
using NetProtocol;
using PureMVC.Patterns;

public class BiliBiliView : BaseMsgItem
{
    public UITable ContentTable;
    public TweenPosition tweenPosition;
    public UIPlayTween playerTween;

    private const int INITIAL_POS_X = 400;
    private int cType;//通道类型
    private long sTime;//开始时间
    private VipSpeakercfg vipCfgData;//vip喇叭表数据
    private string strHeader;
    private string strContent;
    public enum positionType
    {
        none = 0,
        up,
        middle,
        down
    }
    /// <summary>
    /// Next index into the configured content colors; it starts at 1 because AddMsg already applied
    /// index 0.
    /// </summary>
    private int colorIndex = 1;

    void Start()
    {
       
    }

    public void AddMsg(RespChatInfo data, BilibiliPosConfig posData, VipSpeakercfg cfgData)
    {
        vipCfgData = cfgData;
        cType = data.channel;
        sTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
        SetData(data);
        string header = "[" + cfgData.headerColor + "]";
        string temp = "[" + cfgData.contentColor[0] + "]";
        string color = null;
        // The per-position color overrides the content color only for channels above 1, and only
        // when the configured value is neither empty nor the literal text "null"; otherwise null
        // is passed.
        if (data.channel > 1 && posData.contentColor != "null" && posData.contentColor != string.Empty)
        {
            color = posData.contentColor;
        }
        ChatParams param = new ChatParams(null, color, header, temp);
        
        title.SetContents(data, param, false);
        content.SetContents(data, param, false);
        
        // Content is laid out for size 24, so a configured fontSize of 36 scales the table by 1.5.
        ContentTable.gameObject.transform.localScale = Vector3.one * (cfgData.fontSize / 24.0f); 
        MicroSpeaker[] msarr =  ContentTable.GetComponentsInChildren<MicroSpeaker>();
        foreach(var item in msarr)
        {
            if (item != null)
            {
                item.Resize();
            }
        }
        ContentTable.Reposition();
        // Width is measured after Reposition so it covers the laid-out children, plus a 20-unit
        // margin.
        float textWidth = NGUIMath.CalculateRelativeWidgetBounds(ContentTable.transform).size.x + 20f;
        // Integer Random.Range excludes its maximum, so the start x falls between 450 and 699.
        tweenPosition.from = new Vector3(UnityEngine.Random.Range(INITIAL_POS_X + 50, INITIAL_POS_X + 300), 0);
        // The end point is measured from the current local position, not from the random start.
        tweenPosition.to = tweenPosition.transform.localPosition + Vector3.left * (textWidth + 1350f);//最终移动距离 + 1350f内容渲染移动距离
        // Wider text scrolls in less time, but never under 10 seconds: speed 20 with width 500
        // gives 20 - 5 = 15, while width 1200 gives 8, which is raised to 10.
        tweenPosition.duration = cfgData.speed - textWidth / 100.0f < 10.0F ? 10.0F : cfgData.speed - textWidth / 100.0f;
        playerTween.Play(true);
        UpdateContentSize();
        InvokeRepeating("SecondNotice", 1, 1f);
        if (data.vip == 10)
        {
            if (data.channel != (int)VipLoudspeakerChannel.PRIVATE && data.channel != (int)VipLoudspeakerChannel.PRIMARY)
            {
                InvokeRepeating("UpdateContentColor", 0.5f, 0.5f);
            }
            else
            {
                CancelInvoke("UpdateContentColor");
            }
        }
    }
    void OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<TipsManager>.instance, TipsManager.CLEAR_BILIBILI, DestorySelf);
    }

    void DestorySelf(params object[] args)
    {
        Destroy(gameObject);
    }
    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<TipsManager>.instance, TipsManager.CLEAR_BILIBILI, DestorySelf);
        // Each disable lowers the manager's banner count, whether the banner was recycled or
        // destroyed.
        ManagerTemplate<TipsManager>.instance.BilibiliTipsShowCount--;
    }

    void UpdateContentSize()
    {
        // Applies the configured font size and an outline to every child label, then repositions
        // title and content to fit the new size.
        int fontSize = vipCfgData.fontSize;
        UILabel[] ui = GetComponentsInChildren<UILabel>();
        foreach (var item in ui)
        {
            item.fontSize = fontSize;
            item.effectStyle = UILabel.Effect.Outline;
        }
        title.Reposition();
        content.Reposition();
    }

    //更新具体聊天内容的颜色
    void UpdateContentColor()
    {
        // Wraps around the color list: with three colors the ticks use indices 1, 2, 0, 1 and so
        // on.
        int temp = colorIndex++ % vipCfgData.contentColor.Count;

        UILabel[] ui = GetComponentsInChildren<UILabel>();
        string newColor = "[" + vipCfgData.contentColor[temp] + "]";
        foreach (var item in ui)
        {
            // Swaps the previously applied color tag for the new one inside each label's text;
            // when contentColor is empty nothing is replaced, but the new tag is still stored for
            // the next tick.
            if (!string.IsNullOrEmpty(item.text) && !string.IsNullOrEmpty(contentColor))
            {
                item.text = item.text.Replace(contentColor, newColor);
            }
        }
        contentColor = newColor;
    }

    /// <summary>
    /// Builds a sender header on the label: a pooled VIP icon and padding spaces (more for levels
    /// above 9) when the sender has a VIP level, then the name, then a sex icon and three spaces to
    /// leave room for it.
    /// </summary>
    private void GetImgHeader(UILabel uILabel, RespChatInfo chatItem)
    {
        if (chatItem.vip > 0)
        {
            GameObject newVip = Pool.Get("VIP", "UI/Prefab/Chat/VIP", uILabel.transform);
            VipIconView vipIndex = newVip.GetComponent<VipIconView>();
            vipIndex.setVipLV(chatItem.vip);
            newVip.transform.localPosition = new Vector3(10f, 0f, 0f);
            uILabel.text += chatItem.vip <= 9 ? "      " : "        ";
        }

        uILabel.text += chatItem.talk_player_name;
        GameObject sex = Pool.Get("UI/Prefab/Chat/ChatSex", uILabel.transform);
        UISprite sexSprite = sex.GetComponent<UISprite>();
        bool isMan = chatItem.talk_player_sex == ConfigGroup.SEX_MAN;
        sexSprite.spriteName = !isMan ? "LT_BT_32" : "LT_BT_31";
        sexSprite.SetDimensions(!isMan ? 22 : 28, !isMan ? 32 : 28);

        // Measured after the name is appended, so the icon lands right after it.
        float textWidth = NGUIMath.CalculateRelativeWidgetBounds(uILabel.transform).size.x;
        sex.transform.localPosition = new Vector3(textWidth, 0f, 0f);
        uILabel.text += "   ";
    }

    private void SecondNotice()
    {
        // Fires once the banner is within 500 units of its end point; cancelling stops further
        // checks, so the notification is sent once.
        if (Mathf.Abs(tweenPosition.value.x - tweenPosition.to.x) < 500f)
        {
            Facade.Instance.SendNotification("BILIBILI_RUN_SECOND", cType);
            CancelInvoke("SecondNotice");
        }
    }

    public void OnTweenFinish()
    {
        Pool.Recycle(gameObject, false);
    }

    public long StartTime()
    {
        return sTime;
    }

    /// <summary>
    /// Returns the channel stored by AddMsg, not a positionType value.
    /// </summary>
    public int posType()
    {
        return cType;
    }
    
}
