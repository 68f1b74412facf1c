/// <summary>
/// The guild bonus attributes in the order of GuildAddPropertyGroup.propertyLabel.
/// </summary>
public enum GuildAddition
{
    HP = 0,
    MP = 1,
    PhysicsAttack = 2,
    MagicAttack = 3,
    DaoAction = 4,
    PhysicsDefense = 5,
    MagicDefense = 6
}
