namespace NetProtocol
{
    public class MountSoulPracticeResp
    {
    }
}
