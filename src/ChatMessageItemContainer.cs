using UnityEngine;

/// <summary>
/// The chat list item prefab: one message layout for the player's own lines, one for other
/// players' and one for system lines; ChatView shows the one that fits.
/// </summary>
public class ChatMessageItemContainer : MonoBehaviour
{
    public ChatMessageItem me;

    public ChatMessageItem other;

    public ChatMessageItem sys;
}
