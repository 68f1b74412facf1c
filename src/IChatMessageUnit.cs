/// <summary>
/// One piece of a chat line (a label, face, badge or voice button) as ChatMessageLayout lays it out.
/// </summary>
public interface IChatMessageUnit
{
    int width { get; }

    UIWidget widget { get; }
}
