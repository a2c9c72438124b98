using UnityEngine;

/// <summary>
/// 头顶血条UI，角色和水晶的头顶血条由子类继承
/// </summary>
public class UIHeadBar : MonoBehaviour
{
	/// <summary>
	/// 挂点
	/// </summary>
	protected Transform mSlot = null;

	/// <summary>
	/// 血条跟随挂点移动
	/// </summary>
	protected virtual void LateUpdate()
	{
		// 通过正向计算将mSlot挂点的位置的映射到血条UIScene的位置
		if(this.mSlot != null)
		{
			// Done in LateUpdate so the slot has finished this frame's movement before the bar is
			// placed. With no slot, the bar stays where it is.
			Vector3 va = mSlot.position;
			Vector3 vb = Util.WorldToUILocal(transform, va);
			transform.localPosition = vb;
		}
	}
}
