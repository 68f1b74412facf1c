/*
 * Works out which resource files need downloading by building a table of VersionVO entries, keyed
 * by id, from an XML resource config. Init picks the config source: in the Windows editor it
 * always downloads; when the web version equals OrignalVersion it uses a config bundled under
 * Resources; when the version matches the resourceVersion saved in PlayerPrefs and a cached copy
 * exists, it reads the cache; otherwise it downloads through AssetsLoader, caches the text and
 * saves the new version. Each parse is overlaid with a local replacement config that decides
 * shouldUpdate per entry, and completion is announced through the VERSION_PREPARE_COMPLETE event.
 * Per-bundle configs can be added later into a second, two-level table.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using PrireLin.Loader;

namespace PrireLin.Managers
{
    public class VersionManager
    {

        /// <summary>
        /// Event names dispatched through EventManager with this manager as sender.
        /// </summary>
        public const string VERSION_PREPARE_COMPLETE = "VERSION_PREPARE_COMPLETE";
        public const string VERSION_UPDATE_RESOURCE_FAIL = "VERSION_UPDATE_RESOURCE_FAIL";

        /// <summary>
        /// Numeric form of the config's version element with dots removed; 0 until a config is
        /// parsed, or when the config has none.
        /// </summary>
        private int _version;
        /// <summary>
        /// The version.
        /// </summary>
        public int version
        {
            get { return _version; }
        }

        /// <summary>
        /// Raw XML text of the downloaded config; set only on the download path, not when the
        /// config comes from Resources or the cache.
        /// </summary>
        private string versionContent;

        public string VersionContent
        {
            get
            {
                return versionContent;
            }
        }

        private int _localVersion;
        /// <summary>
        /// 本地版本
        /// </summary>
        public int localVersion
        {
            get { return _localVersion; }
        }

        private bool _isVersionPrepared;
        /// <summary>
        /// 版本文件是否已经获取
        /// </summary>
        public bool IsVersionPrepared
        {
            get { return _isVersionPrepared; }
        }

        /// <summary>
        /// Entries keyed by item id, filled by _BuildConfig; _ReplaceConfig then adjusts
        /// shouldUpdate and existCacheVersion.
        /// </summary>
        private Dictionary<string, Managers.Helper.VersionVO> _versionConfig = new Dictionary<string, Managers.Helper.VersionVO>();
        /// <summary>
        /// 需要更新的文件列表
        /// </summary>
        public Dictionary<string, Managers.Helper.VersionVO> versionConfig
        {
            get
            {
                return _versionConfig;
            }
        }

        public Managers.Helper.VersionVO GetVersionConfig(string loaderName)
        {
            if (_versionConfig.ContainsKey(loaderName))
            {
                return _versionConfig[loaderName];
            }

            return null;
        }

        /// <summary>
        /// Per-bundle tables: the outer key is an id already in _versionConfig, the inner key an
        /// item id from that bundle's own config.
        /// </summary>
        private Dictionary<string, Dictionary<string, Managers.Helper.VersionVO>> _assetsVersionConfig = new Dictionary<string, Dictionary<string, Managers.Helper.VersionVO>>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public VersionManager()
        {
            // The static initializer below builds the only instance while _instance is still null;
            // any later new throws.
            if (_instance != null)
            {
                throw new UnityException("Error: Please use instance to get VersionManager.");
            }
        }

        private static VersionManager _instance = new VersionManager();
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static VersionManager instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Web version string that identifies the build's bundled config; when Init receives
        /// exactly this value, the Resources copy is used instead of the cache or a download.
        /// </summary>
        public static string OrignalVersion = string.Empty;

        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public void clear()
        {
            // Resets everything parsed, so the next Init parses again instead of only
            // re-dispatching the completion event.
            this._versionConfig.Clear();
            this._assetsVersionConfig.Clear();
            this._isVersionPrepared = false;
            this.lastVersionContent = null;
            this._version = 0;
            this.versionContent = null;
        }


        public void Init(string webVersion)
        {
            // Already prepared: listeners still get the completion event, but nothing is reloaded
            // until clear is called.
            if (_isVersionPrepared)
            {
                EventManager.instance.DispatchEvent(this, VersionManager.VERSION_PREPARE_COMPLETE);
                return;
            }

            _OnGetVersionComplete(webVersion);
        }

        string lastVersionContent;
        /// <summary>
        /// Gets the version complete.
        /// </summary>
        /// <param name="sWebVersion">S web version.</param>
        private void _OnGetVersionComplete(string sWebVersion)
        {
            // In the Windows editor the cache and the bundled copy are ignored and the config is
            // always downloaded.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                LoadVersionConfig();
                return;
            }
            if (OrignalVersion == sWebVersion)
            {
                string content = (Resources.Load(ZALMERIOBaseEngine.ORIGNAL_RES_CFG_NAME) as TextAsset).text;
                JZLog.LogError("ORIGNAL_RES_CFG_NAME  : " + content);
                if (!string.IsNullOrEmpty(content))
                {
                    BuildConfigVersion(content);
                }
                else
                {
                    JZLog.LogError("HighLevel          error:   original version cfg file not Found!!!!!!!!!!!!!!!!!");
                }

            }
            else
            {
                // Holds the dotless version saved by _OnLoadConfigComplete, e.g. config version
                // 1.2.3 is saved as 123, so the cache is reused only when sWebVersion equals that
                // string.
                string resVersion = PlayerPrefs.GetString("resourceVersion");

                if (sWebVersion == resVersion && this.Exists(ZALMERIOBaseEngine.RES_CFG_NAME))
                {
                    string content = this.Read(ZALMERIOBaseEngine.RES_CFG_NAME);
                    if (!string.IsNullOrEmpty(content))
                    {
                        BuildConfigVersion(content);
                    }
                    else
                    {
                        // An empty cached file falls back to downloading.
                        LoadVersionConfig();
                    }
                }
                else
                {
                    LoadVersionConfig();
                }
            }
        }

        private void LoadVersionConfig()
        {
            //这里清掉
            if (AssetsLoader.Get(ZALMERIOBaseEngine.RES_CFG_NAME) != null)
            {
                AssetsLoader.Unload(ZALMERIOBaseEngine.RES_CFG_NAME, true);
            }

            if (Exists(ZALMERIOBaseEngine.RES_CFG_NAME))
            {
                // Keeps the previous cached text in lastVersionContent before the download
                // overwrites the file.
                lastVersionContent = Read(ZALMERIOBaseEngine.RES_CFG_NAME);

            }

            VersionVO vo = new VersionVO();
            vo.id = ZALMERIOBaseEngine.RES_CFG_NAME;
            vo.url = ZALMERIOBaseEngine.RES_PATH + ZALMERIOBaseEngine.RES_CFG_NAME;
            vo.shouldUpdate = true;
            // shouldUpdate is forced to true, and the version comes from the current clock ticks
            // instead of a config value.
            vo.version = (int)DateTime.Now.Ticks;

            AssetsLoader.Load(vo, _OnLoadConfigComplete);
        }

        /// <summary>
        /// 添加拆分的资源版本信息
        /// </summary>
        /// <param name="id">对应assetsBundlConfigId</param>
        /// <param name="xml">配置信息</param>
        public void AddAssetsVersionConfig(string id, string xml)
        {
            // Ids unknown to the main table are ignored. A known id replaces any earlier table for
            // that bundle, and the bundle's own version element is read into a local and
            // discarded.
            if (_versionConfig.ContainsKey(id))
            {
                _assetsVersionConfig[id] = new Dictionary<string, Managers.Helper.VersionVO>();

                string versionConsten = null;

                _BuildConfig(xml, _assetsVersionConfig[id], ref versionConsten);

                // existCacheVersion is true only if _ReplaceConfig found a cached file named by
                // this id; the cached text then decides shouldUpdate for the bundle's items.
                if (_versionConfig[id].existCacheVersion)
                {
                    string content = this.Read(_versionConfig[id].url);
                    if (!string.IsNullOrEmpty(content))
                    {
                        _ReplaceConfig(content, _assetsVersionConfig[id]);
                    }
                }
            }
        }

        public VersionVO GetAssetsVersionConfig(string assetsBundleConfigId, string assetsBundleId)
        {
            // Null or empty ids and unknown keys all give null instead of throwing.
            if (!string.IsNullOrEmpty(assetsBundleConfigId)
                && !string.IsNullOrEmpty(assetsBundleId)
                && _assetsVersionConfig.ContainsKey(assetsBundleConfigId)
                && _assetsVersionConfig[assetsBundleConfigId].ContainsKey(assetsBundleId))
            {
                return _assetsVersionConfig[assetsBundleConfigId][assetsBundleId];
            }

            return null;
        }

        public IDictionary<string, VersionVO> GetAssetsVersionConfigs(string assetsBundleConfigId)
        {
            if (!string.IsNullOrEmpty(assetsBundleConfigId)
                && _assetsVersionConfig.ContainsKey(assetsBundleConfigId))
            {
                // Returns the stored dictionary itself, so changes made by the caller alter this
                // manager's table.
                return _assetsVersionConfig[assetsBundleConfigId];
            }

            return null;
        }



        /// <summary>
        /// Raises the load config complete event.
        /// </summary>
        /// <param name="loader">Loader.</param>
        private void _OnLoadConfigComplete(AssetsLoader loader)
        {
            // Reads the text from AssetsLoader's store by the config name; the loader argument is
            // not used.
            string resConfigContent = AssetsLoader.Get(ZALMERIOBaseEngine.RES_CFG_NAME).GetText();
            string resVersion = PlayerPrefs.GetString("resourceVersion");
            BuildConfigVersion(resConfigContent);
            versionContent = resConfigContent;
            // Caching the text and saving _version lets a later start with a matching web version
            // skip the download.
            this.Write(ZALMERIOBaseEngine.RES_CFG_NAME, versionContent);
            PlayerPrefs.SetString("resourceVersion", _version.ToString());

            EventManager.instance.DispatchEvent(this, VersionManager.VERSION_PREPARE_COMPLETE);
        }
        private void BuildConfigVersion(string versionContent, bool isLocalLoad = false)
        {
            string lastVersionContent = string.Empty;
            //用带基础Rescfg配置替换

            TextAsset obj = Resources.Load("resource") as TextAsset;
            // The replacement config is the Resources asset named resource, not the
            // lastVersionContent field.
            lastVersionContent = obj.text;

            string vc = null;
            // _BuildConfig uses Dictionary.Add, so an id left from an earlier parse, or one
            // repeated in the content, throws; clear empties the table first.
            _BuildConfig(versionContent, _versionConfig, ref vc);

            if (!string.IsNullOrEmpty(lastVersionContent))
            {
                // Entries whose id appears in the replacement config get shouldUpdate only when
                // the parsed version is newer, and get existCacheVersion from the cache folder;
                // all others keep shouldUpdate true.
                _ReplaceConfig(lastVersionContent, _versionConfig);
            }

            // Dots are stripped before parsing, e.g. 1.0.5 becomes 105. A missing or empty version
            // element gives 0, and non-numeric text makes int.Parse throw.
            _version = !string.IsNullOrEmpty(vc) ? int.Parse(vc.Replace(".", string.Empty)) : 0;

            // Marks the config as prepared, so a later Init only re-dispatches the event.
            this._isVersionPrepared = true;

            EventManager.instance.DispatchEvent(this, VersionManager.VERSION_PREPARE_COMPLETE);
        }

        private void _BuildConfig(string content, IDictionary<string, VersionVO> versionCfg, ref string versionConsten)
        {
            TextReader textReader = new StringReader(content);
            XmlReader reader = XmlReader.Create(textReader);

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string nodeName = reader.Name;

                    if (nodeName == "version")
                    {
                        // The version is the value of the node read right after the element, that
                        // is, its text content.
                        if (reader.Read()) versionConsten = reader.Value;
                    }
                    else if (!string.IsNullOrEmpty(nodeName) && nodeName == "item")
                    {
                        VersionVO vo = new VersionVO();
                        vo.id = reader.GetAttribute("id");
                        vo.url = reader.GetAttribute("url");
                        string crc = reader.GetAttribute("crc");
                        // Missing crc, version or size attributes become 0; present ones must
                        // parse, or the call throws.
                        vo.crc = !string.IsNullOrEmpty(crc) ? uint.Parse(crc) : 0;
                        string v = reader.GetAttribute("version");
                        vo.version = !string.IsNullOrEmpty(v) ? int.Parse(v.Replace(".", string.Empty)) : 0;
                        // Only the exact string true marks a required asset.
                        vo.isRequiredAssets = (reader.GetAttribute("isReq") == "true" ? true : false);
                        string s = reader.GetAttribute("size");
                        vo.size = !string.IsNullOrEmpty(s) ? int.Parse(s) : 0;
                        vo.existCacheVersion = false;
                        vo.shouldUpdate = true;
                        // The url attribute read above is replaced by RES_PATH plus id plus .zip,
                        // so isAssetsBundle comes out true for every item.
                        vo.url = ZALMERIOBaseEngine.RES_PATH + vo.id + ".zip";//VERSION LOADER
                        vo.isAssetsBundle = vo.url.Contains(".zip");

                        versionCfg.Add(vo.id, vo);

                    }
                }
            }
        }

        private void _ReplaceConfig(string versionContent, IDictionary<string, VersionVO> versionCfg)
        {
            TextReader textReader = new StringReader(versionContent);
            XmlReader reader = XmlReader.Create(textReader);

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string nodeName = reader.Name;

                    if (!string.IsNullOrEmpty(nodeName)
                        && nodeName == "item")
                    {

                        string id = reader.GetAttribute("id");
                        if (!string.IsNullOrEmpty(id)
                            && versionCfg.ContainsKey(id))
                        {
                            // Same dotless parsing as _BuildConfig, e.g. 2.1 becomes 21; here the
                            // attribute must be present and numeric.
                            int version = int.Parse(reader.GetAttribute("version").Replace(".", string.Empty));

                            VersionVO vo = versionCfg[id];

                            // The replacement version is passed as local and the parsed one as
                            // web: local 20 against web 21 gives true, and equal versions give
                            // false.
                            vo.shouldUpdate = ShouldUpdate(version, vo.version);
                            // Checks the cache folder for a file named by the bare id.
                            vo.existCacheVersion = Exists(id);
                        }
                    }
                }
            }
        }

        public bool ShouldUpdate(int vLocal, int vWeb)
        {
            // Strictly greater: an equal or older web version never triggers an update.
            return vWeb > vLocal;
        }

        public bool Exists(string url)
        {
            // Every path handed to Exists, Read and Write is relative to CACHE_ASSETS_PATH.
            return File.Exists(ZALMERIOBaseEngine.CACHE_ASSETS_PATH + url);
        }

        private string content;
        public string Read(string url)
        {
            string srcUrl = ZALMERIOBaseEngine.CACHE_ASSETS_PATH + url;
            // The shared field is reset first, so a missing or unreadable file returns null; both
            // cases are logged, not thrown.
            content = null;
            
            if (File.Exists(srcUrl))
            {
                try
                {
                    content = File.ReadAllText(srcUrl);
                }
                catch (Exception e)
                {
                    JZLog.LogError(e.Message);
                }
            }
            else
            {
                JZLog.LogError("         file not exist      path   " + srcUrl);
            }
            return content;
        }

        /// <summary>
        /// Write the specified url and content.
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="content">Content.</param>
        public void Write(string url, string content)
        {

            string realUrl = ZALMERIOBaseEngine.CACHE_ASSETS_PATH + url;

            try
            {
                StreamWriter writer;
                FileInfo t = new FileInfo(realUrl);
                if (!t.Exists)
                {
                    // Creates the parent directory from the text before the last '/'; a path
                    // without '/' makes Substring throw, and the catch below logs it.
                    string srcDir = realUrl.Substring(0, realUrl.LastIndexOf('/'));
                    if (!Directory.Exists(srcDir))
                    {
                        Directory.CreateDirectory(srcDir);
                    }
                    writer = t.CreateText();
                }
                else
                {
                    // An existing file is deleted and recreated, so the write always replaces the
                    // whole content.
                    t.Delete();
                    t = new FileInfo(realUrl);
                    writer = t.CreateText();
                }

                writer.Write(content);
                writer.Close();
                writer.Dispose();
            }
            catch (Exception e)
            {
                // Failures are only logged; callers get no signal that the file was not written.
                Log.Logger.Error("VersionManager:Write", "Error: " + e.Message);
            }

        }

        public Dictionary<string, VersionVO> GetRequiredAssets()
        {
            // Builds a new dictionary on each call, holding only entries whose item had isReq set
            // to true.
            Dictionary<string, VersionVO> re_versionCfg = new Dictionary<string, VersionVO>();
            foreach (var keyValue in versionConfig)
            {
                if (keyValue.Value.isRequiredAssets)
                {
                    re_versionCfg.Add(keyValue.Key, keyValue.Value);
                }
            }

            return re_versionCfg;
        }
    }
}
