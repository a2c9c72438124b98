// Stand-in for UnityEngine's Camera (with plain perspective math from its transform, field of view and the screen; image effects run once a frame), Graphics, Gizmos and GUI: devices that keep state and draw nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public RenderTexture targetTexture;
        public DepthTextureMode depthTextureMode = DepthTextureMode.None;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam == null || !cam.isActiveAndEnabled)
                        continue;
                    if (cam.gameObject.tag == "MainCamera")
                        return cam;
                    if (first == null)
                        first = cam;
                }
                return first;
            }
        }

        // Width / height of the target (the render texture, else the screen share given by rect).
        public float aspect
        {
            get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
        }

        int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); }
        }

        int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); }
        }

        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            depthTextureMode = other.depthTextureMode;
            rect = other.rect;
        }

        // Half extents of the view at distance 1 in front of the camera.
        void HalfExtents(out float halfW, out float halfH)
        {
            halfH = MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f);
            halfW = halfH * aspect;
        }

        // World point -> camera space (x right, y up, z forward).
        Vector3 ToCameraSpace(Vector3 world)
        {
            Transform t = transform;
            Vector3 d = world - t.position;
            return new Vector3(Dot(d, t.right), Dot(d, t.up), Dot(d, t.forward));
        }

        Vector3 FromCameraSpace(Vector3 local)
        {
            Transform t = transform;
            return t.position + t.right * local.x + t.up * local.y + t.forward * local.z;
        }

        // Viewport (0..1, z = distance in front of the camera) <-> world.
        Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCameraSpace(position);
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float scale = c.z == 0f ? 1f : c.z;
            return new Vector3((c.x / (halfW * scale) + 1f) * 0.5f, (c.y / (halfH * scale) + 1f) * 0.5f, c.z);
        }

        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float scale = position.z;
            float x = (position.x * 2f - 1f) * halfW * scale;
            float y = (position.y * 2f - 1f) * halfH * scale;
            return FromCameraSpace(new Vector3(x, y, position.z));
        }

        // Screen pixels (z = distance) <-> world; the camera covers rect of the screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(PixelX() + v.x * pixelWidth, PixelY() + v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        Vector3 ScreenToViewportPoint(Vector3 position)
        {
            float w = Math.Max(1, pixelWidth), h = Math.Max(1, pixelHeight);
            return new Vector3((position.x - PixelX()) / w, (position.y - PixelY()) / h, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            v.z = nearClipPlane;
            Vector3 origin = ViewportToWorldPoint(v);
            Vector3 dir = (origin - transform.position).normalized;
            return new Ray(origin, dir);
        }

        float PixelX() { return targetTexture != null ? 0f : rect.x * Screen.width; }
        float PixelY() { return targetTexture != null ? 0f : rect.y * Screen.height; }

        static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        // Once a frame, after LateUpdate: each live camera (lowest depth first) "renders" into a temporary texture, then hands it
        // through OnRenderImage(source, destination) of the enabled behaviours on its object, in order; the last writes to the
        // camera's target texture (null: the screen).
        internal static void RenderAll()
        {
            var cameras = new List<Camera>();
            foreach (Object o in EngineHost.FindLive(typeof(Camera)))
            {
                Camera cam = (Camera)o;
                if (cam.isActiveAndEnabled)
                    cameras.Add(cam);
            }
            cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
            foreach (Camera cam in cameras)
                cam.RunImageEffects();
        }

        void RunImageEffects()
        {
            var effects = new List<(MonoBehaviour, MethodInfo)>();
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = EngineHost.FindMessage(mb.GetType(), "OnRenderImage", 2);
                if (m != null && mb.isActiveAndEnabled)
                    effects.Add((mb, m));
            }
            if (effects.Count == 0)
                return;
            int w = Math.Max(1, pixelWidth), h = Math.Max(1, pixelHeight);
            RenderTexture source = RenderTexture.GetTemporary(w, h, 24);
            for (int i = 0; i < effects.Count; i++)
            {
                RenderTexture dest = i == effects.Count - 1 ? targetTexture : RenderTexture.GetTemporary(w, h, 24);
                EngineHost.Call(effects[i].Item1, effects[i].Item2, new object[] { source, dest });
                RenderTexture.ReleaseTemporary(source);
                source = dest;
            }
        }
    }

    // Draws nothing.
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            Blit(source, dest, null);
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }

        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count,
            MaterialPropertyBlock properties, Rendering.ShadowCastingMode castShadows, bool receiveShadows, int layer)
        {
        }
    }

    // Editor drawing aids: nothing is drawn.
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    // Immediate-mode GUI: nothing is drawn.
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
