using System.Collections.Generic;
using System.Text;

/// <summary>
/// Attribute values by key (filled with Add) turned into text: each Push adds a line whose
/// "#v0", "#v1"... are replaced by the values of the given keys; a line whose keys are not all
/// present is left out. Output returns the lines in push order.
/// </summary>
public class PropertyManager<TKey, TValue> : Dictionary<TKey, TValue>
{
    private StringBuilder _output = new StringBuilder();

    public void Push(TKey key, string format)
    {
        Push(new TKey[] { key }, format);
    }

    public void Push(TKey[] keys, string format)
    {
        string line = format;
        for (int i = 0; i < keys.Length; i++)
        {
            TValue value;
            if (!TryGetValue(keys[i], out value)) return;
            line = line.Replace("#v" + i, value.ToString());
        }
        _output.Append(line);
    }

    public string Output()
    {
        return _output.ToString();
    }
}
