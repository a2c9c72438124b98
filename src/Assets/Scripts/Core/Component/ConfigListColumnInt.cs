/*
 * Holds one int column of a config table, loaded either from a binary asset or from a named CSV
 * column. The asset holds an Int32 count followed by that many Int32 values. FindIndex maps a
 * value to the row index where it first appears.
 */
using UnityEngine;
using System.IO;
using System;

public class ConfigListColumnInt
{
    private int[] mValues;

    public int[] values
    {
        get { return mValues; }
    }

    public void Load(TextAsset textAssetKeyIndex)
    {
        try
        {
            MemoryStream ms = new MemoryStream(textAssetKeyIndex.bytes);
            BinaryReader str = new BinaryReader(ms);
            int keyCount = str.ReadInt32();
            // A count of zero or less leaves mValues as it was before this call.
            if (keyCount > 0)
            {
                mValues = new int[keyCount];
                for (int i = 0; i < keyCount; ++i)
                {
                    int key = str.ReadInt32();
                    mValues[i] = key;
                }
            }
            str.Close();
            ms.Close();
        }
        catch (Exception e)
        {
            // Read errors such as a truncated asset are logged, not rethrown; the array is then
            // partly filled, with zeros after the last value read.
            Debug.LogError(("ConfigListColumn:" + e));
        }
    }

    public void Load(CSV csv, string columnName)
    {
        mValues = new int[csv.GetRowNum()];
        for (int i = 0; i < csv.GetRowNum(); ++i)
        {
            // Missing cells become 0, so row i always maps to values[i].
            csv.GetRowValue(i, columnName, out mValues[i], 0);
        }
    }

    /// <summary>
    /// Searches linearly, returns the first match when values repeat, and returns -1 when the value
    /// is absent.
    /// </summary>
    public int FindIndex(int v)
    {
        for (int i = 0; i < mValues.Length; ++i)
        {
            if (mValues[i] == v)
            {
                return i;
            }
        }
        return -1;
    }
}
