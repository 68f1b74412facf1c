/// <summary>Guided escort kind when none is guided (EscortManager.cacheGuildType's reset value 0).</summary>
public static class ConvoyType
{
    public const int None = 0;
}
