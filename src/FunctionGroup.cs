using System.Collections.Generic;

/// <summary>
/// One function group of the HUD (UIManager.ClassifyFunction): its index config, where it is built
/// (the index config's buildLocation) and the functions of the group.
/// </summary>
public class FunctionGroup
{
    public int location;

    public Config.FuncIndexCfg ficfg;

    public List<Config.FuncCfg> functionlist;
}
