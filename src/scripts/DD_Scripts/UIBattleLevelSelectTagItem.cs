/*
 * Shows one chapter tab. SetProperty looks the chapter up in the selected chapter list and copies
 * its name onto both the normal and the highlighted label. A click asks the select window to show
 * that chapter, and OnSelectTag toggles which of the two label nodes is visible.
 */
using UnityEngine;

public class UIBattleLevelSelectTagItem : MonoBehaviour
{
	public GameObject node;
	public GameObject curNode;

	public UILabel nodeLabel;
	public UILabel curNodeLabel;

	public ConfigChapter mChapterInfo;

	private UIBattleLevelSelectWindow mSelectWindow;

	public ConfigChapter GetChapterInfo()
	{
		return mChapterInfo;
	}

	public void SetProperty(UIBattleLevelSelectWindow selectWindow, int chapterIndex)
	{
		mSelectWindow = selectWindow;
		{
			mChapterInfo = SingletonObject<DataCenterLevel>.Get().GetSelectedChapterList().Find(chapterIndex);
			if (mChapterInfo != null)
			{
				nodeLabel.text = mChapterInfo.name;
				curNodeLabel.text = mChapterInfo.name;
			}
		}
	}

	public void OnClick()
	{
		if (mSelectWindow != null && mChapterInfo != null)
		{
			mSelectWindow.ShowChapter(mChapterInfo.id);
		}
	}

	public void OnSelectTag(bool select)
	{
		node.gameObject.SetActive(!select);
		curNode.gameObject.SetActive(select);
	}
}
