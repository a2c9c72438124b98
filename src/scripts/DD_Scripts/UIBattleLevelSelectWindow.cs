/*
 * Builds the level-select window's chapter strip and keeps it in step with what the player scrolls
 * to. On show it reloads one chapter prefab per id from the first to the last opened chapter,
 * applies single or multiple mode, jumps to a start chapter and starts a polling coroutine. That
 * coroutine adopts the centered chapter as current. Chapter ids map to list positions by
 * subtracting mFromChapterIndex, the first opened id.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleLevelSelectWindow : UIWindow
{
	public UILabel labelChapterName;
	public UIPanel chaptersPanel;
	public UITableSlot tableSlot;
	public UICenterOnChild centerOnChild;

	public UIButton btnMoveLeft;
	public UIButton btnMoveRight;
	public UIButton backBtn;
	private List<UIBattleLevelSelectChapter> mChapters = new List<UIBattleLevelSelectChapter>();
	private UIBattleLevelSelectChapter mCurChapter;
	private bool mIsActivity;
	private bool mIsSingle = true;
	private int mFromChapterIndex;

	protected override void OnShowFinished()
	{
		base.OnShowFinished();
		centerOnChild.enabled = false;

		mCurChapter = null;
		tableSlot.Clear();
		mChapters.Clear();
		tableSlot.Reset();

		mFromChapterIndex = -1;
		int toChapter = -1;
		backBtn.gameObject.SetActive(true);
		// Records the first and last opened chapter ids in list order, and hides the back button
		// when the chapter named by openChapterID is a battle-tower chapter.
		SingletonObject<DataCenterLevel>.Get().GetSelectedChapterList().Foreach(delegate(ConfigChapter chapter)
		{
			if (chapter.IsChapterOpened()) {
				if (mFromChapterIndex == -1) {
					mFromChapterIndex = chapter.chapter_id;
				}
				toChapter = chapter.chapter_id;

				if (SingletonObject<DataCenterLevel>.Get().openChapterID == chapter.chapter_id) {
					backBtn.gameObject.SetActive(!chapter.IsBattleTowerChapter());
				}
			}
		});
		
		// Every id in the range is loaded, unopened ones included, so positions stay contiguous
		// for the id-minus-first lookup. For example, opened ids 3 and 5 put ids 3, 4 and 5 at
		// positions 0, 1 and 2.
		if (mChapters.Count == 0) {
			for (int i = mFromChapterIndex; i <= toChapter; ++i)
			{
				LoadChapter(i);
			}
		}

		mIsActivity = SingletonObject<DataCenterLevel>.Get().IsActivity();
		mIsSingle = SingletonObject<DataCenterLevel>.Get().IsSingle();

		ShowNormalChapters(mIsSingle);
	}

	public void ShowNormalChapters(bool isSingle)
	{
		foreach (var chapter in mChapters)
		{
			if (isSingle)
			{
				chapter.OnSingle();
			}
			else
			{
				chapter.OnMultiple();
			}
		}

		OpenChapter();

		StartCoroutine(CoUpdate());
	}

	void OnCenterChildFinished()
	{
		foreach (var chapter in mChapters)
		{
			if (centerOnChild.centeredObject == chapter.gameObject)
			{
				return;
			}
		}
	}

	private UIBattleLevelSelectChapter FindCurrentChapter()
	{
		foreach (var chapter in mChapters)
		{
			if (chapter.IsCurrent())
			{
				return chapter;
			}
		}
		return null;
	}

	private void LoadChapter(int chapterIndex)
	{
		var item = tableSlot.LoadPrefab<UIBattleLevelSelectChapter>();
		if (item != null)
		{
			item.SetProperty(this, chapterIndex);
			mChapters.Add(item);
		}
	}

	private void SetCurrentItem()
	{
		UIBattleLevelSelectChapter curChapter = FindCurrentChapter();
		if (curChapter != null)
		{
			UIBattleLevelSelectItem n = curChapter.FindCurrentItem();
			if (n != null)
				n.SetCurrentFlag(true);
		}
	}

	private void OpenChapter()
	{
		tableSlot.Reposition();

		SetCurrentItem();

		// Start chapter priority runs in this order. First comes a pending openChapterID, which is
		// reset to 0 so it applies once. Next is the chapter holding a current level. Then, if a
		// level is selected, that level's chapter. Otherwise the first opened chapter is used.
		if (SingletonObject<DataCenterLevel>.Get().openChapterID > 0) {
			ShowChapterImmediate(SingletonObject<DataCenterLevel>.Get().openChapterID);
			SingletonObject<DataCenterLevel>.Get().openChapterID = 0;
		}
		else {
			UIBattleLevelSelectChapter curChapter = FindCurrentChapter();
			if (curChapter != null) {
				ShowChapterImmediate(curChapter.GetChapterInfo().chapter_id);
			}
			else {
				if (SingletonObject<DataCenterLevel>.Get().selectedLevelID.value > 0) {
					ConfigLevel curLevelInfo = SingletonObject<Config>.Get().level.Find(SingletonObject<DataCenterLevel>.Get().selectedLevelID.value);
					if (curLevelInfo != null) {
						ShowChapterImmediate(curLevelInfo.chapter);
					}
				}
				else {
					ShowChapterImmediate(mFromChapterIndex);
				}
			}
		}
	}

	/// <summary>
	/// Centering, disabled in OnShowFinished, is turned on after one second. From then on, every
	/// half second the loop adopts the centered chapter and refreshes the move buttons.
	/// </summary>
	private System.Collections.IEnumerator CoUpdate()
	{
		yield return new WaitForSeconds(1.0f);
		centerOnChild.enabled = true;
		while (true)
		{
			UIBattleLevelSelectChapter centerChapter = null;

			if (centerOnChild.centeredObject != null) {
				foreach (var chapter in mChapters) {
					if (centerOnChild.centeredObject == chapter.gameObject) {
						centerChapter = chapter;
						break;
					}
				}
			}

			if (mCurChapter != centerChapter && centerChapter != null)
			{
				SetCurChapter(centerChapter);
			}

			UpdateMoveButtons();

			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Hides the previous chapter's effects and centers the new one. Content stays active only for
	/// chapters within one index of it, so current 4 keeps 3, 4 and 5 active.
	/// </summary>
	private void SetCurChapter(UIBattleLevelSelectChapter centerChapter) 
	{
		if (mCurChapter != null) 
		{
			mCurChapter.HideEffects();
		}
		mCurChapter = centerChapter;
		mCurChapter.OnChapterCenter();

		for (int i = 0; i < mChapters.Count; ++i)
		{
			UIBattleLevelSelectChapter chapter = mChapters[i];
			chapter.content.gameObject.SetActive(Mathf.Abs(mCurChapter.GetChapterIndex() - chapter.GetChapterIndex()) <= 1);
		}
	}

	/// <summary>
	/// Both buttons stay hidden for activity chapters. Left needs an index above 1; right needs an
	/// index below the last loaded chapter's.
	/// </summary>
	private void UpdateMoveButtons()
	{
		if (mCurChapter != null && mChapters.Count > 0)
		{
			btnMoveLeft.gameObject.SetActive(!mCurChapter.GetChapterInfo().IsActivityChapter() && mCurChapter.GetChapterIndex() > 1);
			btnMoveRight.gameObject.SetActive(!mCurChapter.GetChapterInfo().IsActivityChapter() && mCurChapter.GetChapterIndex() < mChapters[mChapters.Count - 1].GetChapterIndex());
		}
	}

	public void ShowChapter(int chapterIndex)
	{
		// Converts the chapter id to its list position, and out-of-range ids are ignored. This
		// method scrolls through centering, while ShowChapterImmediate moves the panel directly.
		int findIndex = chapterIndex - mFromChapterIndex;
		if (findIndex >= 0 && findIndex < mChapters.Count)
		{
			centerOnChild.CenterOn(mChapters[findIndex].transform);
		}
	}

	public void ShowChapterImmediate(int chapterIndex)
	{
		int findIndex = chapterIndex - mFromChapterIndex;
		if (findIndex >= 0 && findIndex < mChapters.Count)
		{
			var chapter = mChapters[findIndex];
			SetCurChapter(chapter);

			// Uses the content width as the stride: position 2 with width 1000 gives clip offset
			// 2000 and panel x -2000.
			float chapterWidth = chapter.content.width;
			chaptersPanel.clipOffset = new Vector3(chapterWidth * findIndex, 0, 0);
			chaptersPanel.transform.localPosition = -chaptersPanel.clipOffset;
		}
		UpdateMoveButtons();
	}

	public void SetHorizontalMoveBtnsActive(bool f) 
	{
		btnMoveLeft.gameObject.SetActive(f);
		btnMoveRight.gameObject.SetActive(f);
	}

	public void OnMoveLeft()
	{
		if (mCurChapter != null && mCurChapter.GetChapterIndex() > 1)
		{
			ShowChapter(mCurChapter.GetChapterIndex() - 1);
		}
	}

	public void OnMoveRight()
	{
		if (mCurChapter != null && mCurChapter.GetChapterIndex() < mChapters.Count)
		{
			ShowChapter(mCurChapter.GetChapterIndex() + 1);
		}
	}

	/// <summary>
	/// Restores the normal or activity chapter list in the mode captured on show. Chapter effects
	/// are hidden only after the chapter list window has loaded.
	/// </summary>
	public async void OnBack()
	{
		SingletonObject<UI>.Get().HideWindow(EWindow.UIBattleLevelSelectWindow);

		if (mIsActivity)
		{
			SingletonObject<DataCenterLevel>.Get().SetActivityChapterList(mIsSingle);
		}
		else
		{
			SingletonObject<DataCenterLevel>.Get().SetNormalChapterList(mIsSingle);
		}
		await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIBattleChapterListWindow);

		HideAllChapterEffects();
	}

	public void OnClose()
	{
		SingletonObject<UI>.Get().HideWindow(EWindow.UIBattleLevelSelectWindow);
		SingletonObject<UI>.Get().HideWindow(EWindow.UIBattleChapterListWindow);

		HideAllChapterEffects();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		HideAllChapterEffects();
	}

	public void HideAllChapterEffects() {
		foreach (var chapter in mChapters) {
			chapter.HideEffects();
		}
	}

	/// <summary>
	/// Scans the chapters in order, then each chapter's single_fight entries. Returns the first
	/// level that is visible, has mOnlyUseSkinId 0, is unlocked and is not passed, or null if none
	/// matches.
	/// </summary>
	public static ConfigLevel FindCurLevel()
	{
		TConfigList<ConfigChapter> chapters = SingletonObject<DataCenterLevel>.Get().GetSelectedChapterList();
		for (int i = 0; i < chapters.count; ++i)
		{
			ConfigChapter chapter = chapters.GetValue(i);
			foreach (var kv in chapter.single_fight.values)
			{
				ConfigLevel levelInfo = SingletonObject<Config>.Get().level.Find(kv.Value.intValue);
				if (levelInfo != null
					&& levelInfo.IsVisible() && (levelInfo.mOnlyUseSkinId == 0) 
					&& !levelInfo.IsLocked()
					&& !(SingletonObject<DataCenterLevel>.Get().passLevelList.Contains(levelInfo.id)))
				{
					return levelInfo;
				}
			}
		}
		return null;
	}
}
