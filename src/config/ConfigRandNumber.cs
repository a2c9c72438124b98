/*
 * Loads a tab-separated text table of integers in which each column is a separate number sequence.
 * Sequences and numbers are handed out with wraparound indexing. Only LoadText fills data; the
 * other IConfigList methods here do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 从文本表格读取数据
/// 
/// 
/// 表格的行数与配置的减少，其中"随机"一行需要根据战斗
/// 的次数来用 + 号叠加，
/// </summary>
public class ConfigRandNumber : IConfigList
{
    /// <summary>
    /// 表格的列数也是"随机数"数据的组数
    /// </summary>
    List<ConfigRandNumberSubGroup> mGroups = new List<ConfigRandNumberSubGroup>();

    public void LoadText(string name)
    {
        TextAsset text = ResLoader.LoadText("Configs", name);
        if (text != null)
        {
            string[] rows = text.text.Split('\n');
            foreach (string row in rows)
            {
                string[] numbers = row.Split('\t');
                // Only rows with exactly 13 cells are read, and all other rows are skipped.
                if (numbers.Length == 13)
                {
                    // Groups are created on the first qualifying row only, and later rows reuse
                    // them.
                    this.AllocGroups(numbers.Length);
                    for (int i = 0; i < numbers.Length; i++)
                    {
                        // Empty cells are skipped, so columns can end up with different lengths. A
                        // non-numeric cell makes int.Parse throw.
                        if (!string.IsNullOrEmpty(numbers[i]))
                        {
                            int number = int.Parse(numbers[i]);
                            this.mGroups[i].numberList.Add(number);
                        }
                    }
                }
            }
        }

        // Logs the first group's count and the number of groups. This needs at least one
        // qualifying row, since mGroups is otherwise empty.
        Debug.Log(string.Format("{0} {1}", this.mGroups[0].numberList.Count, this.mGroups.Count));
    }

    public void Unload()
    {

    }

    private void AllocGroups(int n)
    {
        if (this.mGroups.Count == 0)
        {
            for (int i = 0; i < n; i++)
            {
                this.mGroups.Add(new ConfigRandNumberSubGroup());
            }
        }
    }

    public ConfigRandNumberSubGroup GetGroup(int i)
    {
        // The group index wraps: with 13 groups, GetGroup(15) returns group 2.
        return this.mGroups[i % this.mGroups.Count];
    }

    /// <summary>
    /// Save data as binary.
    /// </summary>
    /// <param name="name"></param>
    public void BinaryWrite(string name)
    {
    }

    public void BinaryRead(TextAsset text)
    {
    }

    public void LoadContent(string path, string content)
    {
    }

    public void LoadBinary(string path)
    {
    }

}

/// <summary>
/// 随机数列，用来判断是否需要随机一种情况
/// </summary>
public class ConfigRandNumberSubGroup
{
    /// <summary>
    /// 随机数列
    /// </summary>
    public List<int> numberList = new List<int>();

    public int GetNumber(int index)
    {
        // The index wraps over the list: with 4 numbers, GetNumber(9) returns element 1. An empty
        // list gives a division by zero.
        return this.numberList[index % this.numberList.Count];
    }
};
