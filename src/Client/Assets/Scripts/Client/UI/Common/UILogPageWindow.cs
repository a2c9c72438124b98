/*
 * Pages through one static list of messages shared by every instance. AddMsg appends from
 * anywhere, showing the window jumps back to the first message, and Prev and Next step through the
 * list with clamping.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILogPageWindow : UIWindow
{
    private static List<string> s_MsgList = new List<string>();
    public UILabel labelMsg;
    int mMsgIndex;

    public static void AddMsg(string msg)
    {
        s_MsgList.Add(msg);
    }

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        mMsgIndex = 0;
        SetMsg(mMsgIndex);
    }

    public void OnPrev()
    {
        mMsgIndex--;
        if(mMsgIndex < 0)
        {
            mMsgIndex = 0;
        }
        SetMsg(mMsgIndex);
    }

    public void OnNext()
    {
        mMsgIndex++;
        if (mMsgIndex >= s_MsgList.Count)
        {
            mMsgIndex = s_MsgList.Count - 1;
        }
        SetMsg(mMsgIndex);
    }

    /// <summary>
    /// Out-of-range indices are ignored. With an empty list, OnNext clamps the index to -1, so the
    /// label keeps its old text.
    /// </summary>
    void SetMsg(int i)
    {
        if(i >=0 && i < s_MsgList.Count)
        {
            labelMsg.text = s_MsgList[i];
        }
    }
}
