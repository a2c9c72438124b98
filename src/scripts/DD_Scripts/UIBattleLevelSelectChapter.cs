/*
 * Builds one chapter page of the battle level selection window. SetProperty must run first: it
 * stores the window and looks up the chapter config, and for tower chapters it also subscribes to
 * hall-data changes. OnSingle and OnMultiple then rebuild the page through ShowChapter.
 * ShowChapter destroys the old nodes, gathers towers or levels, and loads a Bezier path when there
 * is more than one node. It then spaces the new nodes evenly along that path. The effect toggles
 * act on whichever node reports itself as current, and OnDisable removes the tower subscription.
 */
using System.Collections.Generic;
using BezierSolution;
using DG.Tweening;
using NetIOLayer;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using System;

public class UIBattleLevelSelectChapter : MonoBehaviour
{
	public UIWidget content;
	public GameObject nodePrefab;
	public UIIcon bgIcon;

	public UILabel towerLevelLabel;

	public UIButton pickTowerDailyRewardBtn;
	public UIIcon pickTowerDailyRewardIcon;
	public GameObject pickTowerDailyRewardBackEfx;
	public GameObject pickTowerDailyRewardFrontEfx;

	public GameObject effectsBGTX;
	public GameObject effectsBGCX;
	public GameObject effectsCurTowerFloorTX;

	private UIBattleLevelSelectWindow mWindow;
	private BezierSpline mPath;
	private ConfigChapter mChapterInfo;
	private int mChapterIndex;
	/// <summary>
	/// Holds the item instances from the latest ShowChapter; they are destroyed and the list is
	/// cleared at the start of every rebuild.
	/// </summary>
	private List<UIBattleLevelSelectItem> mNodes = new List<UIBattleLevelSelectItem>();
	private bool mIsSingle = true;

	public ConfigChapter GetChapterInfo()
	{
		return mChapterInfo;
	}

	public int GetChapterIndex()
	{
		return mChapterIndex;
	}

	public void ShowEffects()
	{
		// Returns early until SetProperty has found a chapter; HideEffects has no such guard.
		if (mChapterInfo == null) {
			return;
		}
		if (mChapterInfo.IsBattleTowerChapter()) {
			effectsCurTowerFloorTX.gameObject.SetActive(true);
		}
		effectsBGCX.gameObject.SetActive(true);
		effectsBGTX.gameObject.SetActive(true);
		var curItem = FindCurrentItem();
		if (curItem != null)
			curItem.ShowEffects();
	}

	public void HideEffects()
	{
		effectsBGCX.gameObject.SetActive(false);
		effectsBGTX.gameObject.SetActive(false);
		effectsCurTowerFloorTX.gameObject.SetActive(false);
		var curItem = FindCurrentItem();
		if (curItem != null)
			curItem.HideEffects();
	}

	public void SetProperty(UIBattleLevelSelectWindow win, int chapterIndex)
	{
		mWindow = win;
		mChapterIndex = chapterIndex;
		{
			// A null result leaves the background and subscription untouched, and it makes
			// ShowChapter and OnChapterCenter skip their chapter work.
			mChapterInfo = SingletonObject<DataCenterLevel>.Get().GetSelectedChapterList().Find(chapterIndex);
			if (mChapterInfo != null)
			{
				bgIcon.SetMapIcon(mChapterInfo);

				if (mChapterInfo.IsBattleTowerChapter()) {
					// Any hall-data change re-runs OnSingle, so tower chapters rebuild in single
					// mode; OnDisable removes this callback under the same tower-chapter
					// condition.
					SingletonObject<DataCenterPlayerInfo>.Get().hallData.AddCB(OnTowerDataChanged);
				}
			}
		}
	}

	public void OnChapterCenter()
	{
		if (mChapterInfo != null) {
			if (mChapterInfo.EnableDisplayChapterIndex()) {
				// With mChapterIndex 3 the label reads 第3章, then a space and the chapter name.
				string name = string.Format("第{0}章 {1}", mChapterIndex, mChapterInfo.name);
				mWindow.labelChapterName.text = name;
			}
			else {
				mWindow.labelChapterName.text = mChapterInfo.name;
			}
		}
		content.gameObject.SetActive(true);
		ShowEffects();
	}

