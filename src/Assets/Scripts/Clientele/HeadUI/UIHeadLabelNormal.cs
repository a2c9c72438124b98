/*
 * Damage label: spawns at a random offset around the head, then scales up and down and fades to
 * 0.1 alpha over one second.
 */
using UnityEngine;

public class UIHeadLabelNormal : UIHeadLabel
{
	public TweenScale tweenScale = null;
	public TweenPosition tweenPos = null;
	public TweenAlpha tweenAlpha = null;


	protected override void Init()
	{
		base.Init();
		content.localPosition = Vector3.zero;
		// 大小展示
		this.tweenScale.from = Vector3.one * 0.2f;
		this.tweenScale.to = Vector3.one * 1.2f;
		this.tweenScale.duration = 0.4f;
		this.tweenScale.ResetToBeginning();
		this.tweenScale.PlayForward();
  
		// Random.Range with int arguments excludes the max, so x falls in -50..49 and y in
		// -50..69.
		Vector3 from = new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 70), 0);
		float offset = UnityEngine.Random.Range(-30, 30);

		// 位置
		this.tweenPos.from = from;
		// 控制伤害偏移方向
		float length = UnityEngine.Random.Range(5, 30);
		if (offset < 0)
		{
			length = -length;
		}

		this.tweenPos.to = from;
		this.tweenPos.duration = 1f;
		this.tweenPos.ResetToBeginning();
		this.tweenPos.PlayForward();

		// 大小展示
		this.tweenScale.from = Vector3.one * 1.2f;
		this.tweenScale.to = Vector3.one * 0.5f;
		this.tweenScale.duration = 0.6f;
		this.tweenScale.ResetToBeginning();
		this.tweenScale.PlayForward();

		// 透明和笑脸的展示
		this.tweenAlpha.from = 1;
		this.tweenAlpha.to = 0.1f;
		this.tweenAlpha.duration = 1f;
		this.tweenAlpha.ResetToBeginning();
		this.tweenAlpha.PlayForward();
	}
}
