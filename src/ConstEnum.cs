/// <summary>Kinds of entities on the small map.</summary>
public static class ConstEnum
{
    public enum EntityType
    {
        Entity_Npc = 1,
        Entity_BlackActor = 2
    }
}
