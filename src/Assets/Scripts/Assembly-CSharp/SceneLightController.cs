/*
 * Switches every child Light on or off to match the high-quality setting each time the object is
 * enabled; children are collected once in Awake.
 */
using UnityEngine;

public class SceneLightController : MonoBehaviour
{
    private Light[] mLights;

    private void Awake()
    {
        mLights = GetComponentsInChildren<Light>();
    }

    private void OnEnable()
    {
        SetLightEnable(SingletonObject<DataCenterSetting>.Get().highQuality.value);
    }

    private void SetLightEnable(bool f)
    {
        foreach (var light in mLights)
        {
            light.enabled = f;
        }
    }
}