	public void OnClose()
	{
		HideEffects();
		mWindow.Hide();
	}

	public void OnSingle()
	{
		ShowChapter(true);
		// ShowChapter runs synchronously only up to its first await. When the path load does not
		// finish at once, this check sees the already cleared node list, and ShowChapter sets the
		// flag itself after placing nodes.
		if (IsCurrent())
		{
			var node = FindCurrentItem();
			if (node != null)
				node.SetCurrentFlag(true);
		}
	}

	public void OnMultiple()
	{
		ShowChapter(false);
	}

	public void OnPickTowerReward() {
		int maxPassId = SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.tower_max_pass_id;
		// A max pass id of 0 means no tower level is passed yet, so an error response is raised
		// locally and no request is sent.
		if (maxPassId == 0) {
			Net.Get().ProcessErrorResponse(EResponseCode.PassTowerLevelBeforeDailyPrize);
			return;
		}
		int tmNow = GateHelper.GetServerUTCTime();
		int tmLst = SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.tower_daily_prize_time;
		// Compares current server time with the last pick time; a pick earlier on the same day
		// blocks the request.
		bool isTheSameDay = ProtocolHelper.UTCTimeInTheSameDay((uint)tmNow, (uint)tmLst);
		if (isTheSameDay) {
			Net.Get().ProcessErrorResponse(EResponseCode.TowerDailyPrizeAlreadyPicked);
			return;
		}
		Net.Get().SendCG_PickTowerDailyPrize_Cmd();
	}

	void OnTowerDataChanged(PlayerFrontData prev, PlayerFrontData cur) {
		OnSingle();
	}

