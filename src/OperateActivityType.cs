/// <summary>Types of operate activities.</summary>
public enum OperateActivityType
{
    RECHARGE_TYPE = 1
}
