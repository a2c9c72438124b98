// Stand-in for StarkMini.ResLoader (ByteDance SDK's Addressables loader). Keys are "<stream>/<asset>" in lower case, served from
// Application.dataPath + "/FrameWork/ResourcesAsset": a text file there (.txt/.bytes) is a TextAsset; a .prefab file is read by PrefabReader;
// a texture, font, material, audio clip or mixer group (the project holds none) is a blank placeholder named as the asset, and so is a prefab the project does not hold
// (it carries the game's MonoBehaviour of that name, if any).
// A key that is a folder (a label such as "lua" or "login") gives every asset under it. Loads finish at once, except scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StarkMini
{
    public static class ResLoader
    {
        private static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();
        private static Dictionary<string, Type> sBehaviours;

        internal static string Root
        {
            get { return Path.Combine(Application.dataPath, "FrameWork", "ResourcesAsset"); }
        }

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(string key) where T : Object
        {
            T asset = LoadResource<T>(key);
            var op = new AsyncOp<T>();
            op.Complete(asset, asset != null);
            return new AsyncOperationHandle<T>(op);
        }

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(string key, Action<T> onEachLoaded = null,
            Action<IList<T>> onAllLoaded = null, bool releaseOnFailure = true) where T : Object
        {
            IList<T> assets = LoadResources<T>(key);
            if (onEachLoaded != null)
            {
                foreach (T asset in assets)
                {
                    onEachLoaded(asset);
                }
            }
            if (onAllLoaded != null)
            {
                onAllLoaded(assets);
            }
            var op = new AsyncOp<IList<T>>();
            op.Complete(assets, assets.Count > 0);
            return new AsyncOperationHandle<IList<T>>(op);
        }

        public static T LoadResource<T>(string key) where T : Object
        {
            string assetName = key.Substring(key.LastIndexOf('/') + 1);
            key = key.ToLowerInvariant();
            string cacheKey = Root + "|" + typeof(T).FullName + ":" + key;
            Object cached;
            if (sLoaded.TryGetValue(cacheKey, out cached) && cached != null)
            {
                return (T)cached;
            }
            T asset = null;
            foreach (string file in FilesOf(key))
            {
                asset = FromFile(file) as T;
                if (asset != null)
                {
                    break;
                }
            }
            bool blank = asset == null;
            if (asset == null && !IsWindowVariantKey(key))
            {
                asset = Placeholder(typeof(T), assetName, IsWindowKey(key)) as T;
            }
            if (asset != null)
            {
                sLoaded[cacheKey] = asset;
            }
            if (asset is GameObject)
            {
                Debug.Log("[starkmini] prefab " + key + (blank ? " (blank)" : ""));
            }
            return asset;
        }

        // Every asset under the folder named by the key (e.g. "lua": all scripts under ResourcesAsset/lua).
        public static IList<T> LoadResources<T>(string key) where T : Object
        {
            var list = new List<T>();
            string dir = FindDirectory(key.TrimEnd('/'));
            if (dir != null)
            {
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    T asset = FromFile(file) as T;
                    if (asset != null)
                    {
                        list.Add(asset);
                    }
                }
            }
            return list;
        }

        public static Task<bool> IsAssetExistAsync(string key)
        {
            key = key.ToLowerInvariant();
            bool exists = FilesOf(key).Count > 0 || FindBehaviourType(key.Substring(key.LastIndexOf('/') + 1)) != null;
            return Task.FromResult(exists);
        }

        // The scene is the key's last part; its case is taken from a file of that name under ResourcesAsset when there is one, else from the scenes the player registered.
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(string key)
        {
            key = key.ToLowerInvariant();
            string sceneName = key.Substring(key.LastIndexOf('/') + 1);
            List<string> files = FilesOf(key);
            if (files.Count > 0)
            {
                sceneName = Path.GetFileNameWithoutExtension(files[0]);
            }
            else
            {
                sceneName = EngineHost.SceneNames.FirstOrDefault(n => string.Equals(n, sceneName, StringComparison.OrdinalIgnoreCase)) ?? sceneName;
            }
            AsyncOperation loading = SceneManager.LoadSceneAsync(sceneName);
            var op = new AsyncOp<SceneInstance>(() => loading.progress);
            loading.completed += _ => op.Complete(new SceneInstance(), true);
            return new AsyncOperationHandle<SceneInstance>(op);
        }

        // The folder at a relative path, each part matched in any case; null when there is none.
        private static string FindDirectory(string relative)
        {
            string dir = Root;
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string part in relative.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (dir == null)
                {
                    return null;
                }
            }
            return dir;
        }

        // The files a key names: in the key's folder, those whose name less its last extension is the key's last part (any case).
        private static List<string> FilesOf(string key)
        {
            int slash = key.LastIndexOf('/');
            string dir = FindDirectory(slash < 0 ? "" : key.Substring(0, slash));
            string name = key.Substring(slash + 1);
            if (dir == null)
            {
                return new List<string>();
            }
            return Directory.GetFiles(dir)
                .Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToList();
        }

        // A text file (.txt, .bytes: the project's data) is a TextAsset named as Unity names it (file name less its last extension,
        // so "x.lua.txt" is "x.lua"); a .prefab file is read by PrefabReader.
        private static Object FromFile(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".txt" || ext == ".bytes")
            {
                return new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
            }
            return ext == ".prefab" ? PrefabReader.Read(file) : null;
        }

        // A blank asset of the asked kind; a text asked for but absent stays absent.
        private static Object Placeholder(Type type, string name, bool window = false)
        {
            Object asset;
            if (type == typeof(GameObject))
            {
                Type behaviour = FindBehaviourType(name) ?? (window ? FindBehaviourType("UIWindow") : null);
                GameObject prefab = EngineHost.NewAsset(behaviour != null ? behaviour.Name : name);
                if (behaviour != null)
                {
                    prefab.AddComponent(behaviour);
                }
                return prefab;
            }
            if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                asset = new Texture2D(1, 1);
            }
            else if (type == typeof(Material))
            {
                asset = new Material(Shader.Find("Standard"));
            }
            else if (type == typeof(Font))
            {
                asset = new Font();
            }
            else if (type == typeof(AudioClip))
            {
                asset = new AudioClip();
            }
            else if (type == typeof(UnityEngine.Audio.AudioMixerGroup))
            {
                asset = new UnityEngine.Audio.AudioMixerGroup { audioMixer = new UnityEngine.Audio.AudioMixer { name = name } };
            }
            else
            {
                return null;
            }
            asset.name = name;
            return asset;
        }

        // "ui/<name>/<name>": a window's prefab (a window of the game's Lua has no class of its own: its placeholder is a plain UIWindow).
        private static bool IsWindowKey(string key)
        {
            string[] parts = key.Split('/');
            return parts.Length == 3 && parts[0] == "ui" && parts[1] == parts[2];
        }

        // "ui/<name>/<name>pc" or "...mobile": a window's platform variant, which the game tries first and which a project need not hold.
        private static bool IsWindowVariantKey(string key)
        {
            string[] parts = key.Split('/');
            return parts.Length == 3 && parts[0] == "ui" && (parts[2] == parts[1] + "pc" || parts[2] == parts[1] + "mobile");
        }

        // The game's MonoBehaviour named as the asset (any case): Assembly-CSharp's first, then those of the other loaded assemblies.
        private static Type FindBehaviourType(string name)
        {
            if (sBehaviours == null)
            {
                sBehaviours = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                var assemblies = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : 1);
                foreach (var assembly in assemblies)
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException e)
                    {
                        types = e.Types.Where(t => t != null).ToArray();
                    }
                    foreach (Type t in types)
                    {
                        if (!t.IsAbstract && !t.IsGenericTypeDefinition && typeof(MonoBehaviour).IsAssignableFrom(t) && !sBehaviours.ContainsKey(t.Name))
                        {
                            sBehaviours[t.Name] = t;
                        }
                    }
                }
            }
            Type found;
            return sBehaviours.TryGetValue(name, out found) ? found : null;
        }
    }
}
