/// <summary>Where a material comes from in the material tips.</summary>
public enum MaterialItemType
{
    EUIPanel = 0,
    monster = 1
}
