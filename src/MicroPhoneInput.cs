using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The hold-to-talk button of the chat panel: pressing starts a recording, releasing ends it and
/// sends a voice message (SEND_MICRO_MSG) of the held length, 1 to 60 seconds.
/// </summary>
public class MicroPhoneInput : MonoBehaviour
{
    public const int MIN_SECONDS = 1;
    public const int MAX_SECONDS = 60;

    private bool _recording;
    private float _startTime;

    public void OnPressbtnMicro(GameObject go, bool state)
    {
        if (state)
        {
            _recording = true;
            _startTime = Time.realtimeSinceStartup;
            return;
        }
        if (!_recording)
        {
            return;
        }
        _recording = false;
        int seconds = Mathf.Min(MAX_SECONDS, (int)(Time.realtimeSinceStartup - _startTime));
        if (seconds < MIN_SECONDS)
        {
            return;
        }
        SoundData data = new SoundData();
        data.time = seconds;
        data.soundURL = string.Empty;
        data.voiceTxt = string.Empty;
        Facade.Instance.SendNotification(ChatNotes.SEND_MICRO_MSG, data);
    }

    /// <summary>Drops a recording still in progress (the panel is closing).</summary>
    public void CloseConnection()
    {
        _recording = false;
    }
}
