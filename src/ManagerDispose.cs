/// <summary>
/// What Manager (MallMgr.cs) keeps of a manager: its name, its place in the dispose order and its
/// Dispose.
/// </summary>
public abstract class ManagerDispose
{
    private int _disposeOrder;

    public void SetDisposeOrder(int order)
    {
        _disposeOrder = order;
    }

    public int GetDisposeOreder()
    {
        return _disposeOrder;
    }

    public abstract string GetName();

    public abstract void Dispose();
}
