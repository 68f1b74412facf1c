/// <summary>
/// A red-point marker that RedPointNode drives: its node id, the count it shows and whether it is
/// shown (RedPointStatus.SHOW / HIDE).
/// </summary>
public interface IRedPointView
{
    int status { get; set; }

    void SetId(string id);

    void SetHintNum(int num);
}
