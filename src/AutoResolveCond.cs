/// <summary>
/// One condition of the dungeon one-key auto-resolve setting (DataConstant.dungeonOnekeyAutoResolveCond).
/// The table row only carries it; nothing in the client reads its fields.
/// </summary>
[System.Serializable]
public class AutoResolveCond
{
}
