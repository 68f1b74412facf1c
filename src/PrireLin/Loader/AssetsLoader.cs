/*
 * Loads versioned resources and keeps one loader per resource id in a static registry. Asset
 * bundles and resources that need updating go through WWW coroutines, and other files are read
 * from local disk as text. Load creates or reuses the registry entry, then either starts loading
 * at once or puts the entry on a pending queue, and attaches per-call success and failure
 * callbacks. loadQueue starts pending entries one per call while few queued loads are running.
 * When a coroutine ends, it sets the completion or error flag, runs every registered callback and
 * dispatches EVENT_COMPLETE or EVENT_ERROR through EventManager, after which the getters and
 * Unload use the bundle, WWW object or text the entry holds.
 */
namespace PrireLin.Loader
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Collections.Generic;
    using UnityEngine;
    using PrireLin;
    using PrireLin.Managers;
    using PrireLin.Managers.Helper;
    using PrireLin.Log;

    /// <summary>
    /// Each instance holds the state of one resource: its VersionVO, the WWW request or the text
    /// read from disk, the resulting bundle, and the completion and error flags.
    /// </summary>
    public class AssetsLoader
    {
        /// <summary>
        /// Event names dispatched through EventManager with the loader itself as the sender.
        /// </summary>
        public const string EVENT_COMPLETE = "EVENT_COMPLETE";

        public const string EVENT_ERROR = "EVENT_ERROR";

        public const string ASSETSBUNDLE_EXT = ".zip";

        public const string WEB_HEADER = "http://";

        /// <summary>
        /// Name of the TextAsset inside an encrypted bundle whose bytes become the real bundle.
        /// </summary>
        public const string ENCRYPTED_DATA = "encryptedData";

        /// <summary>
        /// WWW request for bundle and WWW loads; it stays null for local text reads, and the
        /// getters use that to choose between the WWW data and _text.
        /// </summary>
        private WWW _loader;
        /// <summary>
        /// Filled only by _LoadTextFromFile.
        /// </summary>
        private string _text;
        private VersionVO _versionVO;
        /// <summary>
        /// Set on success and not cleared by _Unload; an unloaded entry is removed from the
        /// registry instead.
        /// </summary>
        private bool _isLoadComplete;
        private AssetBundle _bundle;
        private string _id;
        /// <summary>
        /// Set by resLoadError and cleared at the start of _Load; Load checks it to retry a failed
        /// entry.
        /// </summary>
        private bool _isLoadError;

        /// <summary>
        /// 加载完成的回调函数，该函数传入该类的对象loader：
        /// </summary>
        private List<Action<AssetsLoader>> _loadComplete = new List<Action<AssetsLoader>>();
        /// <summary>
        /// 加载出现Error的回调函数，该函数传入该类的对象loader：
        /// </summary>
        private List<Action<AssetsLoader>> _loadError = new List<Action<AssetsLoader>>();

        public AssetsLoader(string id)
        {
            _id = id;
        }
        /// <summary>
        /// Loaders waiting for loadQueue. preLoaderKey holds the ids that were queued and are not
        /// yet finished or unloaded, so loadQueue can tell whether a dequeued loader is still
        /// wanted.
        /// </summary>
        static Queue<AssetsLoader> preLoaderQueue = new Queue<AssetsLoader>();
        static HashSet<string> preLoaderKey = new HashSet<string>();
        /// <summary>
        /// Registry keyed by VersionVO.id; Load adds entries and only Unload removes them.
        /// </summary>
        static Dictionary<string, AssetsLoader> _als = new Dictionary<string, AssetsLoader>();
        public VersionVO versionVO
        {
            get { 
                return _versionVO; 
            }
        }
        public bool isLoadComplete
        {
            get
            {
                return _isLoadComplete;
            }
        }
        public AssetBundle bundle
        {
            get
            {
                return _bundle;
            }
        }
        public string id
        {
            get
            {
                return _id;
            }
        }
        /// <summary>
        /// Returns null when no loader is registered for the id.
        /// </summary>
        public static AssetsLoader Get(string id)
        {
            if (_als.ContainsKey(id))
            {
                return _als[id];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the registry dictionary itself, so changes made through it affect every later
        /// lookup.
        /// </summary>
        public static IDictionary<string, AssetsLoader> GetAllAssetsLoader()
        {
            return _als;
        }

        /// <summary>
        /// Linear search returning the first loader whose loaded bundle contains the name; entries
        /// still loading and text entries have a null bundle and are skipped, and if several match,
        /// dictionary order decides.
        /// </summary>
        public static AssetsLoader GetByContentName(string assetsBundleContentName)
        {
            foreach (var als in _als.Values)
            {
                if (als._bundle != null && als._bundle.Contains(assetsBundleContentName))
                {
                    return als;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts one Load per item and calls loadComplete once after every item has finished,
        /// whether it succeeded or failed; with three items, two successes and one failure bring
        /// count from 3 to 0 and fire it. With no items, loadComplete is never called.
        /// </summary>
        public static List<AssetsLoader> Loads(IDictionary<string, VersionVO> items,Action loadComplete)
        {
            List<AssetsLoader> loaders = new List<AssetsLoader>();
            int count = items.Count;

            foreach(var v in items.Values)
            {
                // count and loadComplete are captured by both closures, so successes and failures
                // share one countdown; an entry that is already complete calls back during Load
                // itself and counts down inside this loop.
                Action<AssetsLoader> loadCompleteCallBack = (loader) =>
                {
                    count--;
                    JZLog.LogError("Loads :" + loader.versionVO.url);
                    if (count <= 0 && null != loadComplete)
                    {
                        loadComplete();
                        // Clearing the captured delegate keeps it from firing again if more
                        // callbacks arrive after the count reaches zero.
                        loadComplete = null;
                    }
                };
                Action<AssetsLoader> loadErrorCallBack = (loader) =>
                {
                    count--;
                    JZLog.LogError("Loads加载失败！ ：" + loader.versionVO.url);
                    if (count <= 0 && null != loadComplete)
                    {
                        loadComplete();
                        loadComplete = null;
                    }
                };
                AssetsLoader l = AssetsLoader.Load(v, loadCompleteCallBack, loadErrorCallBack);
                loaders.Add(l);
            }

            return loaders;
        }
        /// <summary>
        /// Starts at most one pending load per call and must be called repeatedly to drain the
        /// queue. When queueLoadCount is above 5 it returns, so up to six queued loads can run at
        /// once. A dequeued loader that fails a check is dropped and not re-enqueued.
        /// </summary>
        public static void loadQueue()
        {
            if(queueLoadCount > 5)
            {
                return;
            }
            else
            {
                if(preLoaderQueue.Count > 0)
                {
                    AssetsLoader loader = preLoaderQueue.Dequeue();
                    if(loader == null)
                    {
                        return;
                    }
                    if(loader.versionVO == null)
                    {
                        return;
                    }
                    // _Unload removes the key, so a loader unloaded while it waited is discarded
                    // here.
                    if(!preLoaderKey.Contains(loader.versionVO.id))
                    {
                        return;
                    }
                    if(!_als.ContainsKey(loader.versionVO.id))
                    {
                        return;
                    }
                    if(_als.ContainsKey(loader.versionVO.id) &&  _als[loader.versionVO.id].isLoadComplete)
                    {
                        return;
                    }
                    // Decremented when the coroutine finishes, or by _Unload if the entry is
                    // removed first.
                    queueLoadCount++;
                    loader._Load(loader.versionVO);
                }
            }   
        }
        private static int queueLoadCount = 0;
        /// <summary>
        /// Returns the registry entry for v.id. A new id is loaded at once or queued when
        /// isLoadQueue is true. A failed entry is restarted. An entry still in progress is left
        /// running and only gains the new callbacks.
        /// </summary>
        public static AssetsLoader Load(VersionVO v, Action<AssetsLoader> loadComplete, Action<AssetsLoader> loadError = null, bool isLoadQueue = false)
        {
            if (!_als.ContainsKey(v.id))
            {
                _als[v.id] = new AssetsLoader(v.id);
                _als[v.id]._versionVO = v;
                if(!isLoadQueue)
                {
                    _als[v.id]._Load(v);
                }
                else
                {
                    // Guards against enqueueing the same id twice.
                    if(!preLoaderKey.Contains(v.id))
                    {
                        preLoaderKey.Add(v.id);
                        preLoaderQueue.Enqueue(_als[v.id]);
                    }
                }
            }
            else if (_als[v.id]._isLoadError)
            {
                // A failed entry is retried with the new VersionVO; the old callbacks are dropped
                // first so they don't fire for the new attempt.
                _als[v.id]._loadComplete.Clear();
                _als[v.id]._loadError.Clear();
                _als[v.id]._Load(v);
            }

            // Both coroutines reach a yield before they can call back, so registering after _Load
            // still catches the result of this load.
            _als[v.id].SetLoadCallBack(loadComplete, loadError);
            // For an entry that already finished, the new success callback runs immediately and
            // EVENT_COMPLETE is dispatched again; the error callback is never called on this path.
            if (_als[v.id].isLoadComplete)
            {
                if (_als[v.id].isLoadComplete)
                {
                    loadComplete(_als[v.id]);
                }
                EventManager.instance.DispatchEvent(_als[v.id], EVENT_COMPLETE);
            }
            return _als[v.id];
        }

        /// <summary>
        /// loadError may be null; resLoadError skips null entries.
        /// </summary>
        private void SetLoadCallBack(Action<AssetsLoader> loadComplete, Action<AssetsLoader> loadError = null)
        {
            _loadComplete.Add(loadComplete);
            _loadError.Add(loadError);
        }

        /// <summary>
        /// Asks Unity to free assets no longer referenced; the returned operation is not awaited.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
        }

        public static void Unloads(string[] ids, bool unloadAllLoadedObjects)
        {
            foreach (string id in ids)
            {
                Unload(id, unloadAllLoadedObjects);
            }
        }

        /// <summary>
        /// Logs an error for an unknown id; otherwise it releases the entry and removes it, so a
        /// later Load builds a fresh loader.
        /// </summary>
        public static void Unload(string id,bool unloadAllLoadedObjects = false)
        {
            if (_als.ContainsKey(id))
            {
                _als[id]._Unload(unloadAllLoadedObjects);
                _als.Remove(id);
            }
            else
            {
                Logger.Error("Unload", "Error: Not exist AssetsLoader about " + id);
            }
        }

        private void _Unload(bool unloadAllLoadedObjects)
        {
            // An id still in preLoaderKey but no longer in the queue was started by loadQueue and
            // hasn't finished, so its slot is freed here; the coroutine then finds _versionVO null
            // and skips its own decrement.
            if(preLoaderKey.Contains(_versionVO.id))
            {
                preLoaderKey.Remove(_versionVO.id);
                if (!preLoaderQueue.Contains(this)) queueLoadCount--;
            }
            // Running coroutines check for a null _versionVO to discard their results.
            _versionVO = null;

            try
            {
                if (_bundle != null)
                {
                    _bundle.Unload(unloadAllLoadedObjects);
                }
                else if (_loader != null)
                {
                    // The bundle was not yet taken from the WWW, for example on the encrypted
                    // path, so it is read here only to be unloaded.
                    _bundle = _loader.assetBundle;
                    if (_bundle != null)
                        _bundle.Unload(unloadAllLoadedObjects);
                }
                if (_loader != null)
                {
                    _loader.Dispose();
                }
            }
            catch (Exception ex)
            {
                JZLog.LogError("  _Unload   Error   :" + ex.Message);
            }


            // Clearing the callbacks stops a late completion from reaching them.
            _loadComplete.Clear();
            _loadError.Clear();
            _bundle = null;
            _loader = null;
            _text = null;
        }
        /// <summary>
        /// The base path is the remote HOST when shouldUpdate is set, otherwise the cache path if a
        /// cached version exists, otherwise DATA_PATH. Bundles and anything needing an update go
        /// through WWW, and the rest is read from disk as text.
        /// </summary>
        private void _Load(VersionVO v)
        {
            _versionVO = v;
            _isLoadError = false;

            string basePath = (_versionVO.shouldUpdate ? ZALMERIOBaseEngine.HOST : (_versionVO.existCacheVersion ?  ZALMERIOBaseEngine.CACHE_ASSETS_PATH : ZALMERIOBaseEngine.DATA_PATH));

            string fullPath = basePath + _versionVO.url ;

            if (_versionVO.isAssetsBundle || v.shouldUpdate)
            {
                if (v.shouldUpdate && !_versionVO.isRequiredAssets)
                {
                    // Updated resources that are not required get "?v=" plus the version appended;
                    // required ones keep the bare URL.
                    fullPath = fullPath + "?v=" + _versionVO.version;
                }
                ZALMERIOBaseEngine.instance.StartCoroutine(_LoadAssets(fullPath));
            }
            else
            {
                ZALMERIOBaseEngine.instance.StartCoroutine(_LoadTextFromFile(fullPath));
            }
        }
        private IEnumerator _LoadAssets(string fullPath)
        {
            if (_versionVO == null) yield break;

            if (_versionVO.isAssetsBundle)
            {
                //加载AssetBundle包，可以自动缓存
                if (_versionVO.crc > 0)
                {
                    if(_versionVO.id == "TBL")
                    {
                        _loader = WWW.LoadFromCacheOrDownload(fullPath, _versionVO.version, _versionVO.crc);
                    }
                    else
                    {
                        _loader = WWW.LoadFromCacheOrDownload(fullPath, _versionVO.version);
                    }
                }
                else
                {
                    _loader = WWW.LoadFromCacheOrDownload(fullPath, _versionVO.version);
                }
            }
            else
            {
                //加载其他类型的文件，比如文本,例如JSON或XML等
                _loader = new WWW(fullPath);
            }

            yield return _loader;

            // The entry was unloaded during the download, so the result is released and no
            // callbacks run.
            if (_versionVO == null)
            {
                if (_loader != null)
                {
                    if (_loader.assetBundle != null)
                        _loader.assetBundle.Unload(true);
                    _loader.Dispose();
                }
                yield break;
            }

            // A queued load has finished, which frees its slot for loadQueue.
            if (preLoaderKey.Contains(_versionVO.id))
            {
                preLoaderKey.Remove(_versionVO.id);
                queueLoadCount--;
            }

            if (_loader == null) yield break;

            if (!_loader.isDone) yield break;

            if (string.IsNullOrEmpty(_loader.error))
            {
                if (_versionVO.isAssetsBundle)
                {
                    // The outer bundle holds a TextAsset named ENCRYPTED_DATA. Its bytes pass
                    // through _Decrypt and are loaded as a new bundle from memory, while the outer
                    // bundle stays reachable through _loader.
                    if (_versionVO.isEncrypted)
                    {
                        TextAsset encryped = _loader.assetBundle.Load(ENCRYPTED_DATA, typeof(TextAsset)) as TextAsset;
                        byte[] encryptedData = encryped.bytes;
                        byte[] decryptedData = _Decrypt(encryptedData);
                        AssetBundleCreateRequest create = AssetBundle.CreateFromMemory(decryptedData);
                        yield return create;
                        // The entry was unloaded while the in-memory bundle was being created.
                        if (_versionVO == null)
                        {
                            if (create.assetBundle != null)
                                create.assetBundle.Unload(true);
                            yield break;
                        }
                        _bundle = create.assetBundle;
                    }
                    else
                    {
                        _bundle = _loader.assetBundle;
                    }
                }

                // For non-bundle WWW loads _bundle stays null; only the flag and the callbacks
                // mark success.
                _isLoadComplete = true;

                resLoadComplete();
                EventManager.instance.DispatchEvent(this, EVENT_COMPLETE);
            }
            else
            {
                // On failure the error is logged twice and reported through HttpUtil, and
                // resLoadError sets _isLoadError so the next Load for this id retries.
                Logger.Error("_LoadAssets", "Error: Load asset error with url: " + fullPath + " - " + _loader.error);
                JZLog.LogError("Error: Load asset error with url: " + fullPath + " - " + _loader.error);
                HttpUtil.instance.ErrorReport("Error: Load asset error with url: " + fullPath + " - " + _loader.error);
                resLoadError();

                EventManager.instance.DispatchEvent(this, EVENT_ERROR);
            }
        }
        /// <summary>
        /// Synchronously checks whether the file can be read and has content; the text is thrown
        /// away, and version is only checked for null. It returns false on a null version, an empty
        /// file or a read exception.
        /// </summary>
        public static bool synLoadTextFromFile(string fullPath,VersionVO version)
        {
            if (version == null)
            {
                return false;
            }
            try
            {
                string txt = System.IO.File.ReadAllText(fullPath);
                if (string.IsNullOrEmpty(txt))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {

                Logger.Error("_LoadAssets", "Error: Load asset error with url: " + fullPath + " - " + ex.Message);
                JZLog.LogError("Error: Load asset error with url: " + fullPath + " - " + ex.Message);
            }
            return false;
        }
        private IEnumerator _LoadTextFromFile(string fullPath)
        {
            // Without this yield, StartCoroutine would run the read and the callbacks before Load
            // returns and calls SetLoadCallBack, so callers would miss the result.
            yield return new WaitForEndOfFrame();
            try
            {
                _text = System.IO.File.ReadAllText(fullPath);
                if (string.IsNullOrEmpty(_text))
                {
                    Logger.Error("_LoadAssets", "Error: Load asset error with url: " + fullPath + " - no content");
                    resLoadError();
                    EventManager.instance.DispatchEvent(this, EVENT_ERROR);
                }
                else
                {
                    _isLoadComplete = true;
                    resLoadComplete();
                    EventManager.instance.DispatchEvent(this, EVENT_COMPLETE);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error("_LoadAssets", "Error: Load asset error with url: " + fullPath + " - " + e.Message);
                resLoadError();
                EventManager.instance.DispatchEvent(this, EVENT_ERROR);
            }
            // Frees the queue slot after either outcome.
            if (preLoaderKey.Contains(_versionVO.id))
            {
                preLoaderKey.Remove(_versionVO.id);
                queueLoadCount--;
            }
        }
        /// <summary>
        /// Calls each registered callback in order. An exception in one stops the rest and is only
        /// logged. The list is not cleared afterwards.
        /// </summary>
        private void resLoadComplete()
        {
            try
            {
                for (int i = 0; i < _loadComplete.Count; ++i)
                {
                    if (null != _loadComplete[i])
                    {
                        _loadComplete[i](this);
                    }
                }
            }
            catch (Exception ex)
            {
                JZLog.LogError("===== res loader " + _versionVO.id + " success callback error:" + ex.StackTrace);
            }
        }
        private void resLoadError()
        {
            // The flag is set before the callbacks run, so a callback that calls Load for the same
            // id triggers a retry.
            _isLoadError = true;
            try
            {
                for (int i = 0; i < _loadError.Count; ++i)
                {
                    if (null != _loadError[i])
                    {
                        _loadError[i](this);
                    }
                }
            }
            catch (Exception ex)
            {
                JZLog.LogError("===== res loader " + _versionVO.id + " fail callback error:" + ex.StackTrace);
            }
        }
        public string GetLoaderError()
        {
            if (_loader != null)
            {
                return _loader.error;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Reports 0 until a WWW exists and for local text loads.
        /// </summary>
        public float GetProgress()
        {
            if (_loader != null)
            {
                return _loader.progress;
            }
            else
            {
                return 0f;
            }
        }
        public int GetSize()
        {
            if (_loader != null)
            {
                return _loader.size;
            }
            else
            {
                return 0;
            }
        }
        public int GetBytesDownloaded()
        {
            if (_loader != null)
            {
                return _loader.bytesDownloaded;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the WWW bytes when a WWW exists, otherwise the UTF-8 bytes of the read text, and
        /// null when neither is present.
        /// </summary>
        public byte[] GetBytes()
        {
            if (_loader != null)
            {
                return _loader.bytes;
            }
            else if (!string.IsNullOrEmpty(_text))
            {
                return System.Text.Encoding.UTF8.GetBytes(_text);
            }
            return null;
        }
        /// <summary>
        /// Returns the WWW text, or _text for local reads.
        /// </summary>
        public string GetText()
        {
            if (_loader != null)
            {
                return _loader.text;
            }
            else
            {
                return _text;
            }
        }
        /// <summary>
        /// Returns null when no bundle is loaded, which includes text entries, or when the name is
        /// empty.
        /// </summary>
        public UnityEngine.Object GetAsset(string name, Type type)
        {
            if (_bundle != null && !string.IsNullOrEmpty(name))
            {
                return _bundle.Load(name, type);
            }
            return null;
        }
        public GameObject GetPrefab(string name)
        {
            if (_bundle != null && !string.IsNullOrEmpty(name))
            {
                return _bundle.Load(name, typeof(GameObject)) as GameObject;
            }
            return null;
        }
        /// <summary>
        /// Each call instantiates a new copy of the prefab, which the caller must manage.
        /// </summary>
        public GameObject GetGameObject(string name)
        {
            GameObject go = GetPrefab(name);

            if (go != null)
                return UnityEngine.Object.Instantiate((UnityEngine.Object)go) as GameObject;
            return null;
        }
        public delegate void OnGetObjectComplete(UnityEngine.Object go);
        /// <summary>
        /// Calls onComplete with null immediately when no bundle is loaded; otherwise the result
        /// arrives from a coroutine.
        /// </summary>
        public void GetObjectAsync(string name, OnGetObjectComplete onComplete)
        {
            if (_bundle == null)
            {
                onComplete(null);
                return;
            }

            ZALMERIOBaseEngine.instance.StartCoroutine(_GetGameObjectAsync(name, onComplete));
        }
        /// <summary>
        /// If the entry was unloaded during the async load, leaving _loader, _bundle or _versionVO
        /// null, onComplete is never called.
        /// </summary>
        private IEnumerator _GetGameObjectAsync(string name, OnGetObjectComplete onComplete)
        {
            AssetBundleRequest request = _bundle.LoadAsync(name, typeof(UnityEngine.Object));
            
            yield return request;

            if (_loader == null)
                yield break;
            if (_bundle == null)
                yield break;
            if (_versionVO == null)
                yield break;
            if (request == null)
                yield break;
            if (!request.isDone)
                yield break;

            if (onComplete != null)
            {
                onComplete(request == null ? null : request.asset);
                onComplete = null;
            }

        }
        /// <summary>
        /// Reads a TextAsset from the bundle and returns its raw bytes.
        /// </summary>
        public byte[] GetBytes(string name)
        {
            if (_bundle != null && !string.IsNullOrEmpty(name))
            {
                TextAsset ta = _bundle.Load(name, typeof(TextAsset)) as TextAsset;

                return ta.bytes;
            }
            return null;
        }
        /// <summary>
        /// Loads the bytes of the TextAsset assetName as a .NET assembly and returns the type with
        /// the given name. It returns null when the bytes are missing, the type isn't found, or
        /// loading throws, in which case a debug message is logged.
        /// </summary>
        public Type GetComponent(string name,string assetName)
        {
            byte[] buffer = GetBytes(assetName);

            if (buffer != null)
            {
                try
                {
                    Assembly a = Assembly.Load(buffer);
                    Type t = a.GetType(name);
                    return t;
                }
                catch (Exception e)
                {
                    Logger.Debug(string.Empty, "Error: " + e.Message);
                }
            }
            return null;
        }
        private static byte[] _Decrypt(byte[] bytes)
        {
            return bytes;
        }
        /// <summary>
        /// Get all assets from loader.
        /// </summary>
        public UnityEngine.Object[] GetAll()
        {
            // Loads every asset in the bundle; null when no bundle is loaded.
            if (null != _bundle)
            {
                return _bundle.LoadAll();
            }
            else
            {
                return null;
            }
        }
    }
}
