/// <summary>
/// How a UIScrollToggle item reacts: to a click, or as a toggle.
/// </summary>
public enum CtrlType
{
    OnClick,
    Toggle,
}
