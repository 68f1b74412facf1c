/// <summary>Goods types that stack in task rewards.</summary>
public static class UIConstant
{
    public const int STACKABLE = 3;
    public const int STACK_HORSE = 13;
}
