/// <summary>Function id of the daily activity panel (65, the id the views check before opening it).</summary>
public enum EnumOpenUI
{
    DAILY_2971 = 65
}
