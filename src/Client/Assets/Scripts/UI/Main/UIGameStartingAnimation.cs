/*
 * Plays the opening story text. On show it loads lines from the story_board config and fades them
 * in as pages of up to three lines, keeping the last line for a final page of its own, then hides.
 * Hiding shows the nickname window and passes the GameStartingMovie guide point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGameStartingAnimation : UIWindow
{
    public UITableSlot tableSlot;
    private List<string> mMsgList = new List<string>();

    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        this.LoadMsg();
        StartCoroutine(CoShow());
    }

    protected override async void OnHideFinished()
    {
        base.OnHideFinished();

        await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIMainInitialNicknameWindow);

        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.GameStartingMovie);
    }

    private void LoadMsg()
    {
        mMsgList.Clear();

        // Lines are split on newline and empty ones are dropped; if the asset fails to load, the
        // list stays empty.
        var textAsset = ResLoader.LoadText("Configs", "story_board");
        if (textAsset != null)
        {
           var strList = textAsset.text.Split('\n');
           foreach (var str in strList)
            {
                if (!string.IsNullOrEmpty(str))
                {
                   mMsgList.Add(str);
                }
            }
        }
    }

    void PopMsgList(List<string> msgList)
    {
        msgList.Clear();

        // Stops while one line remains, so the final line is left for the end page. Example: 5
        // lines give a page of 3, a page of 1, and then the last line.
        while (mMsgList.Count > 1 && msgList.Count < 3)
        {
            msgList.Add(mMsgList[0]);
            mMsgList.RemoveAt(0);
        }
    }

    IEnumerator CoShow()
    {
        yield return new WaitForEndOfFrame();

        // FirstStartVersion is written only once, so the first-start action point is sent only on
        // the first run.
        if (!PlayerPrefs.HasKey("FirstStartVersion"))
        {
            PlayerPrefs.SetString("FirstStartVersion", Util.GetVersion());
            Net.Get().SendCG_ActionPoint_Msg(EClientPoint.首次启动游戏);
        }

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家触发黑幕剧情);

        List<string> msgList = new List<string>();
        while (mMsgList.Count > 1)
        {
            this.PopMsgList(msgList);
            yield return StartCoroutine(CoLabelList(msgList, false));
        }

        // The end page uses mMsgList itself, which holds the last line, or nothing if the config
        // had none.
        yield return StartCoroutine(CoLabelList(mMsgList, true));
        this.Hide();
        yield break;
    }

    IEnumerator CoLabelList(List<string> msgList, bool isEnd)
    {
        tableSlot.Clear();

        List<UILabel> labelList = new List<UILabel>();
        foreach (var msg in msgList)
        {
            UILabel label = tableSlot.LoadPrefab<UILabel>();
            if (label != null)
            {
                label.text = msg;
                label.alpha = 0;

                if (isEnd)
                {
                    label.height = 80;
                }

                labelList.Add(label);
            }
        }

        // Each label fades in over 2 seconds and the next one starts 4 seconds later. A 2-second
        // pause and a 1-second fade-out of all labels follow, so a three-line page takes 12 + 2 +
        // 1 = 15 seconds.
        float showTime = 2.0f;
        foreach (UILabel label in labelList)
        {
            TweenAlpha.Begin(label.gameObject, showTime, 1, 0);
            yield return new WaitForSeconds(showTime + 2.0f);
        }

        // 最后2秒间隔
        yield return new WaitForSeconds(2.0f);

        float fadeTime = 1f;
        foreach (UILabel label in labelList)
        {
            TweenAlpha.Begin(label.gameObject, fadeTime, 0, 0);
        }
        yield return new WaitForSeconds(fadeTime);
    }
}
