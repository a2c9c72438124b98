/*
 * Registers the building with the manager on Awake, and gives it its own projection shadow in
 * Start unless a shared lightmap is in use.
 */
using UnityEngine;

public class SceneBuilding : MonoBehaviour
{
    void Awake()
    {
        if (SingletonObject<SceneBuildingMgr>.Get() != null)
        {
            SingletonObject<SceneBuildingMgr>.Get().AddBuilding(this);
        }
    }

    void Start()
    {
        if (!SceneShareLightmap.useShareLightmap)
        {
            gameObject.AddComponent<SceneObjectProjectionShadow>();
        }
    }
}
