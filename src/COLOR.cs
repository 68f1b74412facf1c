/// <summary>Item quality colours (Goodscfg.color), lowest first.</summary>
public enum COLOR
{
    COLOR_PURPLE = 4
}
