/*
 * Drives one level node on the level-select map. It stores a plain level and optionally a
 * battle-tower entry. Each frame it switches between a boss node, a current node and a normal
 * node, graying and marking the node by its lock and pass state. A click either reports the locked
 * state or asks the UI to go to the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleLevelSelectItem : MonoBehaviour
{
	public UILabel indexLabel;
	public UILabel nameLabel;
	public UISprite selected;
	public GameObject curNode;
	public GameObject normalNode;
	public UISprite normalPassed;
	public UISprite normalUnPassed;
	public UISprite normalPassedFlag;
	public GameObject bossNode;
	public UISprite bossPassed;
	public UISprite bossUnPassed;
	public UIWidget bossCurFlag;
	public UIWidget bossPassedFlag;
	public UIGraySpriteList graySpriteList;

	public GameObject curNodeEffects;
	public Animation curNodeAnim;

	private UIBattleLevelSelectWindow mWin;
	private ConfigLevel mLevelInfo;
	private ConfigBattleTower mBattleTowerInfo;
	private bool mIsSingle;
	private bool mIsEnd;
	private bool mIsShowCurrentFlag = false;

	public void ShowEffects() {
		curNodeEffects.gameObject.SetActive(true);
		curNodeAnim.enabled = true;
		curNodeAnim.Play();
	}

	public void HideEffects() {
		curNodeEffects.gameObject.SetActive(false);
		curNodeAnim.enabled = false;
	}

	/// <summary>
	/// When a tower entry is set, it takes precedence over the level's own state; IsCurrent and
	/// IsPassed follow the same rule.
	/// </summary>
	bool IsLocked() {
		if (mBattleTowerInfo != null) {
			return mBattleTowerInfo.IsLocked();
		}
		return mLevelInfo.IsLocked();
	}

	public bool IsCurrent()
	{
		if (mBattleTowerInfo != null) {
			return mBattleTowerInfo.IsCurrent();
		}

		// For plain levels, current means unlocked but not yet in the passed list, so more than
		// one level can count as current at once.
		return !IsLocked() && !(SingletonObject<DataCenterLevel>.Get().passLevelList.Contains(mLevelInfo.id));
	}

	bool IsPassed() {
		if (mBattleTowerInfo != null) {
			return mBattleTowerInfo.IsPassed();
		}

		return SingletonObject<DataCenterLevel>.Get().passLevelList.Contains(mLevelInfo.id);
	}

	public void SetCurrentFlag(bool f)
	{
		mIsShowCurrentFlag = f;
	}

	public void SetProperty(UIBattleLevelSelectWindow win, int index, ConfigLevel info, bool isSingle, bool isEnd)
	{
		mWin = win;
		name = info.id.ToString();
		mIsSingle = isSingle;
		mIsEnd = isEnd;

		mLevelInfo = info;
		if (mLevelInfo != null)
		{
			indexLabel.text = string.Format("{0}", index + 1);
			nameLabel.text = mLevelInfo.level_name;

			Update();
		}
	}

	/// <summary>
	/// The level-based overload refreshes immediately, and the tower entry is assigned afterwards.
	/// Tower-based lock and pass state therefore show from the next Update.
	/// </summary>
	public void SetProperty(UIBattleLevelSelectWindow win, int index, ConfigBattleTower info, bool isSingle, bool isEnd) {
		SetProperty(win, index, info.GetLevel(), isSingle, isEnd);
		this.mBattleTowerInfo = info;
	}

	/// <summary>
	/// Unity calls this every frame, and SetProperty also calls it directly. The last level of a
	/// single-mode chapter always uses the boss node. Otherwise the flag from SetCurrentFlag picks
	/// the current node over the normal node.
	/// </summary>
	void Update()
	{
		if (mLevelInfo != null) {
			graySpriteList.SetGray(IsLocked());

			if (mIsSingle && mIsEnd)
			{
				curNode.SetActive(false);
				normalNode.SetActive(false);
				bossNode.SetActive(true);
				bossCurFlag.gameObject.SetActive(mIsShowCurrentFlag);
				bossPassed.gameObject.SetActive(!IsLocked());
				bossUnPassed.gameObject.SetActive(IsLocked());
				bossPassedFlag.gameObject.SetActive(IsPassed());
			}
			else if (mIsShowCurrentFlag)
			{
				curNode.SetActive(true);
				normalNode.SetActive(false);
				bossNode.SetActive(false);
			}
			else 
			{
				curNode.SetActive(false);
				normalNode.SetActive(true);
				bossNode.SetActive(false);
				normalPassed.gameObject.SetActive(!IsLocked());
				normalUnPassed.gameObject.SetActive(IsLocked());
				normalPassedFlag.gameObject.SetActive(IsPassed());
			}
		}
	}

	private void OnClick()
	{
		if (IsLocked())
		{
			string msg = "关卡未解锁";

			// Single-fight levels get only the base locked message; other levels also name the
			// chapter that must be cleared.
			if (mLevelInfo != null && !mLevelInfo.IsSingleFight()) {
				msg = msg + ",需要通关第" + mLevelInfo.chapter.ToString() + "章";
			}
			SingletonObject<UI>.Get().ShowMsgNormal(msg);
		}
		else 
		{
			SingletonObject<UI>.Get().GoToLevel(mLevelInfo);
		}
	}
}
