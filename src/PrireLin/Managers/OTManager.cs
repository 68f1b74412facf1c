using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PrireLin.Managers
{
    /// <summary>
    /// The game's text table: keyed strings shown in the UI, loaded from the `ot` text asset
    /// (AddOT(text)) and added one by one (AddOT(key, value), e.g. the tips table).
    /// The asset is UTF-8 text with one `key=value` per line: the key is everything before the
    /// first '=', trimmed; the value is the rest, in which `\n` stands for a line break. Blank
    /// lines and lines starting with '#' or "//" are skipped; a later line replaces an earlier
    /// one of the same key. In values, "#1", "#2"... are filled with the arguments of GetOT/Format.
    /// </summary>
    public class OTManager
    {
        private static OTManager _instance;

        public static OTManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OTManager();
                }
                return _instance;
            }
        }

        private static readonly Regex Placeholder = new Regex("#(\\d+)");

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public void AddOT(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                string trimmed = line.TrimStart();
                if (trimmed.Length == 0 || trimmed.StartsWith("#") || trimmed.StartsWith("//"))
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq).Trim();
                if (key.Length == 0)
                {
                    continue;
                }
                _texts[key] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
        }

        public void AddOT(string key, string value)
        {
            if (key == null)
            {
                return;
            }
            _texts[key] = value ?? string.Empty;
        }

        public bool HasOT(string key)
        {
            return key != null && _texts.ContainsKey(key);
        }

        /// <summary>
        /// The text of key with its placeholders filled; a key not in the table gives the key
        /// itself, so missing texts show up in the UI.
        /// </summary>
        public string GetOT(string key, params string[] args)
        {
            if (key == null)
            {
                return string.Empty;
            }
            string text;
            if (!_texts.TryGetValue(key, out text))
            {
                text = key;
            }
            return Format(text, args);
        }

        /// <summary>
        /// Replaces "#n" with args[n-1]; placeholders without an argument stay as they are.
        /// </summary>
        public string Format(string format, params string[] args)
        {
            if (format == null)
            {
                return string.Empty;
            }
            if (args == null || args.Length == 0)
            {
                return format;
            }
            return Placeholder.Replace(format, m =>
            {
                int index = int.Parse(m.Groups[1].Value) - 1;
                return index >= 0 && index < args.Length ? args[index] : m.Value;
            });
        }

        public static string Get(string key, params string[] args)
        {
            return instance.GetOT(key, args);
        }
    }
}
