/*
 * Fills one team result row with a name, percentage, slider and value, fades it in by rank, and
 * opens the report window for its id.
 */
using NetIOLayer;
using UnityEngine;

public class UIBattleFinalContentTeamItem : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelPercent;
	public UISlider sliderPercent;
	public UILabel labelValue;
	public UIWidget content;

	private int mID;
	
	public void SetProperty (int id, string name, float value, float maxValue, int i)
	{
		mID = id;
		// For example, 30 of 120 gives 0.25, which shows as "25.0%" and sets the slider to a
		// quarter.
		float percent = value / maxValue;
		labelName.text = name;
		labelPercent.text = string.Format("{0:N1}%", percent * 100f);
		sliderPercent.value = percent;
		labelValue.text = value.ToString("f0");
		content.alpha = 0;
		// Each row starts fading 0.2 s after the row before it: rank 2 starts at 0.4 s and fades
		// over 0.2 s.
		TweenAlpha.Begin(content.gameObject, 0.2f, 1, i * 0.2f);
	}

	public async void OnReportPlayer()
	{
		// -1 is the default id of an entry in UIBattleFinalContentTeam, so such rows open no
		// report.
		if (mID == -1)
		{
			return;
		}
		var window = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIReportPlayerWindow);
		if (window != null)
		{
			window.CallFunc("SetReportID", mID);
			window.Show();
		}
	}
}
