/// <summary>
/// State of a god-weapon refining stage (GodWeaponPracInfo.state): 0 not reached, 1 in
/// progress, 2 complete.
/// </summary>
public enum Rareweaponstate
{
    RARE_WEAPON_STATE_ING = 1,
    RARE_WEAPON_STATE_COMPLETE = 2,
}
