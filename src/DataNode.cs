using System.Collections.Generic;

/// <summary>
/// One server-info setup (ServerInfoConfig): the modules of one ServerInfoType, found by module
/// name. A module added under a name already present replaces the earlier one.
/// </summary>
public class DataNode
{
    private readonly Dictionary<string, DataModule> modules = new Dictionary<string, DataModule>();

    public ServerInfoType Name { get; private set; }

    public static DataNode Create(ServerInfoType name)
    {
        DataNode node = new DataNode();
        node.Name = name;
        return node;
    }

    public DataNode AddModule(DataModule module)
    {
        modules[module.Name] = module;
        return this;
    }

    /// <summary>The module of that name, or null when the setup has none.</summary>
    public DataModule GetModule(string name)
    {
        DataModule module;
        return name != null && modules.TryGetValue(name, out module) ? module : null;
    }
}
