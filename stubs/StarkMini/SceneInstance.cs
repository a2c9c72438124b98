// Stand-in for Addressables' UnityEngine.ResourceManagement.ResourceProviders.SceneInstance: the result of a scene load (the game reads nothing from it).
namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
    }
}
