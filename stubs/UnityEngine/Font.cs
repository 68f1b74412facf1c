// Stand-in for the Unity engine: Font. Dynamic fonts have every character; nothing is rasterised.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters) { }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }
}
