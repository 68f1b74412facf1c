/// <summary>
/// Content shown inside an AlertPanel, filled from the alert's data.
/// </summary>
public interface IAlertPanelContent
{
    void SetData(object obj);
}
