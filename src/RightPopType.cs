/// <summary>Pages of the festival panel.</summary>
public enum RightPopType
{
    RECHARGE = 1
}
