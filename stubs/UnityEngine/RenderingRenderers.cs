// Stand-in for UnityEngine's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, LineRenderer, TrailRenderer), Mesh, MeshFilter, ParticleSystem and UnityEngine.Rendering: they keep what is set and draw nothing.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1 }

    public enum AmbientMode { Skybox = 0 }

    public enum IndexFormat { UInt16 = 0, UInt32 = 1 }

    // Sorts the renderers below it as one group.
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mShared = new Material[0];
        bool mInstanced;   // true once mShared holds this renderer's own copies

        public bool enabled = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
        public int sortingOrder;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;

        public Material sharedMaterial
        {
            get { return mShared.Length > 0 ? mShared[0] : null; }
            set { mShared = new Material[] { value }; mInstanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mShared.Clone(); }
            set { mShared = (Material[])value.Clone(); mInstanced = false; }
        }

        // The first use gives this renderer its own copies of the shared materials.
        public Material[] materials
        {
            get
            {
                if (!mInstanced)
                {
                    for (int i = 0; i < mShared.Length; i++)
                    {
                        if (mShared[i] != null)
                            mShared[i] = new Material(mShared[i]);
                    }
                    mInstanced = true;
                }
                return (Material[])mShared.Clone();
            }
            set { mShared = (Material[])value.Clone(); mInstanced = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        // No mesh is skinned here: the baked pose is empty.
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> mPositions = new List<Vector3>();

        /// <summary>
        /// positionCount is private in this stub, unlike Unity's LineRenderer, where it is public.
        /// </summary>
        int positionCount
        {
            get { return mPositions.Count; }
            set
            {
                while (mPositions.Count < value) mPositions.Add(Vector3.zero);
                if (mPositions.Count > value) mPositions.RemoveRange(value, mPositions.Count - value);
            }
        }

        // Setting an index past the end grows the line (a line drawn between two set points needs no count first).
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= mPositions.Count)
                positionCount = index + 1;
            mPositions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        // Drops the trail left behind so far (none is drawn here).
        public void Clear() { }
    }

    public class Mesh : Object
    {
        readonly List<CombineInstance> mParts = new List<CombineInstance>();

        public Rendering.IndexFormat indexFormat;

        public void CombineMeshes(CombineInstance[] combine)
        {
            mParts.Clear();
            mParts.AddRange(combine);
        }

        internal void Clear()
        {
            mParts.Clear();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            // Hands back sharedMesh itself, never a copy, unlike Unity, which duplicates a shared
            // mesh the first time mesh is read.
            get
            {
                if (sharedMesh == null)
                    sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    // Per-draw material values (Graphics.DrawMeshInstanced takes one; the game passes null).
    public class MaterialPropertyBlock
    {
    }

    public class ParticleSystem : Component
    {
        bool mPlaying;

        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }
        // Removes the live particles (none are simulated here).
        public void Clear() { }
    }
}
