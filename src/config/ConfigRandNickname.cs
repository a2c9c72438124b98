/*
 * Holds nickname fragments, one per row, and a list that returns a random non-empty fragment. The
 * first GetPart call copies the non-empty parts into a cache once. Rows added to the table after
 * that call are not picked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ConfigRandNickname : ConfigRowAutoParse
{
    public string part;
}

public class ConfigRandNicknameList : TConfigList<ConfigRandNickname>
{
    /// <summary>
    /// 默认的名字
    /// </summary>
    private string mDefaultName = "DefaultName";

    System.Random mRand = new System.Random();

    List<string> mParts = new List<string>();

    /// <summary>
    /// 已经清除那些毫无用处的条目。
    /// </summary>
    private bool mEmptyCleared = false;

    /// <summary>
    /// 获得随机生成的名字段
    /// </summary>
    /// <returns></returns>
    public string GetPart()
    {
        // Runs once per list instance, and rows with a null or empty part are dropped.
        if (!this.mEmptyCleared)
        {
            foreach (ConfigRandNickname it in this.mTable)
            {
                if (!string.IsNullOrEmpty(it.part))
                {
                    this.mParts.Add(it.part);
                }
            }

            this.mEmptyCleared = true;
        }

        string name = string.Empty;
        if (this.mParts.Count > 0)
        {
            // Next's upper bound is exclusive, so any index from 0 to Count - 1 can be picked.
            name = this.mParts[mRand.Next(0, this.mParts.Count)];
        }
        else
        {
            // With no usable parts, every call returns "DefaultName".
            name = this.mDefaultName;
        }

        return name;
    }
};
