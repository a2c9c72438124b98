/*
 * Healing label: shows the amount with a plus sign, rises 70 units and fades to 0.1 alpha over one
 * second while scaling.
 */
using UnityEngine;

public class UIHeadLabelGreen : UIHeadLabel
{
	public TweenScale tweenScale = null;
	public TweenPosition tweenPos = null;
	public TweenAlpha tweenAlpha = null;

	protected override void Init()
	{
		base.Init();
		content.localPosition = Vector3.zero;

		//大小效果展示
		tweenScale.from = Vector3.one * 0.2f;
		tweenScale.to = Vector3.one * 1.2f;
		tweenScale.duration = 0.4f;
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();

		//位置效果展示
		tweenPos.from = Vector3.zero;
		tweenPos.to = new Vector3(0, 70, 0);
		tweenPos.duration = 1f;
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();

		//大小效果展示
		tweenScale.from = Vector3.one * 1.2f;
		tweenScale.to = Vector3.one * 0.5f;
		tweenScale.duration = 0.6f;
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();

		//透明和笑脸的展示
		tweenAlpha.from = 1;
		tweenAlpha.to = 0.1f;
		tweenAlpha.duration = 1f;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
	}

	protected override void SetLabelContent(string content)
	{
		if (this.label != null)
		{
			// For 35 the text reads +35.
			this.label.text = "+"+content;
		}
	}
}
