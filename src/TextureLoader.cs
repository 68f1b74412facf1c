/*
 * Shows a texture on a UITexture in one of two ways. SetTexture takes a pooled prefab and is also
 * used in Start when both inspector names are set. Otherwise it goes through CacheLoader's
 * cache-or-download path, whose result LoadComp applies at its own pixel size.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class TextureLoader : CacheLoader
{
    public string FilePath;
    public string FileName;

    private UITexture textureObj;

    // Use this for initialization
    void Start()
    {
        textureObj = GetComponent<UITexture>();
        if (FilePath!=string.Empty && FileName!=string.Empty)
        {
            SetTexture(FilePath, FileName);
        }
    }

    protected override void LoadComp(WWW rerquest)
    {
        textureObj.mainTexture = rerquest.texture;
        textureObj.SetDimensions(rerquest.texture.width, rerquest.texture.height);
    }

    protected override string WWWPath()
    {
        // Downloads resolve to the configured resource URL followed by the path and file name.
        return ManagerTemplate<ConfigManager>.instance.GetResURL();
    }

    protected override string GetWWWPath(string filePath, string fileName)
    {
        return WWWPath() + filePath + fileName;
    }

    public void SetTexture(string path, string fileName)
    {
        // The pooled asset is looked up by the path and file name joined directly.
        Texture tex = Pool.GetPrefab(path + fileName) as Texture;
        if (textureObj == null)
        {
            textureObj = GetComponent<UITexture>();
        }
        textureObj.mainTexture = tex;
    }

    public void SetPngTexture(string path, string fileName)
    {
        StartLoad(path, fileName);
    }

    public void SetJpgTexture(string path, string fileName)
    {
        StartLoad(path, fileName);
    }

}
