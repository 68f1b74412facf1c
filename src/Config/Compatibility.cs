using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    /// <summary>
    /// Serializable pair of string lists, process and ban, that Buffcfg nests as compatibility.
    /// </summary>
    [System.Serializable]
    public class Compatibility
    {
        public List<string> process;
        public List<string> ban;
    }
}
