/*
 * Adds itself to the instanced-object manager while enabled and removes itself when disabled,
 * skipping both when no manager exists; the public mesh, material and renderer fields are not read
 * here.
 */
using UnityEngine;

public class SceneInstancedObject : MonoBehaviour
{
    public Renderer localRender;
    public Material instancedMtrl;
    public Mesh instancedMesh;
    private Renderer mRenderer;

    private void OnEnable()
    {
        if(SingletonObject<SceneInstancedObjectMgr>.Get() != null)
        {
            SingletonObject<SceneInstancedObjectMgr>.Get().AddInstancedObject(this);
        }
    }

    private void OnDisable()
    {
        if (SingletonObject<SceneInstancedObjectMgr>.Get() != null)
        {
            SingletonObject<SceneInstancedObjectMgr>.Get().RemoveInstancedObject(this);
        }
    }

}
