// Stand-in for UnityEngine.UI (Unity's uGUI): the one component the game names, RawImage, holding its texture. Nothing is drawn.
namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}