	/// <summary>
	/// Because this is async void, callers cannot wait for the new nodes to exist.
	/// </summary>
	async void ShowChapter(bool single)
	{
		if (mChapterInfo == null) {
			return; 
		}
		mIsSingle = single;

		foreach (UIBattleLevelSelectItem node in mNodes)
		{
			ResLoader.DestroyObject(node.gameObject);
		}
		mNodes.Clear();

		pickTowerDailyRewardBtn.gameObject.SetActive(false);
		towerLevelLabel.gameObject.SetActive(false);

		List <ConfigLevel> levelList = new List<ConfigLevel>();
		List<ConfigBattleTower> battleTowewList = new List<ConfigBattleTower>();

		if (mChapterInfo.IsBattleTowerChapter()) {

			pickTowerDailyRewardBtn.gameObject.SetActive(true);
			towerLevelLabel.gameObject.SetActive(true);

			// Only the current floor's towers are listed, and the floor label takes its number
			// from the first entry.
			battleTowewList = SingletonObject<Config>.Get().battle_tower.GetCurFloorOfTowers();
			if (battleTowewList.Count > 0) {
				towerLevelLabel.text = "第" + battleTowewList[0].floor + "层";
			}

			int tmNow = GateHelper.GetServerUTCTime();
			int tmLst = SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.tower_daily_prize_time;
			int maxPassId = SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.tower_max_pass_id;
			bool isTheSameDay = ProtocolHelper.UTCTimeInTheSameDay((uint)tmNow, (uint)tmLst);
			pickTowerDailyRewardIcon.SetBox(1, isTheSameDay);
			pickTowerDailyRewardIcon.FitSize();

			// The reward button's effects show only when some tower level is passed and today's
			// prize has not been picked.
			if (maxPassId == 0) {
				pickTowerDailyRewardBackEfx.SetActive(false);
				pickTowerDailyRewardFrontEfx.SetActive(false);
			} else {
				pickTowerDailyRewardBackEfx.SetActive(!isTheSameDay);
				pickTowerDailyRewardFrontEfx.SetActive(!isTheSameDay);	
			}
		}
		else if (single)
		{
			foreach (var kv in mChapterInfo.single_fight.values)
			{
				ConfigLevel levelInfo = SingletonObject<Config>.Get().level.Find(kv.Value.intValue);

				// Single-fight levels are filtered by IsOpenToday, while multi-battle levels below
				// are not.
				if (levelInfo != null && levelInfo.IsOpenToday())
				{
					levelList.Add(levelInfo);
				}
			}
		}
		else
		{
			foreach (var kv in mChapterInfo.multi_battle.values)
			{
				ConfigLevel levelInfo = SingletonObject<Config>.Get().level.Find(kv.Value.intValue);
				if (levelInfo != null)
				{
					levelList.Add(levelInfo);
				}
			}
		}

		// Only two or more nodes get a path. With a single node the path is removed and the node
		// sits at local zero.
		if (levelList.Count > 1 || battleTowewList.Count > 1)
		{
			await LoadPath(0);
		}
		else
		{
			RemovePath();
		}

		if (mChapterInfo.IsBattleTowerChapter()) {
			for (int i = 0, imax = battleTowewList.Count; i < imax; ++i) {
				var node = ResLoader.LoadInstance<UIBattleLevelSelectItem>(nodePrefab, content.transform);
				if (node != null)
				{
					// The last argument marks the final node in the list.
					node.SetProperty(mWindow, i, battleTowewList[i], single, i == (battleTowewList.Count - 1));
					mNodes.Add(node);
				}
			}
		} else {
			for (int i = 0, imax = levelList.Count; i < imax; ++i) {
				var node = ResLoader.LoadInstance<UIBattleLevelSelectItem>(nodePrefab, content.transform);
				if (node != null)
				{
					node.SetProperty(mWindow, i, levelList[i], single, i == (levelList.Count - 1));
					mNodes.Add(node);
				}
			}
		}

		// With 5 nodes the divisor is 4, giving t values 0, 0.25, 0.5, 0.75 and 1 from one spline
		// end to the other. With 1 node the divisor is 1, so t is 0.
		float speed = mNodes.Count > 1 ? mNodes.Count - 1 : 1;
		for (int i = 0; i < mNodes.Count; ++i)
		{
			var item = mNodes[i];
			var t = i / speed;
			if (mPath != null)
				item.transform.position = mPath.GetPoint(t);
			else
				item.transform.localPosition = Vector3.zero;
		}
		var curNode = FindCurrentItem();
		if (single && curNode != null)
			curNode.SetCurrentFlag(true);
		// Widget sorting runs after all nodes are placed.
		Util.SortWidgets(gameObject);
	}

	void RemovePath()
	{
		if (mPath != null)
		{
			ResLoader.DestroyObject(mPath.gameObject);
			mPath = null;
		}
	}

	async Task<bool> LoadPath(int i)
	{
		RemovePath();
		// The prefab name is "UIBattleLevelPath" plus the index, loaded from the window's resPath
		// under the content transform; ShowChapter always asks for index 0.
		mPath = await ResLoader.LoadFromAllAsync<BezierSpline>(mWindow.resPath, "UIBattleLevelPath" + i, content.transform);

		if (mPath != null)
		{
			mPath.Refresh();
		}
		// Returns true whether or not a spline was loaded.
		return true;
	}

	public bool IsCurrent()
	{
		foreach (var node in mNodes)
		{
			if (node.IsCurrent())
			{
				return true;
			}
		}
		return false;
	}

	public UIBattleLevelSelectItem FindCurrentItem()
	{
		foreach (var node in mNodes)
		{
			if (node.IsCurrent())
			{
				return node;
			}
		}
		return null;
	}

	void OnDisable() {
		if (mChapterInfo == null) {
			return;
		}
		if (!mChapterInfo.IsBattleTowerChapter()) {
			return;
		}
		SingletonObject<DataCenterPlayerInfo>.Get().hallData.RemoveCB(OnTowerDataChanged);
	}
}
