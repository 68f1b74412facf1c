// Stand-in for the NGUI plugin: UISpriteAnimation, which steps its sprite through the atlas sprites
// named with its prefix, framesPerSecond; a non-looping run ends by calling the project's
// OnAniFinished.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public delegate void OnFinished();

    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    public OnFinished OnAniFinished;

    private UISprite mSprite;
    private readonly List<string> mSpriteNames = new List<string>();
    private float mDelta = 0f;
    private int mIndex = 0;
    private bool mActive = true;

    void Start() { RebuildSpriteList(); }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        if (mSprite == null) RebuildSpriteList();
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mActive && rate < mDelta)
        {
            mDelta = rate > 0f ? mDelta - rate : 0f;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                if (!loop)
                {
                    mActive = false;
                    if (OnAniFinished != null) OnAniFinished();
                    return;
                }
            }
            if (mSprite != null && mIndex < mSpriteNames.Count) mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    private void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        List<UISpriteData> sprites = mSprite.atlas.spriteList;
        for (int i = 0; i < sprites.Count; ++i)
        {
            UISpriteData sprite = sprites[i];
            if (sprite != null && (string.IsNullOrEmpty(namePrefix) || sprite.name.StartsWith(namePrefix))) mSpriteNames.Add(sprite.name);
        }
        // This sorts ordinally, so "B" comes before "a"; NGUI's UISpriteAnimation uses the default
        // culture-aware string sort.
        mSpriteNames.Sort(string.CompareOrdinal);
    }

    /// <summary>Back to the first frame, playing again.</summary>
    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        if (mSprite == null) RebuildSpriteList();
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}
