/*
 * While the buff lasts, tints the camera's red-blue post effect with the hex colour in info.a and
 * starts that region; Leave stops it.
 */
using UnityEngine;

/// <summary>
/// 场景血色调色--buff有效期逻辑
/// </summary>
public class BuffEffect_场景染色 :BuffEffect
{
    public override void Enter()
    {
        var paint = SingletonObject<CameraCtrl>.Get().nodePostEffect.GetPostRedBlue();
        Color color = Color.red;
        color = Util.HexToColor(info.a.strValue);
        paint.SetPaintColor(color);
        SingletonObject<CameraCtrl>.Get().nodePostEffect.StartRedBlueRegion();
    }

    public override void Leave()
    {
        SingletonObject<CameraCtrl>.Get().nodePostEffect.StopRedBlueRegion();
    }
}
