namespace PrireLin
{
    /// <summary>
    /// The page of the forging panel that is in front; CraftManager.CurrentSelectType holds it and
    /// CraftMediator acts on a reply only while its page is the current one.
    /// </summary>
    public enum CraftType
    {
        Strengthen,
        Compose,
        Refresh,
        Evolution,
        ZhuLing,
        EvolutionRecast,
        Transfer,
    }
}
