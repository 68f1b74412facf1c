/// <summary>Function index of the kill-boss activity's red point.</summary>
public static class Systems
{
    public const int Kill_Boss_Activity = 110;
}
