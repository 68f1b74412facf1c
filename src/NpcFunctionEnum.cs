/// <summary>NPC function ids.</summary>
public enum NpcFunctionEnum
{
    EscrotPlane = 1020
}
