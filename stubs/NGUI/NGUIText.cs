// Stand-in for the NGUI plugin: NGUIText, the text helper (symbol parsing, colour codes, wrapping
// and printed size). Glyphs are measured as squares of the font size; nothing is drawn.
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
    public enum SymbolStyle { None, Normal, Colored }

    public static Font dynamicFont;
    public static int fontSize = 16;
    public static FontStyle fontStyle = FontStyle.Normal;
    public static Alignment alignment = Alignment.Left;
    public static SymbolStyle symbolStyle = SymbolStyle.Normal;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static int regionWidth = 1000000;
    public static int regionHeight = 1000000;
    public static float spacingX = 0f;
    public static float spacingY = 0f;
    public static bool encoding = true;
    public static float finalSpacingX = 0f;
    public static float finalLineHeight = 16f;

    /// <summary>Derives the final spacing and line height from the current settings.</summary>
    public static void Update(bool request)
    {
        // The request flag is ignored. NGUI's Update also asks the dynamic font for its characters
        // and scales the spacing and line height by the font's scale, which this stub takes as 1.
        finalSpacingX = spacingX;
        finalLineHeight = fontSize + spacingY;
    }

    private static int HexToDecimal(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return 0xF;
    }

    private static bool IsHex(char ch)
    {
        return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
    }

    /// <summary>Reads six hex digits at offset as an opaque colour.</summary>
    public static Color ParseColor(string text, int offset)
    {
        int r = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
        int g = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
        int b = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
        float f = 1f / 255f;
        return new Color(f * r, f * g, f * b);
    }

    /// <summary>The colour as six upper-case hex digits (RRGGBB).</summary>
    public static string EncodeColor(Color c)
    {
        int r = Mathf.Clamp(Mathf.RoundToInt(c.r * 255f), 0, 255);
        int g = Mathf.Clamp(Mathf.RoundToInt(c.g * 255f), 0, 255);
        int b = Mathf.Clamp(Mathf.RoundToInt(c.b * 255f), 0, 255);
        return ((r << 16) | (g << 8) | b).ToString("X6");
    }

    /// <summary>Length of the markup symbol starting at index ([-], [b], [/url], [url=..], [rrggbb]...), or 0.</summary>
    public static int SymbolLength(string text, int index)
    {
        int length = text.Length;
        if (index + 2 >= length || text[index] != '[') return 0;
        if (text[index + 2] == ']')
        {
            char c = text[index + 1];
            if (c == '-' || c == 'b' || c == 'i' || c == 'u' || c == 's' || c == 'c' || c == 't') return 3;
            return 0;
        }
        if (index + 3 < length && text[index + 3] == ']')
        {
            if (text[index + 1] == '/')
            {
                char c = text[index + 2];
                if (c == 'b' || c == 'i' || c == 'u' || c == 's' || c == 'c' || c == 't') return 4;
                return 0;
            }
            if (IsHex(text[index + 1]) && IsHex(text[index + 2])) return 4;
            return 0;
        }
        if (index + 4 < length && text[index + 4] == ']')
        {
            string sym = text.Substring(index, 5);
            if (sym == "[sub]" || sym == "[sup]") return 5;
            return 0;
        }
        if (index + 5 < length && text[index + 5] == ']')
        {
            string sym = text.Substring(index, 6);
            if (sym == "[/sub]" || sym == "[/sup]" || sym == "[/url]") return 6;
        }
        if (index + 4 < length && string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
        {
            int closing = text.IndexOf(']', index + 4);
            return closing != -1 ? closing - index + 1 : 0;
        }
        if (index + 7 < length && text[index + 7] == ']')
        {
            for (int i = 1; i <= 6; i++) if (!IsHex(text[index + i])) return 0;
            return 8;
        }
        if (index + 9 < length && text[index + 9] == ']')
        {
            for (int i = 1; i <= 8; i++) if (!IsHex(text[index + i])) return 0;
            return 10;
        }
        return 0;
    }

    /// <summary>The text without its markup symbols.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int len = encoding ? SymbolLength(text, i) : 0;
            if (len > 0) { i += len; continue; }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    private static float GlyphWidth(char ch) { return fontSize; }

    /// <summary>
    /// Breaks the text into lines no wider than regionWidth (markup takes no room) and drops lines
    /// that do not fit regionHeight; false when something was dropped.
    /// </summary>
    public static bool WrapText(string text, out string finalText, bool keepCharCount, bool wrapLineColors, bool useEllipsis)
    {
        // keepCharCount and wrapLineColors are ignored. A line breaks before any glyph that would
        // overflow, even in the middle of a word, where NGUI breaks at spaces and can re-open the
        // current colour on the new line.
        if (string.IsNullOrEmpty(text)) { finalText = ""; return true; }
        StringBuilder sb = new StringBuilder(text.Length + 8);
        float lineHeight = finalLineHeight > 0f ? finalLineHeight : fontSize;
        int maxLines = Mathf.Max(1, Mathf.FloorToInt(regionHeight / lineHeight));
        int lines = 1;
        float x = 0f;
        bool fits = true;
        for (int i = 0; i < text.Length; )
        {
            int len = encoding ? SymbolLength(text, i) : 0;
            if (len > 0) { sb.Append(text, i, len); i += len; continue; }
            char ch = text[i];
            if (ch == '\n')
            {
                if (lines == maxLines) { fits = false; break; }
                ++lines; x = 0f; sb.Append(ch); ++i; continue;
            }
            float w = GlyphWidth(ch);
            if (x > 0f && x + w > regionWidth)
            {
                if (lines == maxLines) { fits = false; break; }
                ++lines; x = 0f; sb.Append('\n');
            }
            sb.Append(ch);
            x += w + finalSpacingX;
            ++i;
        }
        finalText = sb.ToString();
        if (!fits && useEllipsis && finalText.Length > 0) finalText = finalText.Substring(0, finalText.Length - 1) + "…";
        return fits;
    }

    /// <summary>Width of the widest line and height of all lines of the (already wrapped) text.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float lineHeight = finalLineHeight > 0f ? finalLineHeight : fontSize;
        float x = 0f, maxX = 0f, y = 0f;
        bool anyOnLine = false;
        for (int i = 0; i < text.Length; )
        {
            int len = encoding ? SymbolLength(text, i) : 0;
            if (len > 0) { i += len; continue; }
            char ch = text[i++];
            if (ch == '\n')
            {
                if (anyOnLine && x - finalSpacingX > maxX) maxX = x - finalSpacingX;
                x = 0f; anyOnLine = false; y += lineHeight;
                continue;
            }
            x += GlyphWidth(ch) + finalSpacingX;
            anyOnLine = true;
        }
        if (anyOnLine && x - finalSpacingX > maxX) maxX = x - finalSpacingX;
        return new Vector2(maxX, y + lineHeight);
    }
}
