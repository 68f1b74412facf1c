/// <summary>Goods type of potions (3: the HP potion PlayerView refuses at full HP) and subtype of skill fragments.</summary>
public enum GoodsTypeDefine
{
    GTD_DRUG = 3,
    GT_SKILL_FRAGMENT = 1201
}
