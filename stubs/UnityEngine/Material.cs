// Stand-in for the Unity engine: Material and Shader, holding their properties; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] internal Shader m_Shader;
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader) { m_Shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, object> p in source.m_Props) m_Props[p.Key] = p.Value;
        }

        internal Material() { }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        [field: SerializeField] public int renderQueue { get; set; } = 2000;

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        T Get<T>(string key, T fallback) => m_Props.TryGetValue(key, out object v) && v is T t ? t : fallback;

        public void SetTexture(string propertyName, Texture texture) => m_Props[propertyName] = texture;
        public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
        public void SetColor(string propertyName, Color color) => m_Props[propertyName] = color;
        public Color GetColor(string propertyName) => Get(propertyName, Color.white);
        public void SetFloat(string propertyName, float value) => m_Props[propertyName] = value;
        public float GetFloat(string propertyName) => Get(propertyName, 0f);
        public void SetInt(string propertyName, int value) => m_Props[propertyName] = (float)value;
        public int GetInt(string propertyName) => (int)Get(propertyName, 0f);
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        Shader() { }

        // Shaders ship with the engine; any named shader exists.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Unity returns null when no shader of that name is found.
            if (!s_Shaders.TryGetValue(name, out Shader s) || !s) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }

    }
}
