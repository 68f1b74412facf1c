using System;

/// <summary>
/// What UIManager does when a panel closes: run callback with callbackExParams when one is set,
/// otherwise return to the panel at name (a Resources prefab path) opened with funEx.
/// </summary>
public class CloseParam
{
    /// <summary>
    /// funEx values of the panels returned to: the page index of the panel to open.
    /// </summary>
    public enum OpenType
    {
        // The refresh page of UI/Prefab/Craft/CraftPanel2 (CraftMediator.OnRefPanelWithIndex).
        CraftPanel = 2,
    }

    public string name;

    public string funEx = "";

    public Action<object> callback;

    public object callbackExParams;
}
