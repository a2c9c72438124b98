// Stand-in for UnityEngine.Resources and TextAsset: texts (.txt files, all the project keeps there) from the folders named "Resources" under Application.dataPath; other assets come through StarkMini.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        public TextAsset(byte[] bytes, string name) { mBytes = bytes ?? new byte[0]; this.name = name; }

        // UTF-8, without a byte-order mark
        public string text
        {
            get
            {
                int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
            }
        }
        public byte[] bytes { get { return mBytes; } }
    }

    public static class Resources
    {
        static string[] sRoots;
        static string sRootsOf;

        static string[] Roots()
        {
            if (sRoots != null && sRootsOf == Application.dataPath)
                return sRoots;
            sRootsOf = Application.dataPath;
            sRoots = string.IsNullOrEmpty(sRootsOf) || !Directory.Exists(sRootsOf) ? new string[0]
                : Directory.GetDirectories(sRootsOf, "Resources", SearchOption.AllDirectories);
            return sRoots;
        }

        static TextAsset ReadText(string file)
        {
            return new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
        }

        public static T Load<T>(string path) where T : Object
        {
            // Only TextAsset loads here; any other type gives null, unlike Unity, which loads any
            // asset kind under a Resources folder.
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
                return null;
            foreach (string root in Roots())
            {
                // Only .txt files are found, while Unity also imports .json, .bytes and .csv files
                // as TextAsset.
                string file = Path.Combine(root, path + ".txt");
                if (File.Exists(file))
                    return (T)(Object)ReadText(file);
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
                return list.ToArray();
            foreach (string root in Roots())
            {
                string dir = Path.Combine(root, path);
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir, "*.txt"))
                    list.Add((T)(Object)ReadText(file));
            }
            return list.ToArray();
        }
    }
}
