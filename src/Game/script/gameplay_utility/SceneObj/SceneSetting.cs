/*
 * Holds per-scene settings and pushes outline and ambient values into global shader properties at
 * start. In the editor it pushes them again every frame. ExecuteInEditMode lets that Update
 * refresh run without entering play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneSetting : SingletonObject<SceneSetting>
{
    public bool haveWater;
    public EGroundMtrl groundMat;

    public Color outlineColor = new Color(82f/255, 56f/255, 52f/255);
    [Range(0.005f, 0.2f)]
    public float outlineWidth = 0.02f;
    public float ambientWeight = 1f;

    void Start()
    {
        SetOutlineInfo();
    }

    void Update()
    {
        // Application.isEditor is also true in play mode inside the editor, so edits show live
        // there too. Builds set the globals only once.
        if (Application.isEditor)
            SetOutlineInfo();
    }

    void SetOutlineInfo()
    {
        Shader.SetGlobalFloat("_SceneOutlineWidth", 0.01f);
        Shader.SetGlobalColor("_SceneOutLineColor", outlineColor);
        Shader.SetGlobalFloat("_SceneAmbientWeight", ambientWeight);
    }

    public void SetOutlineWidth(float v)
    {
        outlineWidth = v;
        SetOutlineInfo();
    }
}
