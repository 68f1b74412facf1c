/// <summary>
/// Buttons of an AlertPanel: OK only, or OK and Cancel.
/// </summary>
public enum ViewStyle
{
    OK,
    OKCancle,
}
