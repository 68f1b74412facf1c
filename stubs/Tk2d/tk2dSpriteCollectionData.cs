// Stand-in for the tk2d (2D Toolkit) plugin: a sprite collection (atlas), i.e. its named sprites.
// It can be built at run time from a TexturePacker export, as tk2d does.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string assetName = "";
    public string spriteCollectionName;
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    public int GetSpriteIdByName(string spriteName)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == spriteName)
                return i;
        return -1;
    }

    /// <summary>
    /// Builds a collection over the texture from tk2d's TexturePacker export: one line per entry,
    /// a letter, a space and the value; each "n &lt;name&gt;" line names one sprite (file extension
    /// dropped, as tk2d does). The other lines (texture, sizes, regions) only matter for drawing.
    /// </summary>
    public static tk2dSpriteCollectionData CreateFromTexturePacker(tk2dSpriteCollectionSize size, string texturePackerData, Texture texture)
    {
        List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition>();
        foreach (string rawLine in texturePackerData.Split('\n'))
        {
            string line = rawLine.TrimEnd('\r');
            if (line.Length > 2 && line[0] == 'n' && line[1] == ' ')
            {
                string spriteName = line.Substring(2).Trim();
                int dot = spriteName.LastIndexOf('.');
                if (dot > 0) spriteName = spriteName.Substring(0, dot);
                definitions.Add(new tk2dSpriteDefinition { name = spriteName });
            }
        }
        GameObject go = new GameObject("SpriteCollection");
        tk2dSpriteCollectionData collection = go.AddComponent<tk2dSpriteCollectionData>();
        collection.spriteCollectionName = texture != null ? texture.name : go.name;
        collection.spriteDefinitions = definitions.ToArray();
        return collection;
    }
}
