/*
 * Shows a given mesh with a rim color, waits t seconds, then fades the material's _AllPower from 1
 * to 0 over 0.8 seconds and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneBakedMesh : MonoBehaviour
{
    public MeshFilter meshFilter;
    public MeshRenderer meshRender;

    public void SetProperty(Mesh mesh, float t, Color c)
    {
        meshFilter.mesh = mesh;
        meshRender.material.SetColor("_RimColor", c);

        StartCoroutine(CoRun(t));
    }

    IEnumerator CoRun(float t)
    {
        yield return new WaitForSeconds(t);

        float curTime = 0;
        float maxTime = 0.8f;
        while(curTime < maxTime)
        {
            curTime += Time.deltaTime;
            // E.g. after 0.2 seconds f is 1 - 0.2/0.8 = 0.75; the last step can overshoot and go
            // below zero.
            float f = 1.0f - curTime / maxTime;
            meshRender.material.SetFloat("_AllPower", f);
            yield return new WaitForEndOfFrame();
        }

        ResLoader.DestroyObject(gameObject);
    }
}
