/*
 * Draws registered objects with GPU instancing instead of their own renderers, grouping them into
 * render loops keyed by material and mesh. Adding an object picks a loop with the same pair and
 * free room, or creates one, and that loop turns the object's renderer off. Removal turns the
 * renderer back on. Each frame every loop rebuilds its matrices from the object transforms and
 * issues one instanced draw. On mobile, add, remove and Update all return at once, so renderers
 * are never switched off.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneInstancedObjectMgr : SingletonObject<SceneInstancedObjectMgr>
{
    List<SceneInstancedRenderLoopA> mRenderLoops = new List<SceneInstancedRenderLoopA>();

    public void AddInstancedObject(SceneInstancedObject obj)
    {
        if (Util.IsMobile()) return;
        
        var loop = GetRenderLoop(obj.instancedMtrl, obj.instancedMesh);
        if(loop != null)
        {
            loop.AddObject(obj);
        }
    }

    public void RemoveInstancedObject(SceneInstancedObject obj)
    {
        if (Util.IsMobile()) return;

        foreach (var loop in mRenderLoops)
        {
            // The object is removed from every loop with its material and mesh. List.Remove does
            // nothing in loops that do not hold it.
            if (loop.material == obj.instancedMtrl && loop.mesh == obj.instancedMesh) loop.RemoveObject(obj);
        }
    }

    void Update()
    {
        if (Util.IsMobile()) return;

        foreach (var loop in mRenderLoops)
        {
            loop.UpdateMatrices();
            loop.DrawInstances();
        }
    }

    private SceneInstancedRenderLoopA GetRenderLoop(Material mtrl, Mesh mesh)
    {
        var loop = FindRenderLoop(mtrl, mesh);
        if( loop == null )
        {
            loop = new SceneInstancedRenderLoopA();
            mRenderLoops.Add(loop);
        }
        loop.material = mtrl;
        loop.mesh = mesh;

        return loop;
    }

    private SceneInstancedRenderLoopA FindRenderLoop(Material mtrl, Mesh mesh)
    {
        foreach(var loop in mRenderLoops)
        {
            // Full loops are skipped. For example, the 1024th object with a given pair finds the
            // first loop at Count 1023, which is not below 1023, so GetRenderLoop creates a second
            // loop.
            if (loop.material == mtrl && loop.mesh == mesh && loop.IsAvailable()) return loop;
        }

        return null;
    }

}

public class SceneInstancedRenderLoopA
{
    public Material material;
    public Mesh mesh;
    private Matrix4x4 mLocalMatrix;

    /// <summary>
    /// 1023 is the most instances one DrawMeshInstanced call accepts. IsAvailable keeps Count
    /// within that limit so this array is never overrun.
    /// </summary>
    private Matrix4x4[] mMatrices = new Matrix4x4[1023];
    private List<SceneInstancedObject> mObjects = new List<SceneInstancedObject>();
    private int mLayer;

    public bool IsAvailable()
    {
        return mObjects.Count < mMatrices.Length;
    }

    public SceneInstancedRenderLoopA()
    {
        var quaternion = Quaternion.AngleAxis(90.0f, new Vector3(1, 0, 0));
        // Each instance is rotated 90 degrees about its own X axis before its transform applies,
        // because UpdateMatrices multiplies by this matrix on the right.
        mLocalMatrix = Matrix4x4.Rotate(quaternion);
    }

    public void AddObject(SceneInstancedObject obj)
    {
        obj.localRender.enabled = false;
        // The loop draws on a single layer, taken from the most recently added object.
        mLayer = obj.gameObject.layer;
        mObjects.Add(obj);
    }

    public void RemoveObject(SceneInstancedObject obj)
    {
        obj.localRender.enabled = true;
        mObjects.Remove(obj);
    }

    public void UpdateMatrices()
    {
        for(int i=0; i<mObjects.Count; i++)
        {
            var trans = mObjects[i].transform;
            mMatrices[i] = trans.localToWorldMatrix * mLocalMatrix;
        }
    }

    public void DrawInstances()
    {
        if (mObjects.Count > 0)
        {
            // Only the first Count matrices are drawn, so stale entries left after removals are
            // ignored.
            Graphics.DrawMeshInstanced(mesh, 0, material, mMatrices, mObjects.Count, null, UnityEngine.Rendering.ShadowCastingMode.Off, false, mLayer);
        }
    }
}
