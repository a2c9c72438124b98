using UnityEngine;

public class SceneBuilding : MonoBehaviour
{
    void Start()
    {
        if (!SceneShareLightmap.useShareLightmap)
        {
            gameObject.AddComponent<SceneObjectProjectionShadow>();
        }
    }
}
