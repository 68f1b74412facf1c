using System.Collections.Generic;
using Config;

/// <summary>
/// Attribute bonus of a mount or wing costume config: fixed values (add) and percentages
/// (percent).
/// </summary>
[System.Serializable]
public class AttrAddPer
{
    public List<AttrTypeNum> add;
    public List<ModAttrTypeNum> percent;
}
