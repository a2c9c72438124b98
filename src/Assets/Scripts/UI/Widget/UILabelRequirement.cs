/*
 * Shows a "have/need" requirement on a label using [hex]...[-] color markup. The current value
 * takes the failed color when it is below the need. The prefix and need always use the success
 * color cached in Awake, e.g. 3 of 5 gives prefix, then a failed-colored 3, then "/5".
 */
using UnityEngine;

public class UILabelRequirement : MonoBehaviour 
{
	UILabel mLabel;
	Color mBaseColor;

	void Awake()
	{
		mLabel = GetComponent<UILabel>();
		mBaseColor = SingletonObject<ColorMgr>.Get().requirementSuccess;
		mLabel.color = Color.white;
	}

	protected void SetValue(int curValue, int needValue, string prefix)
	{
		if (mLabel == null)
		{
			// SetValue can run before Awake has set up the label, so it initializes here on
			// demand.
			Awake ();
		}
		Color color = SingletonObject<ColorMgr>.Get().requirementSuccess;
		if ( curValue < needValue )
		{
			color = SingletonObject<ColorMgr>.Get().requirementFailed;
		}
		string prefixString = string.Format ("[{0}]{1}[-]", Util.ColorToHex(mBaseColor), prefix);
		if (mLabel != null) {
			mLabel.text = string.Format ("{4}[{0}]{1}[-][{2}]/{3}[-]", Util.ColorToHex (color), curValue, Util.ColorToHex (mBaseColor), needValue, prefixString);
		}
	}
}
