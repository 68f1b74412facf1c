// Stand-in for the Unity engine: small services — Caching (the downloaded-bundle cache: the stand-in
// keeps no cache, so there is nothing to clean), Gizmos (editor drawing: nothing is drawn),
// GUIContent, TextEditor (its Copy puts the text on the engine's clipboard) and Microphone (this
// machine reports no recording devices).
namespace UnityEngine
{
    public sealed class Caching
    {
        public static bool CleanCache() => true;
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class GUIContent
    {
        public string text { get; set; } = "";

        public GUIContent(string text) { this.text = text ?? ""; }
    }

    public class TextEditor
    {
        internal static string s_Clipboard = "";

        public GUIContent content { get; set; } = new GUIContent("");

        public void OnFocus() { }

        public void Copy() => s_Clipboard = content.text;
    }

    public sealed class Microphone
    {
        public static string[] devices => new string[0];
    }
}
