namespace PrireLin.Managers.Helper
{
    /// <summary>
    /// One resource of the version table (VersionManager): its id and url, version and crc, size,
    /// and what AssetsLoader needs to decide where to load it from.
    /// </summary>
    public class VersionVO
    {
        public string id;
        public string url;
        public int version;
        public uint crc;
        public int size;
        // The server's version is newer than the bundled one, so it is loaded from HOST.
        public bool shouldUpdate;
        // A downloaded copy exists under CACHE_ASSETS_PATH.
        public bool existCacheVersion;
        public bool isAssetsBundle;
        // Needed before the game can start (VersionManager.GetRequiredAssets).
        public bool isRequiredAssets;
        public bool isEncrypted;
    }
}
