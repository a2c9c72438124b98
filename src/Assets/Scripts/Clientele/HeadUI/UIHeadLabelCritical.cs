/*
 * Critical hit label: starts the content at the origin, rises 70 units over 0.8 s, shrinks from
 * double size to normal in 0.2 s, fades out over 1 s, and plays the critical sound.
 */
using UnityEngine;

public class UIHeadLabelCritical : UIHeadLabel
{
	public TweenScale tweenScale = null;
	public TweenPosition tweenPos = null;
	public TweenAlpha tweenAlpha = null;


	protected override void Init()
	{
		base.Init();
		content.localPosition = SetLocalPosByHurt(mCount);

		//位置效果展示
		tweenPos.from = Vector3.zero;
		tweenPos.to = Vector3.up * 70;
		tweenPos.duration = 0.8f;
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();

		//大小效果展示
		tweenScale.from = Vector3.one * 2;
		tweenScale.to = Vector3.one * 1;
		tweenScale.duration = 0.2f;
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();

		//透明和笑脸的展示
		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		tweenAlpha.duration = 1f;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		SingletonObject<SoundMgr>.Get().PlaySound("critical");

	}


	/// <summary>
	/// 动态设置UI显示的效果
	/// </summary>
	/// <param name="hurt">输出的伤害的值</param>
	private Vector3 SetLocalPosByHurt(int hurt)
	{
		return Vector3.zero;
	}

	protected override void SetLabelContent(string content)
	{
		if (this.label != null)
		{
			// Prepends the fixed character b to the number, so 250 shows as b250.
			this.label.text = "b" + content;
		}
	}
}
