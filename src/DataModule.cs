using System.Collections.Generic;

/// <summary>
/// One module of a server-info setup (e.g. "Server" with ServerName and ServerPort): named
/// string values. A value added under a key already present replaces the earlier one.
/// </summary>
public class DataModule
{
    private readonly Dictionary<string, string> data = new Dictionary<string, string>();

    public string Name { get; private set; }

    public static DataModule Create(string name)
    {
        DataModule module = new DataModule();
        module.Name = name;
        return module;
    }

    public DataModule AddData(string key, string value)
    {
        data[key] = value;
        return this;
    }

    /// <summary>The value of the key, or null when the module has none.</summary>
    public string GetData(string key)
    {
        string value;
        return key != null && data.TryGetValue(key, out value) ? value : null;
    }
}
