/// <summary>
/// The data of a FunctionUnit: its function config, and the index config of the group the function
/// belongs to (looked up in UIManager's function groups by the function's typeIndex).
/// </summary>
public class FunctionUnitData
{
    public Config.FuncCfg fcfg;

    public Config.FuncIndexCfg ficfg
    {
        get
        {
            if (fcfg == null)
            {
                return null;
            }
            FunctionGroup group = ManagerTemplate<UIManager>.instance.FunctionGroupList.Find(g => g.ficfg != null && g.ficfg.id == fcfg.typeIndex);
            return group != null ? group.ficfg : null;
        }
    }
}
