/// <summary>
/// One owned mount costume (MountGetResp.fashions): costume id, level and remaining time.
/// </summary>
public class MountFashion
{
    public int id;
    public int lv;
    public int time;
}
