/// <summary>Item quality colours (Goodscfg.color), lowest first; COLOR_PURPLE is COLOR's.</summary>
public enum ColorType
{
    COLOR_GREY = 1,
    COLOR_GREEN = 2,
    COLOR_BLUE = 3,
    COLOR_PURPLE = (int)COLOR.COLOR_PURPLE,
    COLOR_ORANGE = 5,
    COLOR_PORP = 6
}
