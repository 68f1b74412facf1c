/// <summary>
/// A view that Panel.UpdateData hands its arguments on to.
/// </summary>
public interface IViewDataUpdate
{
    bool UpdateData(params object[] args);
}
