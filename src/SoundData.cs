/// <summary>
/// A recorded voice message: its length in seconds, where the clip is stored and the text
/// recognised from it.
/// </summary>
public class SoundData
{
    public int time;

    public string soundURL;

    public string voiceTxt;
}
