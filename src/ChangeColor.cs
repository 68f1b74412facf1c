/*
 * Grays out all UISprite and UILabel widgets under this object and restores them. The first Gray
 * collects the widgets and records each one's colour at that moment, then every call sets them all
 * to one gray. DefColor writes the recorded colours back. Widgets added later are not affected,
 * and DefColor always restores the colours from the first Gray.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子节点置灰与恢复原色
/// </summary>
public class ChangeColor : MonoBehaviour
{
    private List<SpriteData> mSpriteList;
    private List<LableData> mLableList;

    public void Gray()
    {
        // The widget lists are built once, on the first Gray.
        if (mSpriteList == null)
        {
            // GetComponentsInChildren includes this object's own components and skips inactive
            // children by default.
            UISprite[] sprites = GetComponentsInChildren<UISprite>();
            mSpriteList = new List<SpriteData>();
            foreach (UISprite sprite in sprites)
            {
                mSpriteList.Add(new SpriteData(sprite));
            }
        }
        if (mLableList == null)
        {
            UILabel[] lables = GetComponentsInChildren<UILabel>();
            mLableList = new List<LableData>();
            foreach (UILabel lable in lables)
            {
                mLableList.Add(new LableData(lable));
            }
        }
        foreach (SpriteData data in mSpriteList)
        {
            // Equal red, green and blue give a neutral gray. This Color constructor sets alpha to
            // 1.
            data.mSprite.color = new Color(0.6627451f, 0.6627451f, 0.6627451f);
        }
        foreach (LableData data in mLableList)
        {
            data.mLable.color = new Color(0.6627451f, 0.6627451f, 0.6627451f);
        }
    }

    public void DefColor()
    {
        // Does nothing before the first Gray, since no colours have been recorded yet.
        if (mSpriteList != null)
        {
            foreach (SpriteData data in mSpriteList)
            {
                data.mSprite.color = data.mColor;
            }
        }
        if (mLableList != null)
        {
            foreach (LableData data in mLableList)
            {
                data.mLable.color = data.mColor;
            }
        }
    }

    /// <summary>
    /// Pairs a sprite with the colour it had when Gray first ran.
    /// </summary>
    private class SpriteData
    {
        public UISprite mSprite;
        public Color mColor;

        public SpriteData(UISprite sprite)
        {
            mSprite = sprite;
            mColor = mSprite.color;
        }
    }

    /// <summary>
    /// Pairs a label with the colour it had when Gray first ran.
    /// </summary>
    private class LableData
    {
        public UILabel mLable;
        public Color mColor;

        public LableData(UILabel lable)
        {
            mLable = lable;
            mColor = mLable.color;
        }
    }
}
