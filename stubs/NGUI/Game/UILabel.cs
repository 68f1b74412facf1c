// Stand-in for the NGUI plugin: UILabel, a widget holding its text and text settings; its printed
// size comes from NGUIText's measure, and ResizeFreely/ResizeHeight labels take that size. The
// project's customised UILabel carries a style type of the game's own (MyUILableManager), so this
// file compiles with the game's code, as it did in the game's assembly.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Crispness { Never, OnDesktop, Always }

    [SerializeField] private string mText = "";
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private FontStyle mFontStyle = FontStyle.Normal;
    [SerializeField] private NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] private int mSpacingX = 0;
    [SerializeField] private int mSpacingY = 0;
    [SerializeField] private Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] private Font mTrueTypeFont;

    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient = false;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    public bool overflowEllipsis = false;
    public NGUIText.SymbolStyle symbolStyle = NGUIText.SymbolStyle.Normal;
    public MyUILableManager.MyLableType myType = MyUILableManager.MyLableType.None;
    [SerializeField] private int mMaxLineCount = 0;

    private string mProcessedText = "";
    private Vector2 mPrinted = Vector2.zero;

    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value) return;
            mText = value ?? "";
            ProcessText();
        }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); ProcessText(); } }
    public int finalFontSize { get { return mFontSize; } }
    public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
    public int spacingX { get { return mSpacingX; } set { mSpacingX = value; ProcessText(); } }
    public int spacingY { get { return mSpacingY; } set { mSpacingY = value; ProcessText(); } }
    /// <summary>Most lines shown (0: no limit); lines past it are dropped.</summary>
    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = Mathf.Max(0, value); ProcessText(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessText(); } }
    public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }

    /// <summary>Size the text takes when printed (after wrapping to the label's width unless it resizes freely).</summary>
    public Vector2 printedSize { get { ProcessText(); return mPrinted; } }

    private void SetupNGUIText(int regionW, int regionH)
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.fontStyle = mFontStyle;
        NGUIText.alignment = mAlignment;
        NGUIText.symbolStyle = symbolStyle;
        NGUIText.dynamicFont = mTrueTypeFont;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.rectWidth = regionW;
        NGUIText.rectHeight = regionH;
        NGUIText.regionWidth = regionW;
        NGUIText.regionHeight = regionH;
        NGUIText.Update(false);
    }

    /// <summary>Wraps and measures the text, and resizes the label where its overflow asks for it.</summary>
    private void ProcessText()
    {
        bool freeWidth = mOverflow == Overflow.ResizeFreely;
        // Resizing labels grow to their text; shrinking ones (NGUI lowers the font) show all of it too.
        bool freeHeight = freeWidth || mOverflow == Overflow.ResizeHeight || mOverflow == Overflow.ShrinkContent;
        int regionH = freeHeight ? 1000000 : mHeight;
        if (mMaxLineCount > 0) regionH = Mathf.Min(regionH, mMaxLineCount * (mFontSize + mSpacingY));
        SetupNGUIText(freeWidth ? 1000000 : mWidth, regionH);
        NGUIText.WrapText(mText, out mProcessedText, true, false, overflowEllipsis && mOverflow == Overflow.ClampContent);
        mPrinted = NGUIText.CalculatePrintedSize(mProcessedText);
        if (freeWidth) width = Mathf.Max(minWidth, Mathf.RoundToInt(mPrinted.x));
        if (freeWidth || mOverflow == Overflow.ResizeHeight) height = Mathf.Max(minHeight, Mathf.RoundToInt(mPrinted.y));
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        ProcessText();
    }

    /// <summary>The [url=...] target under the given world position, or null.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        ProcessText();
        int index = GetCharacterIndexAtPosition(worldPos);
        if (index < 0) return null;
        string s = mProcessedText;
        int linkStart = s.LastIndexOf("[url=", index, System.StringComparison.Ordinal);
        if (linkStart == -1) return null;
        linkStart += 5;
        int linkEnd = s.IndexOf(']', linkStart);
        if (linkEnd == -1) return null;
        int urlEnd = s.IndexOf("[/url]", linkEnd, System.StringComparison.Ordinal);
        if (urlEnd == -1 || index <= urlEnd) return s.Substring(linkStart, linkEnd - linkStart);
        return null;
    }

    private int GetCharacterIndexAtPosition(Vector3 worldPos)
    {
        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        Vector4 d = drawingDimensions;
        if (local.x < d.x || local.x > d.z || local.y < d.y || local.y > d.w) return -1;
        float lineHeight = NGUIText.finalLineHeight > 0f ? NGUIText.finalLineHeight : mFontSize;
        int line = Mathf.FloorToInt((d.w - local.y) / lineHeight);
        float px = local.x - d.x;
        string s = mProcessedText;
        int currentLine = 0;
        float x = 0f;
        for (int i = 0; i < s.Length; )
        {
            int len = NGUIText.SymbolLength(s, i);
            if (len > 0) { i += len; continue; }
            if (s[i] == '\n') { if (currentLine == line) return -1; ++currentLine; x = 0f; ++i; continue; }
            float w = mFontSize + mSpacingX;
            if (currentLine == line && px >= x && px < x + w) return i;
            x += w;
            ++i;
        }
        return -1;
    }
}
