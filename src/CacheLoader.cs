/*
 * Loads a file over WWW, reading a cached copy from disk when one exists and otherwise downloading
 * it and writing the bytes to the cache path. StartLoad picks the URL and the cache path. The
 * coroutine then fetches the file and hands the result to LoadComp, which subclasses override
 * along with the path hooks.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class CacheLoader : MonoBehaviour
{
    private string textureUrl;

    public void StartLoad(string filePath, string fileName)
    {
        string localpath = GetLocalPath(fileName);
      
        if (File.Exists(localpath))
        {
            // A cached file is read without a localpath, so it is not saved again.
            textureUrl = "file:///" + localpath;
            StartCoroutine(_LoadVersionFile());
        }
        else
        {
            textureUrl = GetWWWPath(filePath, fileName);
            StartCoroutine(_LoadVersionFile(localpath));
        }

    }

    IEnumerator _LoadVersionFile(string localpath = "")
    {
        WWW request = new WWW(textureUrl);
        yield return request;
        try
        {
            
            // A failed request does nothing beyond disposal, and LoadComp is not called.
            if (request.isDone && string.IsNullOrEmpty(request.error))
            {
                if (localpath != string.Empty)
                {
                    SaveToLocal(request.bytes, localpath);
                }
                LoadComp(request);
            }
        }
        catch (UnityException ex)
        {
            JZLog.Log(ex);
        }
        finally
        {
            request.Dispose();
        }
    }

    protected virtual void SaveToLocal(byte[] fileData, string localpath)
    {
        File.WriteAllBytes(localpath, fileData);
    }

    protected virtual void LoadComp(WWW rerquest)
    {
    }

    //远端下载路径
    protected virtual string WWWPath()
    {
        return string.Empty;
    }
   
    protected virtual string GetLocalPath(string fileName)
    {
        // The version is part of the file name, so a new version misses the cache and downloads
        // again.
        return GameConfig.CACHE_ASSETS_PATH + PrireLin.Managers.VersionManager.instance.version + "_" + fileName;
    }

    protected virtual string GetWWWPath(string filePath, string fileName)
    {
        return WWWPath() + filePath + fileName;
    }
}
