/// <summary>
/// Sub-types of the festival ranking/training activities (FestivalComPanel: god armour 5/9 rank
/// and 5/10 training, god weapon 6/11 and 6/12, mount soul 7/13 and 7/14).
/// </summary>
public enum TimeActivityTabResult
{
    GodEquip_RANK_ID = 9,
    GodEquip_COST_TIMES_ID = 10,
    GodWeapon_RANK_ID = 11,
    GodWeaponcost_TIMES_ID = 12,
    MountSoul_RANK_ID = 13,
    MountSoulCost_TIMES_ID = 14
}
