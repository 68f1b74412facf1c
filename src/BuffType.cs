/// <summary>
/// Buff kinds by Buffcfg.dataType that are looked up by name (the others are compared as plain
/// numbers: 4 invisible, 20/21/7/8/56 disabling, 26 invincible, 52 opening a chest, 53/54 the
/// two sides, 55 cross-server).
/// </summary>
public static class BuffType
{
    /// <summary>
    /// The VIP trial buff. No code or data in the client shows its number; 57 is the first
    /// dataType after the ones the client uses.
    /// </summary>
    public const int VipPrivilage = 57;
}
