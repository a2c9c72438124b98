// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing.PostProcessLayer): a camera component that draws nothing.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessLayer : MonoBehaviour
    {
    }
}
