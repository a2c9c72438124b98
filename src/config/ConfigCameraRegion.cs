/*
 * Holds the X and Z limits for a camera position and softens them instead of stopping hard. Clip
 * returns a point inside the box unchanged. Past a limit, it maps the overshoot onto a narrow band
 * beyond that limit. The four bounds are public fields set by callers. Each axis and side is
 * handled on its own, so a point beyond a corner is bent on both axes.
 */
using UnityEngine;

/// <summary>
/// 相机区域设定
/// 设置相机到最大的XY坐标，经过这个缓冲带后，停止移动。
/// 左右留出BORDER_WIDTH的空间，确保用户在这些区域还可以看见地图
/// 在BORDER_WIDTH后，停止移动。
/// 
/// </summary>
public class ConfigCameraRegion
{
    /// <summary>
    /// 缓冲坐标带，取相机高度与宽度的最小值，几何计算得到
    /// </summary>
    private const float BORDER_WIDTH = 1.0f;

    /// <summary>
    /// 扩展区域
    /// 当相机察觉到BORDER_WIDTH区域后，最终在BORDER_WIDTH的基础
    /// 再扩展BORDER_WIDTH的空间，才停止在EXTENDED_WIDTH对应的
    /// 位置。这样做是为了解决玩家的反方向移动时，不能立刻还原的问题。
    /// </summary>
    private const float EXTENDED_WIDTH = 5.0f;

    /// <summary>
    /// 允许抵达的最大坐标x
    /// </summary>
    public float mXMax = 0;

    /// <summary>
    /// 允许抵达的最小坐标x
    /// </summary>
    public float mXMin = 0;

    /// <summary>
    /// 允许抵达的最大坐标z
    /// </summary>
    public float mZMax = 0;

    /// <summary>
    /// 允许抵达的最小坐标z
    /// </summary>
    public float mZMin = 0;

    /// <summary>
    /// 基于缓冲带的坐标裁剪算法，可以设定的坐标，在缓
    /// 冲带是逐渐加大到最终位置。
    /// </summary>
    public Vector3 Clip(Vector3 pos)
    {
        Vector3 result = pos;

        if (result.x > mXMax)
        {
            // Overshoot is divided by EXTENDED_WIDTH and Mathf.Lerp clamps t to 0..1, so 5 units
            // of overshoot reach the full BORDER_WIDTH of 1. Example: with mXMax 10, x 12 gives t
            // 0.4 and a result of 10.4, while x 20 stays at 11.
            result.x = Mathf.Lerp(mXMax, mXMax + BORDER_WIDTH, Mathf.Abs(result.x - mXMax) / EXTENDED_WIDTH);
        }

        if (result.x < mXMin)
        {
            result.x = Mathf.Lerp(mXMin, mXMin - BORDER_WIDTH, Mathf.Abs(result.x - mXMin) / EXTENDED_WIDTH);
        }

        if (result.z > mZMax)
        {
            result.z = Mathf.Lerp(mZMax, mZMax + BORDER_WIDTH, Mathf.Abs(result.z - mZMax) / EXTENDED_WIDTH);
        }

        if (result.z < mZMin)
        {
            result.z = Mathf.Lerp(mZMin, mZMin - BORDER_WIDTH, Mathf.Abs(result.z - mZMin) / EXTENDED_WIDTH);
        }

        return result;
    }
};
