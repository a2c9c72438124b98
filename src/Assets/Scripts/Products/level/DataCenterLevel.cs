/*
 * Holds the client's level progress: passed level IDs, passed battle-tower IDs decoded from two
 * bitsets, and a per-map archive table from the server. It also records which chapter list, normal
 * or activity, is selected and whether the single flag is set. Setters replace this state
 * wholesale from network or config data. The query methods answer chapter completion and
 * first-pass reward checks from passLevelList and passTowerLevel.
 */
using System.Collections.Generic;
using NetIOLayer;

public class DataCenterLevel : SingletonObject<DataCenterLevel>
{
    public ConfigLevel mapLevelInfo;
    public ConfigLevelScene mapLevelSceneInfo;
    public ValueDelegate<int> selectedLevelID = new ValueDelegate<int>();

    private Dictionary<int, int> mapArchiveList = new Dictionary<int, int>();
    public List<int> passLevelList = new List<int>();
    public List<int> passTowerLevel = new List<int>();

    private bool mIsSingle = true;

    /// <summary>
    /// Unknown map IDs return 0, so a stored value of 0 and a missing entry look the same to
    /// callers.
    /// </summary>
    public int GetMapArchiveLevelPartId(int id)
    {
        if (false == mapArchiveList.ContainsKey(id))
        {
            return 0;
        }
        int levelPartId = 0;
        mapArchiveList.TryGetValue(id, out levelPartId);
        return levelPartId;
    }

    public void SetMapArchiveList(IntMap stIntMap)
    {
        // Cleared first so the table mirrors only the latest IntMap; Dictionary.Add throws if the
        // map repeats a key.
        mapArchiveList.Clear();
        foreach (IntKeyValuePair stPair in stIntMap.data)
        {
            mapArchiveList.Add(stPair.key, stPair.value);
        }
    }

    /// <summary>
    /// 可以通过判断是否章节内所有关卡都已经通关的方式
    /// 这种接口只会被表现层呈现调用，因此不会导致范围的不确定性
    /// </summary>
    public bool IsChapterCompleted(ConfigChapter chapter)
    {
        // A chapter with no single_fight table counts as not completed, while one with an empty
        // table counts as completed because the loop never runs.
        if (null == chapter)
        {
            return false;
        }
        if (null == chapter.single_fight)
        {
            return false;
        }
        foreach (StringVariable obj in chapter.single_fight.values.Values)
        {
            if (false == passLevelList.Contains(obj.intValue))
            {
                return false;
            }
        }
        return true;
    }

    #region Activity

    public int openChapterID;
    private TConfigList<ConfigChapter> mSelectedChapterList;
    private bool mIsActivity;

    #endregion

    /// <summary>
    /// Rebuilds passTowerLevel from config. Towers with firstPassResetable equal to 1 test their
    /// firstPassBitset bit in the first bitset, and all others test it in the second. Example: a
    /// tower with firstPassBitset 3 and firstPassResetable 1 is added when Int32TestBit reports bit
    /// 3 of towerPassBitset0031Clear.
    /// </summary>
    public void SetPassTowerLevel(int towerPassBitset0031Clear, int towerPassBitset0031Const)
    {
        passTowerLevel.Clear();
        Config.Get().battle_tower.Foreach(delegate(ConfigBattleTower v)
        {
            if (1 == v.firstPassResetable)
            {
                if (ProtocolHelper.Int32TestBit(towerPassBitset0031Clear, v.firstPassBitset))
                {
                    passTowerLevel.Add(v.id);
                }
            }
            else
            {
                if (ProtocolHelper.Int32TestBit(towerPassBitset0031Const, v.firstPassBitset))
                {
                    passTowerLevel.Add(v.id);
                }
            }
        });
    }

    #region 活动

    public TConfigList<ConfigChapter> GetSelectedChapterList()
    {
        // Falls back to the normal chapter config until one of the Set*ChapterList methods has
        // run.
        if (mSelectedChapterList != null)
        {
            return mSelectedChapterList;
        }

        return Config.Get().chapter;
    }

    public string GetSelectedTitle()
    {
        if (mIsActivity)
        {
            return "活动";
        }

        return "章节选择";
    }

    private void SetSelectedChapterList(TConfigList<ConfigChapter> chapterList)
    {
        mSelectedChapterList = chapterList;
    }

    /// <summary>
    /// Both setters assign all three fields together, so IsActivity, IsSingle and the selected list
    /// always come from the same call.
    /// </summary>
    public void SetActivityChapterList(bool isSingle)
    {
        mIsActivity = true;
        mIsSingle = isSingle;
        SetSelectedChapterList(Config.Get().chapter_activity);
    }

    public void SetNormalChapterList(bool isSingle)
    {
        mIsActivity = false;
        mIsSingle = isSingle;
        SetSelectedChapterList(Config.Get().chapter);
    }

    public bool IsSingle()
    {
        return mIsSingle;
    }

    public bool IsActivity()
    {
        return mIsActivity;
    }

    #endregion

    public bool AlreadyGetFirstPassReward(ConfigLevel levelInfo)
    {
        if (null == levelInfo)
        {
            return false;
        }

        // Battle-tower maps are checked through their tower entry, so the ID looked up in
        // passTowerLevel is the tower ID, not the level ID. A level with no matching tower reports
        // false.
        if (levelInfo.IsBattleTowerCopyMap())
        {
            ConfigBattleTower battletower = Config.Get().battle_tower.GetBattleTowerByLevelId(levelInfo.id);
            return null != battletower && passTowerLevel.Contains(battletower.id);
        }
        else
        {
            return passLevelList.Contains(levelInfo.id);
        }
    }

    public bool IsGuideLevel()
    {
        return null != mapLevelInfo && mapLevelInfo.IsGuideLevel();
    }
}
