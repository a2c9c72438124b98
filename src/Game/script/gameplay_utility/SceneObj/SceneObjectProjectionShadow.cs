/*
 * Adds a projected-shadow pass to every mesh and skinned mesh renderer under this object once the
 * ProjShadow material finishes loading. Each such renderer ends with exactly two materials: its
 * original shared material, then a new copy of the shadow material that carries the renderer's
 * main texture.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SceneObjectProjectionShadow : MonoBehaviour
{

    async void Start()
    {
        Material mat = await ResLoader.LoadMaterialAsync("Materials", "ProjShadow");
        if (mat != null)
        {
            var renders = GetComponentsInChildren<Renderer>();
            foreach (var curRender in renders)
            {
                if (curRender is MeshRenderer || curRender is SkinnedMeshRenderer)
                {
                    List<Material> materials = new List<Material>();
                    materials.Add(curRender.sharedMaterial);

                    // A fresh copy is made per renderer, so each one can hold its own texture.
                    Material newMat = new Material(mat);
                    newMat.SetTexture("_MainTex", curRender.material.mainTexture);
                    materials.Add(newMat);

                    curRender.sharedMaterials = materials.ToArray();
                }
            }
        }
    }

}
