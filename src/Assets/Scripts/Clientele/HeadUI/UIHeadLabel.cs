using UnityEngine;

public class UIHeadLabel : MonoBehaviour
{
	public enum ELabelType
	{
		UIHeadLabelNormal,					// 减血，即扣血UI						
		UIHeadLabelCritical1,				// 暴击，即暴击UI
		UIHeadLabelCritical2,				// 暴击（怪物），空UI
		UIHeadLabelMiss,					// 闪避，即闪避UI			
		UIHeadLabelKill,					// 怪物死亡UI
		UIHeadLabelGreen,					// 加血，即加血UI				
		UIHeadLabelImmunity,				// 免疫
		UIHeadLabelAbsorb,					// 成功吸收
		Count,								// 类型个数
	}

	/// <summary>
	/// Count lies one past the last real type and serves as the unset default.
	/// </summary>
	public ELabelType labelType = ELabelType.Count;

	public UILabel label = null;

	public Transform content = null;


	protected int mCount = 0;


	/// <summary>
	/// !!显示
	/// </summary>
	/// <param name="actor">在谁的头顶上显示UI</param>
	/// <param name="count">伤害or治疗</param>
	public void SetProperty(Actor actor, int count)
	{
		if (actor != null)
		{
			// mCount and the label text are set before Init, so subclass animations can read the
			// value and overrides format the text first. A null actor leaves the label untouched.
			this.mCount = count;
			this.SetLabelContent(count.ToString());
			this.Init();
		}
	}

	/// <summary>
	/// 显示的动画
	/// </summary>
	protected virtual void Init()
	{
	}


	/// <summary>
	/// 设置相关UI内容
	/// </summary>
	/// <param name="content">绑定的值</param>
	protected virtual void SetLabelContent(string content)
	{
		if(this.label != null)
		{
			this.label.text = content;
		}
	}
}
