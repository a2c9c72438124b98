/*
 * Raycasts against a single layer chosen by name, looked up on each call, with an unknown name
 * reporting no hit. The segment helpers aim a ray from one point toward another, cut it to their
 * distance and hand back the first hit point.
 */
using UnityEngine;

// 物理射线工具：按层检测地面、墙（障碍）、水面
public static class UtilPhy
{
	public const string LAYER_WALL = "RPG_Obstacle";
	public const string LAYER_GROUND = "RPG_Ground";
	public const string LAYER_WATER = "RPG_Water";

	public static bool Raycast(Ray ray, string layerName, out RaycastHit hit)
	{
		return Raycast(ray, float.PositiveInfinity, layerName, out hit);
	}

	static bool Raycast(Ray ray, float distance, string layerName, out RaycastHit hit)
	{
		hit = default(RaycastHit);
		int layer = LayerMask.NameToLayer(layerName);
		if (layer < 0)
		{
			return false;
		}
		// The mask holds only that layer's bit, e.g. layer 9 gives 512.
		return Physics.Raycast(ray, out hit, distance, 1 << layer);
	}

	// 从 from 到 to 的线段是否碰到该层，碰到时 point 为碰撞点
	static bool LineCast(Vector3 from, Vector3 to, string layerName, ref Vector3 point)
	{
		Vector3 dir = to - from;
		float distance = dir.magnitude;
		// Coincident points give no hit and avoid dividing by a zero length.
		if (distance <= 0)
		{
			return false;
		}
		RaycastHit hit;
		if (Raycast(new Ray(from, dir / distance), distance, layerName, out hit))
		{
			point = hit.point;
			return true;
		}
		// On a miss, point keeps the value the caller passed in.
		return false;
	}

	public static bool RayCastWall(Vector3 from, Vector3 to, ref Vector3 point)
	{
		return LineCast(from, to, LAYER_WALL, ref point);
	}

	public static bool RayCastGround(Vector3 from, Vector3 to, ref Vector3 point)
	{
		return LineCast(from, to, LAYER_GROUND, ref point);
	}

	public static bool RayCastWater(Vector3 from, Vector3 to, ref Vector3 point)
	{
		return LineCast(from, to, LAYER_WATER, ref point);
	}

	// 两点之间是否隔着墙
	public static bool IsCollideWall(Vector3 from, Vector3 to)
	{
		Vector3 point = Vector3.zero;
		return RayCastWall(from, to, ref point);
	}
}
