/*
 * Tints the camera image with a left colour and a right colour, split by a width value passed to
 * the shader. SetRedBlue and SetPaintColor are presets for width and colours, and the component is
 * registered with the camera controller as needing the depth texture while it is enabled.
 */
using UnityEngine;

public class PostRedBlue : MonoBehaviour
{
	public Color colorLeft;
	public Color colorRight;
	private Material mMtrl;

	void Awake()
	{
		Shader s = Shader.Find("Custom/RedBlueRegion");
		if (s != null)
		{
			mMtrl = new Material(s);
		}
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (mMtrl != null)
		{
			mMtrl.SetColor("_ColorLeft", colorLeft);
			mMtrl.SetColor("_ColorRight", colorRight);
			Graphics.Blit(source, destination, mMtrl);
		}
		else
		{
			Graphics.Blit(source, destination);
		}
	}

	public void SetRedBlue()
	{
		SetWidth(0.5f);
		// Multiplying a Color scales alpha too, so Color.red * 0.5 gives (0.5, 0, 0, 0.5) and
		// Color.blue * 0.8 gives (0, 0, 0.8, 0.8).
		colorLeft = Color.red * 0.5f;
		colorRight= Color.blue * 0.8f;
	}

	public void SetPaintColor(Color c)
	{
		// set to full paint
		SetWidth(0);
		colorLeft = c;
		colorRight = c;
	}

	public void SetBlendWeight(float w)
	{
		if (mMtrl != null)
		{
			mMtrl.SetFloat("_BlendWeight", w);
		}
	}

	public void SetWidth(float w)
	{
		// Width and blend weight go straight into the material, so a call made before Awake, or
		// without the shader, does nothing and is not applied later.
		if (mMtrl != null)
		{
			mMtrl.SetFloat("_Width", w);
		}
	}

	void OnEnable()
	{
		if (SingletonObject<CameraCtrl>.Get() != null)
		{
			SingletonObject<CameraCtrl>.Get().AddNeedCameraDepthTextureObject(this);
		}
	}

	void OnDisable()
	{
		if (SingletonObject<CameraCtrl>.Get() != null)
		{
			SingletonObject<CameraCtrl>.Get().RemoveNeedCameraDepthTextureObject(this);
		}
	}
}
