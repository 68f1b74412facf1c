/// <summary>Function id of equipment compose/decompose in item tips (92, the craft compose id CraftManager checks).</summary>
public enum FuncID
{
    RoleEquitCompose = 92
}
