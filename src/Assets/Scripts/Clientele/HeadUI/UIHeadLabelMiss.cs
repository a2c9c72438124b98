/*
 * Miss label: rises 70 units and fades out using the tweens' own configured durations.
 */
using UnityEngine;

public class UIHeadLabelMiss : UIHeadLabel
{
	public TweenPosition tweenPos = null;
	public TweenAlpha tweenAlpha = null;

	protected override void Init()
	{
		base.Init();

		//位置效果展示
		tweenPos.from = Vector3.zero;
		tweenPos.to = new Vector3(0,70,0f);
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();

		//透明和笑脸的展示
		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
	}
}
