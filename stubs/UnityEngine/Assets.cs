// Stand-in for Resources, Caching, WWW and AssetBundle. The game's assets are not in this
// repository and there is no network: Resources.Load gives a blank placeholder named after the
// path, and a bundle exists only as a file in StandIn.CacheFolder, named after its url and version,
// whose text names the AudioClip it holds.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (!typeof(Component).IsAssignableFrom(typeof(T)))
            {
                var asset = (T)Activator.CreateInstance(typeof(T));
                asset.name = name;
                return asset;
            }
            var placeholder = new GameObject(name);
            placeholder.SetActive(false);
            return placeholder.GetComponent<T>();
        }
    }

    public static class Caching
    {
        internal static string FileFor(string url, int version) => Path.Combine(StandIn.CacheFolder, Uri.EscapeDataString(url) + "." + version);

        public static bool IsVersionCached(string url, int version) => File.Exists(FileFor(url, version));
    }

    public class AssetBundle : Object
    {
        internal Object asset;

        public Object[] LoadAllAssets() => new[] { asset };

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW : IDisposable
    {
        public string error { get; private set; }
        public AssetBundle assetBundle { get; private set; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var www = new WWW();
            if (Caching.IsVersionCached(url, version))
                www.assetBundle = new AssetBundle { asset = new AudioClip { name = File.ReadAllText(Caching.FileFor(url, version)).Trim() } };
            else
                www.error = "no network: " + url + " is not cached";
            return www;
        }

        public void Dispose() { }
    }
}
