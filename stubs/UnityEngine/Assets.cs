// Stand-in for UnityEngine's AssetBundle and AssetBundleManifest. A bundle is opened from a file that exists; Unity's bundle format is not read here, so an opened bundle holds no assets.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        bool mUnloaded;

        // Null when there is no such file, as for an unreadable bundle.
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
                return null;
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        public Object LoadAsset(string name, Type type)
        {
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return new T[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            mUnloaded = true;
        }
    }

    // The bundle list with each bundle's dependencies.
    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName)
        {
            return new string[0];
        }
    }
}
