// Stand-in for the NGUI plugin: UIAtlas, a plain holder of named sprites (no texture is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        for (int i = 0; i < spriteList.Count; i++)
            if (spriteList[i] != null && spriteList[i].name == name) return spriteList[i];
        return null;
    }
}
