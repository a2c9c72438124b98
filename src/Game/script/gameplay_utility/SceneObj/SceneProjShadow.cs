/*
 * Appends the ProjShadow material to every renderer under this object after an async load, copying
 * each renderer's _MainTex into its own copy. It works through per-renderer material instances and
 * does not filter renderer types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SceneProjShadow : MonoBehaviour
{
    async void Start()
    {
        Material mat = await ResLoader.LoadMaterialAsync("Materials", "ProjShadow");
        if (mat != null)
        {
            Renderer[] renders = this.GetComponentsInChildren<Renderer>();
            foreach (var curRender in renders)
            {
                // Only the first material is kept, so each renderer ends with that material plus
                // the shadow copy.
                List<Material> materials = new List<Material>();
                materials.Add(curRender.material);

                Material newMat = new Material(mat);
                newMat.SetTexture("_MainTex", curRender.material.GetTexture("_MainTex"));
                materials.Add(newMat);

                curRender.materials = materials.ToArray();
            }
        }
    }
}
