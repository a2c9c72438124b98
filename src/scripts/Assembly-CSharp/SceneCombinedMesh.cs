/*
 * Merges every child MeshFilter into one static object per shared material when Awake runs. Awake
 * first groups the filters by their renderer's sharedMaterial. For each group it then calls
 * CombineMesh, which builds a child object that holds the merged mesh and disables the sources it
 * took in. The resulting objects are kept in mCombinedObjects.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneCombinedMesh : MonoBehaviour
{
    /// <summary>
    /// Each distinct shared material is one key, and each key becomes one combined object.
    /// </summary>
    Dictionary<Material, List<MeshFilter>> mMaterialMeshFilters = new Dictionary<Material, List<MeshFilter>>();
    List<GameObject> mCombinedObjects = new List<GameObject>();
    
    private void AddMeshFilter(MeshFilter meshFilter)
    {
        Material mtrl = meshFilter.gameObject.GetComponent<MeshRenderer>().sharedMaterial;
        if(mMaterialMeshFilters.ContainsKey(mtrl) )
        {
            mMaterialMeshFilters[mtrl].Add(meshFilter);
            return;
        }

        List<MeshFilter> mfList = new List<MeshFilter>();
        mfList.Add(meshFilter);
        mMaterialMeshFilters[mtrl] = mfList;
    }

    void Awake()
    {
        foreach(var mf in GetComponentsInChildren<MeshFilter>())
        {
            AddMeshFilter(mf);
        }

        foreach(var pair in mMaterialMeshFilters)
        {
            mCombinedObjects.Add(CombineMesh(gameObject, pair.Key, pair.Value) );
        }
    }

    public static GameObject CombineMesh(GameObject rootObj, Material mtrl, List<MeshFilter> meshFilterList)
    {
        GameObject combined = new GameObject(mtrl.name);
        combined.transform.parent = rootObj.transform;
        combined.transform.Reset();
        combined.layer = rootObj.layer;
        combined.isStatic = true;

        MeshFilter[] meshFilters = meshFilterList.ToArray();
        Matrix4x4 matrix = combined.transform.worldToLocalMatrix;
        List<CombineInstance> combineList = new List<CombineInstance>();
        for (int i = 0; i < meshFilters.Length; i++)
        {
            if (meshFilters[i].mesh != null)
            {
                var ci = new CombineInstance();
                ci.mesh = meshFilters[i].mesh;
                // Applying the source's local-to-world and then the combined object's
                // world-to-local maps each source mesh into the combined object's local space, so
                // the merged geometry stays where the originals were.
                ci.transform = matrix * meshFilters[i].transform.localToWorldMatrix;
                combineList.Add(ci);
                // Sources are deactivated so they are not drawn alongside the merged copy. Filters
                // without a mesh are left active.
                meshFilters[i].gameObject.SetActive(false);
            }
        }

        var meshFilter = combined.AddComponent<MeshFilter>();

        var meshRenderer = combined.AddComponent<MeshRenderer>();
        meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        meshRenderer.receiveShadows = false;

        meshFilter.mesh = new Mesh();
        // 32-bit indices let the merged mesh go past 65,535 vertices, which 16-bit indices cannot
        // address.
        meshFilter.mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
        meshFilter.mesh.CombineMeshes(combineList.ToArray());

        meshRenderer.sharedMaterial = mtrl;
        
        return combined;
    }
}
