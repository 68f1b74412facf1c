/*
 * Builds the NGUI widgets for one chat message: a title row made of channel, badge and name
 * labels, and a content row of either rich text or a voice button followed by its transcript.
 * CreateContent sends text messages to CreateTextContent, which walks the string one character at
 * a time. It keeps a stack of open NGUI tags so that every new label reopens them, turns '@' face
 * codes and player links into sprites, and starts a new label when the running width passes
 * layout.maxWidth. Width is tracked as a running offset taken modulo maxWidth. A cheap
 * per-character estimate with a remaining-character budget (_distance) is used first, and exact
 * NGUIText measuring only when that estimate reports overflow. Every widget comes from Pool
 * parented to layout.transform, and the measuring helpers pass their results back to the loop
 * through the instance fields _distance and _unitSpace.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using NetProtocol;
using Config;

public class ChatItemsCreater
{
    /// <summary>
    /// Supplies the parent transform for pooled widgets and the maxWidth, spaceX and indent values
    /// used for line breaking; every creating method dereferences it.
    /// </summary>
    public ChatMessageLayout layout;

    /// <summary>
    /// Leaves layout null, so it must be assigned before any create method is called.
    /// </summary>
    public ChatItemsCreater()
    {
    }

    public ChatItemsCreater(ChatMessageLayout layout)
    {
        this.layout = layout;
    }

    /// <summary>
    /// Two-letter face codes recognised after an '@' in content; a match turns the three characters
    /// into a face sprite whose sprite name is the code itself.
    /// </summary>
    static List<string> faceNameArr = new List<string>(new string[] { "fd", "ym", "bs", "dx", "yh", "sx", "sk", "ai", "se", "jj", "gg", "kn", "zc", "nb", "wx", "lh", "hx", "yx" });

    /// <summary>
    /// 根据传入的聊天数据参数生成标题的Widget及List
    /// </summary>
    /// <param name="chatInfo">聊天数据参数</param>
    /// <param name="chatParams">覆盖的通道及颜色;为null的项使用默认</param>
    /// <param name="isNeedSpliter">是否在名字后添加分隔符</param>
    /// <returns>标题的Widget及List</returns>
    public List<IChatMessageUnit> CreateTitle(RespChatInfo chatInfo, ChatParams chatParams, bool isNeedSpliter = false)
    {
        var list = new List<IChatMessageUnit>();
        // A null override falls back to the localized channel name; an empty string override
        // suppresses the channel label through the check below.
        string channel = chatParams.channel == null ? GetChannelString(chatInfo) : chatParams.channel;
        string channelColor = chatParams.channelColor == null ? GetChannelColor(chatInfo.channel) : chatParams.channelColor;
        if (!string.IsNullOrEmpty(channel))
        {
            list.Add(new ChatMessageWidget(CreateTxtLabel(channel, channelColor, chatParams.outlineDistance)));
        }
        string titleColor = chatParams.titleColor == null ? GetTitleColor() : chatParams.titleColor;
        // The '@' marker appears only on private messages the local player sent, placed before the
        // recipient's name added further down.
        if (chatInfo.channel == (int)emChannelType.CHANNEL_TYPE_PRIVATE_CHAT && chatInfo.talk_player_id == PlayerManager .me.id)
        {
            list.Add(new ChatMessageWidget(CreateTxtLabel("@", titleColor, chatParams.outlineDistance)));
        }

        UIWidget badge = null;
        // For the local player's own private messages the badge shown is the recipient's
        // (to_badge), matching the recipient name shown; otherwise it is the sender's.
        if (PlayerManager.me.id == chatInfo.talk_player_id && chatInfo.channel == (int)emChannelType.CHANNEL_TYPE_PRIVATE_CHAT)
        {
            badge = CreateBadgeItem(chatInfo.to_badge);
        }
        else
        {
            badge = CreateBadgeItem(chatInfo.badge);
        }
        if (null != badge)
        {
            list.Add(new ChatMessageWidget(badge));
        }
        if (chatInfo.channel == (int)emChannelType.CHANNEL_TYPE_PRIVATE_CHAT)
        {
            if (chatInfo.talk_player_id == PlayerManager.me.id)
            {
                list.Add(new ChatMessageWidget(CreateTxtLabel(chatInfo.to_player_name, titleColor, chatParams.outlineDistance)));

                // The full-width colon separator is optional and uses the title color.
                if (isNeedSpliter)
                    list.Add(new ChatMessageWidget(CreateTxtLabel("：", titleColor, chatParams.outlineDistance)));
            }
            else
            {
                list.Add(new ChatMessageWidget(CreateTxtLabel(chatInfo.talk_player_name, titleColor, chatParams.outlineDistance)));

                if (isNeedSpliter)
                    list.Add(new ChatMessageWidget(CreateTxtLabel("：", titleColor, chatParams.outlineDistance)));
            }
        }
        else
        {
            // Outside private chat, chat_param is looked up as a tips id; a message that has such
            // tips data and a talk_player_id of 0 gets no name or separator, leaving only channel
            // and badge.
            var gmTipsData = ManagerTemplate<TipsManager>.instance.GetData((int)chatInfo.chat_param);

            if (gmTipsData == null || chatInfo.talk_player_id != 0)
            {
                list.Add(new ChatMessageWidget(CreateTxtLabel(chatInfo.talk_player_name, titleColor, chatParams.outlineDistance)));

                if (isNeedSpliter)
                    list.Add(new ChatMessageWidget(CreateTxtLabel("：", titleColor, chatParams.outlineDistance)));
            }
        }

        return list;
    }

    /// <summary>
    /// 根据传入的聊天数据参数生成内容的Widget及List
    /// </summary>
    /// <param name="chatInfo">聊天数据参数</param>
    /// <param name="cp">聊天数据附加参数</param>
    /// <param name="exceedHide">超过长度是否半截隐藏,还是截取完显示。</param>
    /// <returns>内容的Widget及List</returns>
    public List<IChatMessageUnit> CreateContent(RespChatInfo chatInfo, ChatParams cp, bool exceedHide = false)
    {
        List<IChatMessageUnit> list;
        // Only EMCMT_TEXT gets text layout; every other content type is treated as voice.
        switch (chatInfo.content_type)
        {
            case (int)emChatMsgType.EMCMT_TEXT:
                list = CreateTextContent(chatInfo, cp, exceedHide);
                break;
            default:
                list = CreateVoiceContent(chatInfo, cp);
                break;
        }

        return list;
    }

    private List<IChatMessageUnit> CreateVoiceContent(RespChatInfo chatInfo, ChatParams cp)
    {
        List<IChatMessageUnit> list;
        // Reusing cp.old lets the voice button follow widgets already laid out, and its width then
        // counts toward the line offset in CreateTextContent.
        if (null == cp.old)
        {
            list = new List<IChatMessageUnit>();
        }
        else
        {
            list = cp.old;
        }
        list.Add(new ChatMessageVoice(CreateVoiceIcon(chatInfo)));
        if (!string.IsNullOrEmpty(chatInfo.content))
        {
            // Setting cp.old to this list makes CreateTextContent append into the same list, so
            // its return value need not be kept.
            cp.old = list;
            // The transcript is prefixed with an opening url tag keyed voice_ plus the sound url
            // so the text labels carry that link; this rewrites chatInfo.content, so a second call
            // on the same message prefixes it again.
            chatInfo.content = "[url=voice_" + chatInfo.sound_url + "]" + chatInfo.content;
            CreateTextContent(chatInfo, cp);
            return list;
        }
        else
        {
            return list;
        }
    }

    /// <summary>
    /// Remaining character budget from the last measurement; while it is positive the loop adds a
    /// fixed per-character width instead of measuring again.
    /// </summary>
    int _distance = 0;
    private List<IChatMessageUnit> CreateTextContent(RespChatInfo chatInfo, ChatParams cp, bool exceedHide = false)
    {
        // Reset on entry because the field keeps its value between calls.
        _distance = 0;
        string contentColor = cp.contentColor == null ? GetContentColor() : cp.contentColor;
        string stringContent = string.Empty;
        // Item-share text is prefixed only when item info exists, is_horn is not 2 and a player
        // (nonzero id) sent the message.
        if (chatInfo.item_infos != null && chatInfo.item_infos.Length > 0 && chatInfo.is_horn != 2 && chatInfo.talk_player_id != 0)
        {
            stringContent = TipsUtil.GetItemChat(chatInfo.item_infos[0]);
        }
        // Marks the item prefix as indices 0 to prefixLength-1; with no prefix Value is -1, so the
        // check at Value + 1 falls on index 0.
        KeyValuePair<int, int> htmlFilter = new KeyValuePair<int, int>(0, stringContent.Length - 1);
        stringContent += chatInfo.content;
        // Removing [u] tags before parsing keeps them off the tag stack entirely.
        if (!cp.enableUnderline)
        {
            stringContent = stringContent.Replace("[u]", string.Empty);
            stringContent = stringContent.Replace("[/u]", string.Empty);
        }
        // oldWidth is the running horizontal offset: earlier units plus one spacing each;
        // _isNeedSplite takes it modulo maxWidth as the position on the current line.
        int oldWidth = 0;
        List<IChatMessageUnit> list = cp.old;
        if (null != cp.old)
        {
            foreach (IChatMessageUnit item in cp.old)
            {
                oldWidth += item.width + Mathf.Abs(layout.spaceX);
            }
        }
        else
        {
            list = new List<IChatMessageUnit>();
        }

        // Stack of open NGUI tags; each new label starts with all of them, so formatting and links
        // continue across label breaks.
        List<KeyValuePair<RichTextType, string>> richTags = new List<KeyValuePair<RichTextType, string>>();
        UILabel currentContentLabel = null;
        System.Text.StringBuilder content = new System.Text.StringBuilder(string.Empty, 50);
        int labelWidth = 0;
        // Characters consumed at i: 1 for a plain character, or the tag length reported by
        // _ParseRichText.
        int jump = 1;
        // Builder length before the latest append, used as the cut point when a label overflows.
        int noActualLength = 0;
        // Index into chatInfo.player_list, advanced once for each player link that received a
        // badge.
        int badgeIndex = 0;
        UISprite badgeSprite = null;
        var subType = RichTextSubType.None;
        for (int i = 0; i < stringContent.Length; i++)
        {
            bool facePrinted = false;
            #region 打印表情
            // A face needs '@' plus two more characters; for example '@ai' matches, and the loop
            // then resumes after the 'i'.
            if (stringContent[i] == '@' && stringContent.Length > i + 2)
            {
                //检查头像标签
                var checking = "" + stringContent[i + 1] + stringContent[i + 2];
                foreach (string face in faceNameArr)
                {
                    if (face == checking)
                    {
                        // Before the face, pending text at least 5 wide is flushed as its own
                        // label, and a fresh label reopening the open tags takes its place.
                        if (null != currentContentLabel && currentContentLabel.text != string.Empty)
                        {
                            if (labelWidth >= 5)
                            {
                                currentContentLabel.text = content.ToString();
                                content = new System.Text.StringBuilder(string.Empty);
                                labelWidth = 0;
                                oldWidth += (int)currentContentLabel.localSize.x + Mathf.Abs(layout.spaceX);
                                list.Add(new ChatMessageWidget(currentContentLabel));
                            }
                            currentContentLabel = _CreateContentLabel(contentColor, cp.outlineDistance, cp.enableUrl, richTags);
                            content.Append(currentContentLabel.text);
                            labelWidth = (int)_CalculateStringPrintedSizeSimplely(currentContentLabel, content.ToString()).x;
                        }
                        var face_img = CreateFaceIcon(face);
                        oldWidth += (int)face_img.localSize.x + Mathf.Abs(layout.spaceX);
                        list.Add(new ChatMessageWidget(face_img));
                        facePrinted = true;
                        break;
                    }
                }
            }
            #endregion

            if (facePrinted)
            {
                // Together with the loop increment this skips all three characters of the face
                // code.
                i += 2;
                continue;
            }
            #region 创建内容的标签
            if (null != content)
            {
                if (!string.IsNullOrEmpty(content.ToString()))
                {
                    // Entering the item prefix: pending text wider than 5 is flushed, and a label
                    // with a fixed (1,1) outline starts for the prefix.
                    if (i == htmlFilter.Key && htmlFilter.Value >= 0)
                    {
                        if (labelWidth > 5)
                        {
                            currentContentLabel.text = content.ToString();
                            content = new System.Text.StringBuilder(string.Empty);
                            labelWidth = 0;
                            oldWidth += (int)currentContentLabel.localSize.x + Mathf.Abs(layout.spaceX);
                            list.Add(new ChatMessageWidget(currentContentLabel));
                        }
                        currentContentLabel = _CreateContentLabel(contentColor, new Vector2(1f, 1f), cp.enableUrl, richTags);
                        content.Append(currentContentLabel.text);
                        labelWidth = (int)_CalculateStringPrintedSizeSimplely(currentContentLabel, content.ToString()).x;
                    }
                    else if (i == htmlFilter.Value + 1)
                    {
                        // At the first character after the item prefix the prefix label is closed
                        // and dropped, so the next character creates a label with
                        // cp.outlineDistance.
                        if (labelWidth > 5)
                        {
                            currentContentLabel.text = content.ToString();
                            labelWidth = 0;
                            content = new System.Text.StringBuilder(string.Empty);
                            oldWidth += (int)currentContentLabel.localSize.x + Mathf.Abs(layout.spaceX);
                            list.Add(new ChatMessageWidget(currentContentLabel));
                        }
                        currentContentLabel = null;
                    }
                }

                // Consumes a tag at i if one starts there, updating richTags and reporting a
                // player link through subType.
                jump = _ParseRichText(stringContent, i, richTags, ref subType);
                // A player link becomes a badge sprite only when the player_list entry at
                // badgeIndex has a nonzero badge with a title config; the tag text is not appended
                // but stays on richTags, so the following label starts inside the link.
                if (subType == RichTextSubType.URLPlayer
                    && null != chatInfo.player_list
                    && badgeIndex < chatInfo.player_list.Count()
                    && 0 != chatInfo.player_list[badgeIndex].badge
                    && null != ManagerTemplate<DesignManager>.instance.GetTitleCfg(chatInfo.player_list[badgeIndex].badge))
                {
                    if (null != currentContentLabel)
                    {
                        if (labelWidth > 5)
                        {
                            currentContentLabel.text = content.ToString();
                            content = new System.Text.StringBuilder(string.Empty);
                            labelWidth = 0;
                            oldWidth += (int)currentContentLabel.localSize.x + Mathf.Abs(layout.spaceX);
                            list.Add(new ChatMessageWidget(currentContentLabel));
                        }
                        currentContentLabel = null;
                    }

                    badgeSprite = CreateBadgeIcon(ManagerTemplate<DesignManager>.instance.GetTitleCfg(chatInfo.player_list[badgeIndex].badge).titleSceneId);
                    list.Add(new ChatMessageWidget(badgeSprite));
                    oldWidth += (int)badgeSprite.localSize.x + Mathf.Abs(layout.spaceX);
                    badgeIndex++;

                    if (null != currentContentLabel)
                    {
                        noActualLength = content.Length;
                    }
                    // Skips the rest of the tag; the loop increment covers the first character.
                    i += jump - 1;
                    continue;
                }

                if (null != currentContentLabel)
                {
                    // Recording the length before the append lets an overflow cut drop exactly
                    // this character or tag.
                    noActualLength = content.Length;
                    content.Append(stringContent.Substring(i, jump));
                    // Budget example: fontSize 20, spacingX 2, maxWidth 400 and 10 visible
                    // characters give width 218, unit 22 and budget ceil(182/22)-1 = 8, so the
                    // next 8 characters add 22 each without measuring.
                    if (_distance <= 0)
                        labelWidth = (int)_CalculateStringPrintedSizeSimplely(currentContentLabel, content.ToString()).x;
                    else
                    {
                        labelWidth += jump * (int)_unitSpace;
                        _distance -= jump;
                    }
                }
                else
                {
                    // With no open label, one is created whose text is the color plus the reopened
                    // tags; its outline is (1,1) inside the item prefix and cp.outlineDistance
                    // elsewhere.
                    currentContentLabel = _CreateContentLabel(contentColor, i < htmlFilter.Key || i > htmlFilter.Value ? cp.outlineDistance : new Vector2(1, 1), cp.enableUrl, richTags);
                    content = new System.Text.StringBuilder(currentContentLabel.text);
                    noActualLength = content.Length;
                    labelWidth = (int)currentContentLabel.localSize.x;
                    _distance = 0;
                    // A tag (jump > 1) is not appended, because it is already on richTags and
                    // therefore already in the new label's prefix.
                    if (jump == 1)
                    {
                        content.Append(stringContent.Substring(i, jump));
                        if (_distance <= 0)
                            labelWidth = (int)_CalculateStringPrintedSizeSimplely(currentContentLabel, content.ToString()).x;
                        else
                        {
                            labelWidth += jump * (int)_unitSpace;
                            _distance -= jump;
                        }
                    }
                }
                #endregion

                #region 创建截断后的标签
                // The cheap estimate decides first; only when it reports overflow is the exact
                // NGUI width computed, which also refreshes _distance with a margin of 2.
                if (_isNeedSplite(oldWidth, currentContentLabel, labelWidth))
                {
                    labelWidth = (int)_CalculateStringPrintedSize(currentContentLabel, content.ToString()).x;
                    if (_isNeedSplite(oldWidth, currentContentLabel, labelWidth, exceedHide))
                    {
                        // Cuts before the piece that overflowed; with exceedHide an ellipsis is
                        // appended and the method returns after this one label.
                        string beforeContent = content.ToString().Substring(0, noActualLength);
                        currentContentLabel.text = !exceedHide ? beforeContent : beforeContent + "...";
                        // The next row starts at the layout indent rather than at zero.
                        oldWidth = Math.Abs(layout.indent);
                        labelWidth = 0;
                        content = new System.Text.StringBuilder(string.Empty);
                        // An open url is closed on the cut label, and the next label reopens it
                        // from richTags.
                        if (richTags.FindIndex(e => e.Key == RichTextType.URLHead) >= 0)
                            currentContentLabel.text += "[/url]";
                        list.Add(new ChatMessageWidget(currentContentLabel));
                        if (exceedHide)
                            return list;
                        currentContentLabel = _CreateContentLabel(contentColor, i < htmlFilter.Key || i > htmlFilter.Value ? cp.outlineDistance : new Vector2(1, 1), cp.enableUrl, richTags);
                        content.Append(currentContentLabel.text);
                        labelWidth = (int)currentContentLabel.localSize.x;
                        _distance = 0;
                        // Decrementing i makes the loop process the overflowing character again,
                        // this time on the new label.
                        i--;
                        continue;
                    }
                }
                #endregion
                i += jump - 1;
            }
        }

        // The last label is kept only if the builder holds more than five characters; the builder
        // includes the color prefix, and the default '[000000]' alone is eight.
        if (null != currentContentLabel && content.ToString().Length > 5)
        {
            currentContentLabel.text = content.ToString();
            list.Add(new ChatMessageWidget(currentContentLabel));
        }
        return list;
    }

    /// <summary>
    /// Width of one character plus spacing, set by both measuring methods.
    /// </summary>
    float _unitSpace;
    /// <summary>
    /// Last string measured by the simple estimate, with NGUI markup stripped.
    /// </summary>
    string _bare;
    /// <summary>
    /// 简易计算字符串打印时的长度;先计算出字符串站多少宽度，然后计算单位加空格的距离
    /// </summary>
    /// <param name="label">填充的对象</param>
    /// <param name="str">填充的内容</param>
    /// <returns>内容实际占用宽度</returns>
    private Vector2 _CalculateStringPrintedSizeSimplely(UILabel label, string str)
    {
        // Counts only visible characters after NGUI strips its markup, and treats every glyph as
        // fontSize wide.
        _bare = NGUIText.StripSymbols(str);
        if (null != label)
        {
            int width = _bare.Length * label.fontSize + (_bare.Length - 1) * label.spacingX;
            _unitSpace = label.fontSize + label.spacingX;
            // The budget is taken against the whole maxWidth, less one unit as a margin.
            _distance = Mathf.CeilToInt((layout.maxWidth - width) / _unitSpace) - 1;
            return new Vector2(width, 0);
        }
        return Vector2.zero;
    }

    private Vector2 _CalculateStringPrintedSize(UILabel label, string str)
    {
        if (null != label)
        {
            // NGUIText holds static shared settings, so every parameter is copied from the label
            // before Update and measuring.
            NGUIText.finalSpacingX = label.spacingX;
            NGUIText.finalLineHeight = label.spacingY;
            NGUIText.fontSize = label.finalFontSize;
            NGUIText.fontStyle = label.fontStyle;
            NGUIText.symbolStyle = label.symbolStyle;
            NGUIText.fontStyle = label.fontStyle;
            NGUIText.alignment = label.alignment;
            // Very large rect widths keep WrapText from breaking the line, so the result is the
            // single-line width.
            NGUIText.rectWidth = 1000000;
            NGUIText.regionWidth = 1000000;
            NGUIText.dynamicFont = label.trueTypeFont;
            NGUIText.Update(false);

            string txt;
            bool isSuccess = NGUIText.WrapText(
                str,
                out txt,
                true,
                false,
                label.overflowEllipsis && label.overflowMethod == UILabel.Overflow.ClampContent);

            Vector2 everywAndHhm = NGUIText.CalculatePrintedSize(txt);
            _unitSpace = label.fontSize + label.spacingX;
            // Same budget as the simple estimate, but with a margin of two units.
            _distance = Mathf.CeilToInt((layout.maxWidth - everywAndHhm.x) / _unitSpace) - 2;

            return everywAndHhm;
        }
        return Vector2.zero;
    }

    private bool _IsPlayerUrl(KeyValuePair<RichTextType, string> symbol)
    {
        // Only url tags that begin with player_ count as player links.
        return symbol.Key == RichTextType.URLHead && symbol.Value.StartsWith("[url=player_");
    }

    private UILabel _CreateContentLabel(string colorStr, Vector2? outlineDistance, bool enableUrl, List<KeyValuePair<RichTextType, string>> inheritingList)
    {
        return _CreateContentLabel(string.Empty, colorStr, outlineDistance, enableUrl, inheritingList);
    }

    /// <summary>
    /// The label text becomes color, then content, then each open tag in push order.
    /// </summary>
    private UILabel _CreateContentLabel(string content, string colorStr, Vector2? outlineDistance, bool enableUrl, List<KeyValuePair<RichTextType, string>> inheritingList)
    {
        var label = CreateTxtLabel(content, colorStr, outlineDistance, enableUrl);
        if (null != inheritingList)
        {
            foreach (var symbol in inheritingList)
            {
                label.text += symbol.Value;
            }
        }
        return label;
    }

    private int _ParseRichText(string content, int start, List<KeyValuePair<RichTextType, string>> symbolTags, ref RichTextSubType subType)
    {
        // Returns the number of characters consumed: 1 when no recognised tag starts at start,
        // otherwise the full tag length; opening tags are pushed onto symbolTags and closing tags
        // pop the last matching one.
        subType = RichTextSubType.None;
        char curChar = content[start];
        if (curChar != '[')
            return 1;
        // Each length check keeps the substring inside content; for example '[u]' needs index
        // start+2 to exist.
        if (content.Length > start + 2 && content.Substring(start + 1, 2) == "u]")//尝试匹配[u]
        {
            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.UHead, "[u]"));
            return 3;
        }
        if (content.Length > start + 3 && content.Substring(start + 1, 3) == "/u]")
        {
            _TryRemoveRichTag(RichTextType.UHead, symbolTags);
            return 4;
        }
        if (content.Length > start + 2 && content.Substring(start + 1, 2) == "i]")//尝试匹配[i]
        {
            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.IHead, "[i]"));
            return 3;
        }
        if (content.Length > start + 3 && content.Substring(start + 1, 3) == "/i]")
        {
            _TryRemoveRichTag(RichTextType.IHead, symbolTags);
            return 4;
        }
        if (content.Length > start + 2 && content.Substring(start + 1, 2) == "b]")//尝试匹配[b]
        {
            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.BHead, "[b]"));
            return 3;
        }
        if (content.Length > start + 3 && content.Substring(start + 1, 3) == "/b]")
        {
            _TryRemoveRichTag(RichTextType.BHead, symbolTags);
            return 4;
        }
        if (content.Length > start + 4 && content.Substring(start + 1, 4) == "sup]")
        {
            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.SupHead, "[sup]"));
            return 5;
        }
        if (content.Length > start + 5 && content.Substring(start + 1, 5) == "/sup]")
        {
            _TryRemoveRichTag(RichTextType.SupHead, symbolTags);
            return 6;
        }
        if (content.Length > start + 4 && content.Substring(start + 1, 4) == "sub]")
        {
            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.SubHead, "[sub]"));
            return 5;
        }
        if (content.Length > start + 5 && content.Substring(start + 1, 5) == "/sub]")
        {
            _TryRemoveRichTag(RichTextType.SubHead, symbolTags);
            return 6;
        }

        // A color tag is eight characters, '[' plus six hex digits plus ']'; it is accepted only
        // if parsing and re-encoding the six digits gives them back in upper case, which rejects
        // text that is not hex.
        if (content.Length > start + 7 && content[start + 7] == ']')
        {
            var color = NGUIText.ParseColor(content, start + 1);
            if (NGUIText.EncodeColor(color) != content.Substring(start + 1, 6).ToUpper())
            {
                return 1;
            }
            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.ColorHead, content.Substring(start, start = 8)));
            return 8;
        }

        // [-] closes the most recently opened color.
        if (content.Length > start + 2 && content.Substring(start + 1, 2) == "-]")
        {
            _TryRemoveRichTag(RichTextType.ColorHead, symbolTags);
            return 3;
        }

        if (content.Length > start + 4 && content.Substring(start + 1, 4) == "url=")
        {
            // The url tag runs to the first ']' after start; without one, the '[' is treated as
            // plain text.
            int endIndex = content.IndexOf(']', start);
            if (endIndex == -1)
            {
                return 1;
            }

            symbolTags.Add(new KeyValuePair<RichTextType, string>(RichTextType.URLHead, content.Substring(start, endIndex - start + 1)));
            if (_IsPlayerUrl(symbolTags[symbolTags.Count - 1]))
                subType = RichTextSubType.URLPlayer;
            return endIndex - start + 1;
        }

        if (content.Length > start + 5 && content.Substring(start + 1, 5) == "/url]")
        {
            _TryRemoveRichTag(RichTextType.URLHead, symbolTags);
            return 6;
        }
        return 1;
    }

    public enum RichTextType
    {
        UHead,
        IHead,
        URLHead,
        BHead,
        SupHead,
        SubHead,
        ColorHead,
    }

    public enum RichTextSubType
    {
        None,
        URLPlayer,
    }

    /// <summary>
    /// Removes the last tag of the given type even if other tags were opened after it; returns
    /// false when the list is null or no such tag is open.
    /// </summary>
    private bool _TryRemoveRichTag(RichTextType rtt, List<KeyValuePair<RichTextType, string>> symbolTags)
    {
        if (null == symbolTags)
            return false;

        var idx = symbolTags.FindLastIndex(e => e.Key == rtt);
        if (idx == -1)
            return false;

        symbolTags.RemoveAt(idx);
        return true;
    }

    /// <summary>
    /// Returns whether the text parses as a base-16 integer; any exception from Convert yields
    /// false.
    /// </summary>
    private bool _FindColorEndPosition(string content)
    {
        try
        {
            Convert.ToInt32(content, 16);
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the index of the closing ']' of the first '[/url]' at or after start, or -1.
    /// </summary>
    private int _FindUrlEndPosition(string content, int start)
    {
        var pos = _FindFlag(content, start, "[/url]");
        if (pos == -1)
        {
            return -1;
        }
        return pos + "[/url]".Length - 1;
    }

    private int _FindFlag(string content, int start, string match)
    {
        // Searches from start to the end of content.
        return content.IndexOf(match, start, content.Length - start);
    }
    /// <summary>
    /// 创建普通聊天内容.
    /// </summary>
    /// <param name="old">旧widget集合,将widget放入集合中.</param>
    /// <param name="chars">聊天内容.</param>
    /// <param name="from">开始处.</param>
    /// <param name="to">结束处.</param>
    /// <param name="color">颜色.</param>
    /// <param name="enableUrl">能否启用url超链接.</param>
    private void _CreateTextContent(List<UIWidget> old, char[] chars, int from, int to, String color, bool enableUrl)
    {
        // The to argument is passed as the length argument of Substring, so the slice is to
        // characters starting at from.
        String newContent = new String(chars);
        string content = newContent.Substring(from, to); //切割字符串
        UILabel label = CreateTxtLabel(content, color, null, enableUrl);	//创建内容标签
        // A label at least maxWidth wide is split into fixed-size chunks and the original pooled
        // object is recycled; a maxWidth of 0 turns splitting off.
        if (label.width >= layout.maxWidth && layout.maxWidth != 0)
        {
            _SpliteLabel(old, label, color, enableUrl); //分割标签
            Pool.Recycle(label.gameObject);
        }
        else
        {
            old.Add(label); //添加进表中
        }
    }

    /// <summary>
    /// 分割标签.
    /// </summary>
    /// <param name="old">旧widget集合.</param>
    /// <param name="label">原标签.</param>
    /// <param name="color">颜色.</param>
    /// <param name="enableUrl">启用连接地址.</param>
    /// <returns>widget集合.</returns>
    private List<UIWidget> _SpliteLabel(List<UIWidget> old, UILabel label, string color, bool enableUrl = false)
    {
        int fontSize = label.fontSize;
        int spacingX = label.spacingX;
        // Characters per chunk, e.g. maxWidth 400 with fontSize 20 and spacingX 2 gives 18; raw
        // characters are counted, so markup in the text takes up chunk space.
        int num = layout.maxWidth / (fontSize + spacingX);
        for (int i = 0; i < label.text.Length; )
        {
            string content = label.text.Substring(i, Mathf.Min(label.text.Length - i, num));
            // Chunks keep an outline only if the source label had one.
            var tmpLabel = CreateTxtLabel(content, color, label.effectStyle == UILabel.Effect.Outline ? label.effectDistance : (Vector2?)null, enableUrl);
            old.Add(tmpLabel);
            i += num;
        }
        return old;
    }
    /// <summary>
    /// 根据UIWidget的宽度判断他是否应该截取.
    /// </summary>
    /// <param name="currentWidth">当前widget宽度</param>
    /// <param name="label">原标签.</param>
    /// <param name="labelWidth">标签宽度</param>
    /// <param name="exceedHide">超过了长度之后是否半截隐藏,还是全部复制完显示</param>
    /// <returns></returns>
    private bool _isNeedSplite(int currentWidth, UIWidget label, int labelWidth = 0, bool exceedHide = false)
    {
        var textLabel = label as UILabel;
        if (textLabel != null)
        {
            // Example: maxWidth 400 and currentWidth 950 give 150 used on the current line; a
            // label 260 wide makes 410 > 400, so it splits. exceedHide lowers the limit by 20 to
            // leave room for the ellipsis, and a maxWidth of 0 returns false before the modulo is
            // evaluated.
            return layout.maxWidth != 0 && currentWidth % layout.maxWidth + labelWidth > (!exceedHide ? layout.maxWidth : layout.maxWidth - 20);
        }
        // Widgets other than labels are judged by their own localSize width.
        return layout.maxWidth != 0 && currentWidth % layout.maxWidth + label.localSize.x > layout.maxWidth;
    }

    private bool _isNeedSplite(List<UIWidget> all, UIWidget label)
    {
        int width = 0;
        foreach (var item in all)
        {
            width += (int)item.localSize.x;
        }
        // The total width left over on the current line, equal to width modulo maxWidth.
        int remain = width - width / layout.maxWidth * layout.maxWidth;
        return layout.maxWidth != 0 && remain + label.localSize.x > layout.maxWidth;
    }

    private bool _isNeedSplite(string str, int fontSize, int space)
    {
        // Same width estimate as _CalculateStringPrintedSizeSimplely, but on the raw string
        // including any markup.
        return str.Length * fontSize + (str.Length - 1) * space > layout.maxWidth && layout.maxWidth != 0;
    }

    /// <summary>
    /// 创建内容部分的标签.
    /// </summary>
    /// <param name="content">内容.</param>
    /// <param name="txtColor">颜色</param>
    /// <param name="outlineDistance">描边厚度,null的时候为标准文字</param>
    /// <param name="enableUrl">link.</param>
    /// <returns></returns>
    private UILabel CreateTxtLabel(string content, string txtColor, Vector2? outlineDistance = null, bool enableUrl = false)
    {
        // Labels come from the pool under layout.transform; the color string, an NGUI color tag,
        // is put in front of the text.
        UILabel label = Pool.Get("UI/Prefab/Chat/ContentLabel", layout.transform).GetComponent<UILabel>();
        label.text = txtColor + content;
        if (outlineDistance.HasValue)
        {
            label.effectStyle = UILabel.Effect.Outline;
            label.effectDistance = outlineDistance.Value;
        }
        // The collider is enabled only when links in the label should respond to clicks.
        label.collider.enabled = enableUrl;
        return label;
    }

    /// <summary>
    /// 创建表情部分图标
    /// </summary>
    /// <param name="icon">表情名称</param>
    /// <returns></returns>
    private UISprite CreateFaceIcon(string icon)
    {
        // Pooled face sprite showing the face code as its sprite name.
        GameObject faceUI = Pool.Get("UI/Prefab/Chat/Face", layout.transform);
        UISprite sp = faceUI.GetComponent<UISprite>();
        sp.spriteName = icon;
        return sp;
    }

    private MicroSpeaker CreateVoiceIcon(RespChatInfo chatInfo)
    {
        var ui = Pool.Get("UI/Prefab/Chat/ButtonTalk", layout.transform);
        var micro = ui.GetComponent<MicroSpeaker>();
        // The voice button receives the sound url, its length and the transcript.
        micro.SetData(chatInfo.sound_url, chatInfo.sound_length, chatInfo.content);
        return micro;
    }

    /// <summary>
    /// 获得频道的标签
    /// </summary>
    /// <param name="mChatInfo">聊天内容</param>
    /// <returns>频道的标签</returns>
    private string GetChannelString(NetProtocol.RespChatInfo mChatInfo)
    {
        string strChannel = mChatInfo.channel.ToString();
        // The channel name is the localized text stored under chat_msg_head_type followed by the
        // channel number.
        return PrireLin.Managers.OTManager.Get("chat_msg_head_type" + strChannel);
    }

    /// <summary>
    /// 创建头衔部分的图标
    /// </summary>
    /// <param name="spriteName">图标名称</param>
    /// <returns>徽章组件</returns>
    private UISprite CreateBadgeIcon(string spriteName)
    {
        GameObject badgeUI = Pool.Get("BadgeIcon,", ResConfig.BADGE_ICON_VIEW, layout.transform);
        UISprite sp = badgeUI.GetComponent<UISprite>();
        sp.spriteName = spriteName;
        return sp;
    }

    /// <summary>
    /// 创建徽章文字.
    /// </summary>
    /// <param name="content">内容.</param>
    /// <param name="txtColor">颜色.</param>
    /// <returns></returns>
    private UILabel CreateBadgeLabel(string content, string txtColor)
    {
        // Text badges are drawn with a 0.5 outline.
        return CreateTxtLabel(content, txtColor, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 创建徽章部分
    /// </summary>
    /// <param name="id">头衔编号</param>
    /// <returns>徽章组件,没有时为null</returns>
    private UIWidget CreateBadgeItem(int id)
    {
        // An id of 0 means no badge; a missing title config also yields no badge.
        if (id == 0)
            return null;
        var title = ManagerTemplate<DesignManager>.instance.GetTitleCfg(id);
        if (title == null)
            return null;

        // isText 1 shows the title name as colored text; any other value shows the title's sprite.
        if (title.isText == 1)
        {
            return CreateBadgeLabel(title.name, title.color);
        }

        return CreateBadgeIcon(title.titleSceneId);
    }

    /// <summary>
    /// 创建VIP等级部分
    /// </summary>
    /// <param name="vip">VIP等级</param>
    /// <param name="parent">父类对象</param>
    /// <returns></returns>
    private VipIconView CreateVipIcon(byte vip, Transform parent)
    {
        GameObject vipView = Pool.Get("VIP,", "UI/Prefab/Chat/VIP", parent);
        VipIconView vipIconView = vipView.GetComponent<VipIconView>();
        vipIconView.setVipLV(vip);
        return vipIconView;
    }

    /// <summary>
    /// 创建性别Icon
    /// </summary>
    /// <param name="sex">性别值</param>
    /// <param name="parent">父类对象</param>
    /// <returns></returns>
    private UISprite CreateSexIcon(byte sex, Transform parent)
    {
        UISprite s = Pool.Get("UI/Prefab/Chat/ChatSex", parent).GetComponent<UISprite>();
        // Any value other than SEX_MAN gets the female sprite; MakePixelPerfect then sizes the
        // sprite to its source image.
        bool isMale = sex == ConfigGroup.SEX_MAN;
        s.spriteName = isMale ? "L_man" : "L_woman";
        s.MakePixelPerfect();
        return s;
    }

    /// <summary>
    /// 获得不同频道标签的字符串颜色.
    /// </summary>
    /// <param name="channel">频道.</param>
    /// <returns>颜色.</returns>
    public string GetChannelColor(byte channel)
    {
        // Unknown channels fall back to the same color as the world channel.
        switch (channel)
        {
            case (byte)emChannelType.CHANNEL_TYPE_SYSTEM: return ColorConst.colorString01;
            case (byte)emChannelType.CHANNEL_TYPE_WORLD: return ColorConst.colorString02;
            case (byte)emChannelType.CHANNEL_TYPE_MUTUAL: return ColorConst.colorString03;
            case (byte)emChannelType.CHANNEL_TYPE_CurrentRoom: return ColorConst.colorString04;
            case (byte)emChannelType.CHANNEL_TYPE_GUILD: return ColorConst.colorString05;
            default: return ColorConst.colorString02;
        }
    }
    /// <summary>
    /// 标题的颜色.
    /// </summary>
    /// <returns>颜色.</returns>
    public string GetTitleColor()
    {
        // Colors are returned as NGUI color tags to be placed in front of label text.
        return "[fff8ad]";
    }
    /// <summary>
    /// 聊天内容的颜色
    /// </summary>
    /// <returns></returns>
    public string GetContentColor()
    {
        return "[000000]";
    }
}
