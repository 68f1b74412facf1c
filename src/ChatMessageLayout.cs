using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

/// <summary>
/// Lays out the pieces of one chat line (title and/or content built by ChatItemsCreater) left to
/// right, wrapping to a new line, started at indent, when a piece would pass maxWidth.
/// </summary>
public class ChatMessageLayout : MonoBehaviour
{
    /// <summary>Line width; 0 means no wrapping.</summary>
    public int maxWidth;

    /// <summary>Gap between two pieces on a line.</summary>
    public int spaceX;

    /// <summary>Start of every wrapped line.</summary>
    public int indent;

    public List<IChatMessageUnit> contents = new List<IChatMessageUnit>();

    /// <summary>
    /// Lays out one message. A layout shows the sender and the text, except inside a message item
    /// (BaseMsgItem) that fills both of its layouts: there its title layout shows the sender and
    /// its content layout the text.
    /// </summary>
    public void SetContents(RespChatInfo chatInfo, ChatParams chatParams, bool isNeedSpliter)
    {
        bool showTitle = true;
        bool showContent = true;
        BaseMsgItem owner = GetComponentInParent<BaseMsgItem>();
        if (owner != null && owner.title != owner.content)
        {
            if (owner.title == this)
            {
                showContent = false;
            }
            else if (owner.content == this && owner.title != null && owner.title.contents.Count > 0)
            {
                showTitle = false;
            }
        }
        Clear();
        ChatItemsCreater creater = new ChatItemsCreater(this);
        List<IChatMessageUnit> list = showTitle ? creater.CreateTitle(chatInfo, chatParams, isNeedSpliter) : new List<IChatMessageUnit>();
        if (showContent)
        {
            // The title pieces are handed over as "old" so the text continues on the same line.
            List<IChatMessageUnit> old = chatParams.old;
            chatParams.old = list.Count > 0 ? list : null;
            List<IChatMessageUnit> content = creater.CreateContent(chatInfo, chatParams);
            chatParams.old = old;
            if (!ReferenceEquals(content, list))
            {
                list.AddRange(content);
            }
        }
        contents = list;
        Reposition();
    }

    public void Reposition()
    {
        int x = 0;
        int y = 0;
        int lineHeight = 0;
        for (int i = 0; i < contents.Count; i++)
        {
            UIWidget widget = contents[i].widget;
            if (widget == null)
            {
                continue;
            }
            int width = contents[i].width;
            if (maxWidth > 0 && x > Mathf.Abs(indent) && x + width > maxWidth)
            {
                x = Mathf.Abs(indent);
                y -= lineHeight;
                lineHeight = 0;
            }
            widget.transform.localPosition = new Vector3(x, y, 0f);
            x += width + Mathf.Abs(spaceX);
            lineHeight = Mathf.Max(lineHeight, widget.height);
        }
    }

    private void Clear()
    {
        for (int i = 0; i < contents.Count; i++)
        {
            UIWidget widget = contents[i].widget;
            if (widget != null)
            {
                Pool.Recycle(widget.gameObject);
            }
        }
        contents = new List<IChatMessageUnit>();
    }
}
