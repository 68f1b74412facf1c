using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The voice button inside a chat line: shows the clip length and, when clicked, asks the server
/// for the clip (GET_SOUND_DATA with the clip id carried in the sound url).
/// </summary>
public class MicroSpeaker : MonoBehaviour
{
    public UILabel txtLength;

    public UIWidget background;

    /// <summary>Button width for a clip of no length, and the width added per second.</summary>
    public int baseWidth = 60;

    public int widthPerSecond = 4;

    private string _soundUrl;
    private byte _length;
    private string _content;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick = OnClickPlay;
    }

    public void SetData(string soundUrl, byte length, string content)
    {
        _soundUrl = soundUrl;
        _length = length;
        _content = content;
        if (txtLength != null)
        {
            txtLength.text = length + "''";
        }
        Resize();
    }

    /// <summary>Sets the button width from the clip length, so longer clips get longer buttons.</summary>
    public void Resize()
    {
        UIWidget widget = background != null ? background : GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.width = baseWidth + _length * widthPerSecond;
        }
    }

    private void OnClickPlay(GameObject go)
    {
        int soundId;
        if (int.TryParse(_soundUrl, out soundId))
        {
            Facade.Instance.SendNotification(ChatCommand.NAME, soundId, ChatNotes.GET_SOUND_DATA);
        }
    }
}
