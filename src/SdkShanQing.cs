/// <summary>
/// The ShanQing channel's SDK: the base SDK plus its gift page.
/// </summary>
public class SdkShanQing : SDK
{
    public void OpenGiftPage()
    {
        SendToSDK("OpenGiftPage", NewParam());
    }
}
