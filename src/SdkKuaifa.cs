/// <summary>
/// The Kuaifa channel's SDK: the base SDK plus its user centre.
/// </summary>
public class SdkKuaifa : SDK
{
    public void OpenUserCenter_Kuaifa()
    {
        SendToSDK("OpenUserCenter", NewParam());
    }
}
