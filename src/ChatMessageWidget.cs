/// <summary>
/// A chat line piece that is a plain widget (label, face or badge).
/// </summary>
public class ChatMessageWidget : IChatMessageUnit
{
    private UIWidget _widget;

    public ChatMessageWidget(UIWidget widget)
    {
        _widget = widget;
    }

    public int width
    {
        get { return _widget == null ? 0 : _widget.width; }
    }

    public UIWidget widget
    {
        get { return _widget; }
    }
}
