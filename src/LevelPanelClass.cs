/// <summary>
/// A panel waiting in UIManager's priority queue (ShowUIPanel with a panellevel other than 100):
/// the ShowUIPanel arguments to open it with later, smallest _panellevel first.
/// </summary>
public class LevelPanelClass
{
    public string _name;
    public bool _isCloseOther;
    public string _funEx;
    public int _openEx;
    public CloseParam _closeParam;
    public int _panellevel;
}
