/*
 * Lists the entries in DataCenter.logList and filters them by level. Every toggle change rebuilds
 * the table with one UILogItem per passing entry, and each item colors itself by level. Clicking
 * an item shows its stack trace in the shared detail panel and highlights it through curItem,
 * which restores the color of the previously selected item.
 */
using UnityEngine;

public class UILogItem : MonoBehaviour
{
    public UILabel labelMsg;
    UILogWindow mWin;
    DataLog mData;
    public DataLog data
    {
        get { return mData; }
    }
    
    public void SetProperty(UILogWindow win, DataLog log)
    {
        mWin = win;
        mData = log;
        labelMsg.text = log.condition;
        SetDefaultColor();
    }

    /// <summary>
    /// Error and Exception are red, Log is green and Warning is yellow. Any other type leaves the
    /// current color unchanged.
    /// </summary>
    public void SetDefaultColor()
    {
        if(mData.type == LogType.Error)
        {
            labelMsg.color = Color.red;
        }
        else if (mData.type == LogType.Exception)
        {
            labelMsg.color = Color.red;
        }
        else if (mData.type == LogType.Log)
        {
            labelMsg.color = Color.green;
        }
        else if (mData.type == LogType.Warning)
        {
            labelMsg.color = Color.yellow;
        }
    }

    /// <summary>
    /// Puts this entry's stack trace into the window's detail panel, opens the panel and makes this
    /// item the highlighted one.
    /// </summary>
    void OnClick()
    {
        mWin.detailLabel.text = mData.stackTrace;
        mWin.detailNode.SetActive(true);
        mWin.curItem = this;
    }
}

public class UILogWindow : UIWindow
{
    public UIToggle toggleLog;
    public UIToggle toggleWarning;
    public UIToggle toggleError;
    public UIToggle toggleException;
    public UITableSlot slot;
    public GameObject detailNode;
    public UILabel detailLabel;
    UILogItem mCurItem;
    /// <summary>
    /// Null and the already-selected item are ignored. Otherwise the old item gets its level color
    /// back before the new one turns magenta, so this setter keeps a single highlight.
    /// </summary>
    public UILogItem curItem
    {
        get { return mCurItem; }
        set
        {
            if (value == null || value == mCurItem)
                return;
            if(mCurItem != null)
            {
                mCurItem.SetDefaultColor();
            }
            mCurItem = value;
            mCurItem.labelMsg.color = Color.magenta;
        }
    }

    bool mShowLog = true;
    bool mShowWarning = true;
    bool mShowError = true;
    bool mShowException = true;

    /// <summary>
    /// Reads all four toggles before the first fill. Each handler also calls SyncData, so the table
    /// is rebuilt five times here, and only the last pass sees every filter.
    /// </summary>
    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        OnLogValueChanged();
        OnWarningValueChanged();
        OnErrorValueChanged();
        OnExceptionValueChanged();
        SyncData();
    }

    /// <summary>
    /// Rebuilds from the full stored history, so a filter change also applies to entries logged
    /// earlier.
    /// </summary>
    void SyncData()
    {
        slot.Clear();
        slot.Reset();
        foreach (var v in DataCenter.logList)
        {
            AddLog(v);
        }
    }

    /// <summary>
    /// Entries are skipped only when their level's toggle is off. Types other than these four
    /// always pass.
    /// </summary>
    public void AddLog(DataLog log)
    {
        if (log.type == LogType.Log && !mShowLog)
            return;
        if (log.type == LogType.Warning && !mShowWarning)
            return;
        if (log.type == LogType.Error && !mShowError)
            return;
        if (log.type == LogType.Exception && !mShowException)
            return;

        // If LoadPrefab returns null, the entry is skipped.
        UILogItem logItem = slot.LoadPrefab<UILogItem>();
        if (logItem != null)
        {
            logItem.SetProperty(this, log);
        }
    }

    /// <summary>
    /// OnAll and OnError both just rebuild with the current toggle states; neither one changes a
    /// filter.
    /// </summary>
    public void OnAll()
    {
        SyncData();
    }

    public void OnError()
    {
        SyncData();
    }

    public void OnDetail()
    {
        detailNode.SetActive(true);
    }

    public void OnDetailClose()
    {
        detailNode.SetActive(false);
    }

    public void OnLogValueChanged()
    {
        mShowLog = toggleLog.value;
        SyncData();
    }

    public void OnWarningValueChanged()
    {
        mShowWarning = toggleWarning.value;
        SyncData();
    }

    public void OnErrorValueChanged()
    {
        mShowError = toggleError.value;
        SyncData();
    }

    public void OnExceptionValueChanged()
    {
        mShowException = toggleException.value;
        SyncData();
    }
}
