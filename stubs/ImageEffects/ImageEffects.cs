// Stand-in for Unity Standard Assets' UnityStandardAssets.ImageEffects (PostEffectsBase, BlurOptimized): camera effects that keep their settings and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : MonoBehaviour
    {
    }

    public class BlurOptimized : PostEffectsBase
    {
        public float blurSize = 3f;
        public Shader blurShader;
    }
}
