/*
 * Collects registered buildings and groups their mesh filters by the renderer's shared material.
 * For each material it builds one combined object with a projection shadow. Buildings must be
 * added before Combine is called, and each call adds to the existing groups without clearing them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneBuildingMgr : SingletonObject<SceneBuildingMgr>
{
    Dictionary<Material, List<MeshFilter> > mMaterialMeshFilters = new Dictionary<Material, List<MeshFilter>>();
    List<GameObject> mCombinedObjects = new List<GameObject>();
    List<SceneBuilding> mBuildings = new List<SceneBuilding>();

    private void AddMeshFilter(MeshFilter meshFilter)
    {
        // Requires a MeshRenderer on the same object; grouping by its shared material puts every
        // filter using one material into one combined object.
        Material mtrl = meshFilter.gameObject.GetComponent<MeshRenderer>().sharedMaterial;
        if(mMaterialMeshFilters.ContainsKey(mtrl))
        {
            mMaterialMeshFilters[mtrl].Add(meshFilter);
            return;
        }

        List<MeshFilter> mfList = new List<MeshFilter>();
        mfList.Add(meshFilter);
        mMaterialMeshFilters[mtrl] = mfList;
    }

    public void AddBuilding(SceneBuilding building)
    {
        mBuildings.Add(building);
    }

    public void Combine()
    {
        var bs = mBuildings;
        // The set drops a filter reached through two registered buildings, for example nested
        // ones, so it is grouped only once.
        HashSet<MeshFilter> meshFilters = new HashSet<MeshFilter>();

        foreach (var building in bs)
        {
            foreach (var mf in building.GetComponentsInChildren<MeshFilter>())
            {
                meshFilters.Add(mf);
            }
        }

        foreach (var mf in meshFilters)
        {
            AddMeshFilter(mf);
        }

        foreach (var pair in mMaterialMeshFilters)
        {
            GameObject combinedObj = SceneCombinedMesh.CombineMesh(gameObject, pair.Key, pair.Value);
            combinedObj.AddComponent<SceneObjectProjectionShadow>();
            mCombinedObjects.Add(combinedObj);
        }
    }
}
