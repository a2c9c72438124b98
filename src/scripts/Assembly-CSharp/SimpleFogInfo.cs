/*
 * Holds fog appearance settings (color, depth, intensity, grid and noise scale, flow speed and
 * edge gradient) plus six materials and a texture; it has no behaviour of its own.
 */
using UnityEngine;

public class SimpleFogInfo : MonoBehaviour
{
    public Color fogColor;
    public float fogDepth = 10.0f;
    public float fogIntensity = 0.5f;
    public Texture fogGrid;
    public float fogGridScale;
    public float fogNoiseScale = 0.03f;
    public float fogFlowSpeed = 0.3f;
    public Texture fogEdgeGradient;
    public float edgeWidth = 0.5f;

    public Material mtrlSphere;
    public Material mtrlRing;
    public Material mtrlLeft;
    public Material mtrlRight;
    public Material mtrlTop;
    public Material mtrlBottom;
    
    public Texture firstPassTexture;
}
