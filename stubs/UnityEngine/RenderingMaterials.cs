// Stand-in for UnityEngine's Shader, Material, Texture, Texture2D, RenderTexture and Font: plain holders of names, sizes, pixels and property values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> sFound = new Dictionary<string, Shader>();
        static readonly Dictionary<string, object> sGlobals = new Dictionary<string, object>();

        public static int globalMaximumLOD = int.MaxValue;

        // No shader sources exist here: each name gets one placeholder shader.
        public static Shader Find(string name)
        {
            Shader s;
            // Unity returns null for a name that no included shader has. Here any name yields a
            // shader, even a misspelt one.
            if (!sFound.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                sFound[name] = s;
            }
            return s;
        }

        public static void SetGlobalFloat(string name, float value) { sGlobals[name] = value; }
        public static void SetGlobalColor(string name, Color value) { sGlobals[name] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { sGlobals[name] = value; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
        readonly HashSet<string> mKeywords = new HashSet<string>();
        int mRenderQueue = -1;

        readonly Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        // A copy of the source: shader, values, keywords and queue.
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<string, object> pair in source.mValues)
                mValues[pair.Key] = pair.Value;
            foreach (string k in source.mKeywords)
                mKeywords.Add(k);
            mRenderQueue = source.mRenderQueue;
        }

        // -1 means "the shader's queue" (geometry, 2000).
        public int renderQueue
        {
            get { return mRenderQueue < 0 ? 2000 : mRenderQueue; }
            set { mRenderQueue = value; }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
        }

        public void SetFloat(string name, float value) { mValues[name] = value; }
        public void SetColor(string name, Color value) { mValues[name] = value; }
        public void SetVector(string name, Vector4 value) { mValues[name] = value; }
        public void SetTexture(string name, Texture value) { mValues[name] = value; }
        public void SetMatrix(string name, Matrix4x4 value) { mValues[name] = value; }

        public float GetFloat(string name) { return Get<float>(name); }
        public Color GetColor(string name) { return Get<Color>(name); }
        public Texture GetTexture(string name) { return Get<Texture>(name); }

        public void EnableKeyword(string keyword) { mKeywords.Add(keyword); }
        public void DisableKeyword(string keyword) { mKeywords.Remove(keyword); }

        T Get<T>(string name)
        {
            object v;
            return mValues.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] mPixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            mPixels = new Color32[width * height];
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != width * height)
                throw new ArgumentException("SetPixels32: " + colors.Length + " colours for a " + width + "x" + height + " texture");
            mPixels = (Color32[])colors.Clone();
        }

        // Nothing to upload: the pixels stay here.
        public void Apply() { }

        // The size is read from a PNG header (other data keeps the size); used by the downloads (DownloadHandlerTexture, WWW).
        internal void LoadImage(byte[] data)
        {
            // Only the width and height are taken from the PNG header, and the pixels are left
            // zeroed. Unity decodes PNG and JPG data into the pixels and reports whether the load
            // succeeded.
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                mPixels = new Color32[width * height];
            }
        }
    }

    public enum RenderTextureFormat { Default = 7 }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> sFreeTemporaries = new List<RenderTexture>();

        readonly int depth;
        readonly RenderTextureFormat format;

        RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        // Reuses a released temporary of the same description, else makes a new one.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            // Released temporaries stay in this pool for good, whereas Unity frees pooled
            // temporaries that go unused for a few frames.
            for (int i = 0; i < sFreeTemporaries.Count; i++)
            {
                RenderTexture rt = sFreeTemporaries[i];
                if (rt.width == width && rt.height == height && rt.depth == depthBuffer && rt.format == format)
                {
                    sFreeTemporaries.RemoveAt(i);
                    return rt;
                }
            }
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !sFreeTemporaries.Contains(temp))
                sFreeTemporaries.Add(temp);
        }
    }

    public class Font : Object
    {
    }
}
