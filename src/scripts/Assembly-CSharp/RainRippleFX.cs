/*
 * Full-screen image effect that toggles LUT and fog shader keywords on a material. When fog is on,
 * it builds the camera's four frustum corner directions each frame and hands them to the material
 * for the blit. Start forces both flags off and asks the main camera for a depth texture, so fog
 * and LUT only run once set true later.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RainRippleFX : MonoBehaviour
{
    public Material Mat;
    public bool UseLut;
    public bool Fog = true;

    private Camera mCam;
    private Matrix4x4 frustumDir;

    // Use this for initialization
    void Start()
    {
        UseLut = false;
        Fog = false;
        this.mCam = Camera.main;
        this.mCam.depthTextureMode = DepthTextureMode.Depth;
    }

    // Update is called once per frame
    void Update()
    {
        if (Mat != null)
        {
            if (UseLut)
            {
                Mat.EnableKeyword("USE_LUT");
            }
            else
            {
                Mat.DisableKeyword("USE_LUT");
            }

            if (Fog)
            {
                Mat.EnableKeyword("USE_FOG");

                float camNear = mCam.nearClipPlane;
                float camFov = mCam.fieldOfView;
                float camAspect = mCam.aspect;

                // Half the near plane's height from the vertical field of view; e.g. a 60 degree
                // FOV and a 0.3 near plane give tan(30°)*0.3 ≈ 0.173, and the width scales this by
                // the aspect ratio.
                float halfHeight = Mathf.Tan(0.5f * camFov * Mathf.Deg2Rad) * camNear;
                float halfWidth = halfHeight * camAspect;

                Vector3 toTop = mCam.transform.up * halfHeight;
                Vector3 toRight = mCam.transform.right * halfWidth;
                Vector3 toNear = mCam.transform.forward * camNear;

                Vector3 topLeft = toNear + toTop - toRight;
                Vector3 bottomLeft = toNear - toTop - toRight;
                Vector3 topRight = toNear + toTop + toRight;
                Vector3 bottomRight = toNear - toTop + toRight;

                // Dividing by the near distance scales each corner so its forward component is one
                // unit.
                topLeft /= camNear;
                bottomLeft /= camNear;
                topRight /= camNear;
                bottomRight /= camNear;

                frustumDir.SetRow(0, bottomLeft);
                frustumDir.SetRow(1, bottomRight);
                frustumDir.SetRow(2, topLeft);
                frustumDir.SetRow(3, topRight);
            }
            else
            {
                Mat.DisableKeyword("USE_FOG");
            }
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (Mat != null)
        {
            // The matrix is only uploaded here, so with fog off it keeps the last values built
            // while fog was on.
            if (Fog || UseLut)
            {
                Mat.SetMatrix("_FrustumDir", frustumDir);
                Graphics.Blit(source, destination, Mat);
            }
            else
            {
                Graphics.Blit(source, destination);
            }
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
