using UnityEngine;

/// <summary>
/// A chat line piece that is a voice button (MicroSpeaker); its size is the button's widget.
/// </summary>
public class ChatMessageVoice : IChatMessageUnit
{
    private MicroSpeaker _speaker;

    public ChatMessageVoice(MicroSpeaker speaker)
    {
        _speaker = speaker;
    }

    public int width
    {
        get
        {
            UIWidget w = widget;
            return w == null ? 0 : w.width;
        }
    }

    public UIWidget widget
    {
        get { return _speaker == null ? null : _speaker.GetComponent<UIWidget>(); }
    }
}
