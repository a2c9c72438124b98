/*
 * Parses delimited text into trimmed header names and rows of string cells, then reads cells by
 * row index and column name or position as string, uint, int, float, bool, StringList or
 * EBuffSlot. The typed named-column getters go through the string GetRowValue(int, string), so
 * they share its handling of out-of-range rows and missing columns. A table can also be built with
 * PushHead then PushData and written out by Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CSV
{
    class Row
    {
        public List<string> values;
    }

    private string mFileName;
    private string[] mHeadNames;
    List<Row> mRows = new List<Row>();

    public CSV()
    { }

    /// <summary>
    /// Splits on '\n' only, so CRLF text leaves '\r' on each line's last cell; header names are
    /// trimmed but data cells are stored as is.
    /// </summary>
    public CSV(string fileName, string s, char delta)
    {
        mFileName = fileName;
        string[] lines = s.Split('\n');
        mHeadNames = lines[0].Split(delta);
        for(int i = 0; i < mHeadNames.Length; ++i)
        {
            mHeadNames[i].Replace("\n", "");
            mHeadNames[i] = mHeadNames[i].Trim();
        }
        for (int i = 1; i < lines.Length; ++i)
        {
            string line = lines[i];
            string[] values = line.Split(delta);
            // Lines whose field count differs from the header's are skipped, e.g. a trailing empty
            // line gives one field and is dropped when the header has two or more columns.
            if (values.Length == mHeadNames.Length)
            {
                Row row = new Row();
                row.values = new List<string>();
                for (int k = 0; k < values.Length; ++k)
                {
                    row.values.Add(values[k]);
                }
                mRows.Add(row);
            }
        }
    }

    /// <summary>
    /// Exact-match linear search; the first match wins if names repeat, and -1 means no such
    /// column.
    /// </summary>
    public int GetNameIndex(string name)
    {
        for (int i = 0; i < mHeadNames.Length; ++i)
        {
            if (mHeadNames[i] == name)
                return i;
        }
        return -1;
    }

    public int GetRowNum()
    {
        return mRows.Count;
    }

    /// <summary>
    /// Returns "" for a row past the end or a missing column; a missing column is logged as an
    /// error except for "id".
    /// </summary>
    public string GetRowValue(int i, string name)
    {
        if (i < mRows.Count)
        {
            int index = GetNameIndex(name);
            if (index != -1)
            {
                return mRows[i].values[index];
            }
            else if (name != "id")
            {
                UnityEngine.Debug.LogError(mFileName + "-GetRowValueFailed:" + name);
            }
        }
        return "";
    }

    /// <summary>
    /// Addresses the cell by position and strips surrounding double quotes; a column index outside
    /// the row throws rather than returning "".
    /// </summary>
    public void GetRowValue(int row, int column, out string v)
    {
        if (row < mRows.Count)
        {
            v = mRows[row].values[column].TrimStart('\"').TrimEnd('\"');
        }
        else
            v = "";
    }

    public void GetRowValue(int row, int column, out uint v)
    {
        if (row < mRows.Count)
        {
            string text = mRows[row].values[column];
            // uint.Parse throws on empty or non-numeric text.
            v = uint.Parse(text);
        }
        else
        {
            v = 0;
        }
    }

    public void GetRowValue(int i, string name, out string v)
    {
        if (i < mRows.Count)
        {
            v = GetRowValue(i, name);
            // Turns the two characters backslash and n into a real newline, so cells can hold
            // multi-line text.
            v = v.Replace("\\n", "\n")
                .TrimStart('\"')
                .TrimEnd('\"');
        }
        else
            v = "";
        // Drops the '\r' that CRLF input leaves on the last column.
        v = v.TrimEnd('\r');
    }

    public void GetRowValue(int i, string name, out StringList v)
    {
        string str = "";
        GetRowValue(i, name, out str);

        v = new StringList();
        v.Parse(str);
    }

    public void GetRowValue(int i, string name, out uint v)
    {
        try
        {
            if (i < mRows.Count)
            {
                string str = GetRowValue(i, name);
                if (str == "")
                {
                    v = 0;
                }
                else
                {
                    uint.TryParse(str, out v);
                }
            }
            else
                v = 0;
        }
        catch(KeyNotFoundException e)
        {
            UnityEngine.Debug.Log("key not found=" + e);
            v = 0;
        }
    }

    public void GetRowValue(int i, string name, out int v, int def = 0)
    {
        try
        {
            if (i < mRows.Count)
            {
                string str = GetRowValue(i, name);
                if (str == "")
                {
                    v = def;
                }
                else
                {
                    // A failed parse leaves v at 0, not def; def applies only to empty cells and
                    // rows past the end.
                    int.TryParse(str, out v);
                }
            }
            else
                v = def;
        }
        catch(KeyNotFoundException e)
        {
            UnityEngine.Debug.Log("key not found=" + e);
            v = def;
        }
    }

    public void GetRowValue(int i, string name, out float v)
    {
        try 
        {
            if (i < mRows.Count)
            {
                string str = GetRowValue(i, name);
                if (str == "")
                {
                    v = 0.0f;
                }
                else
                {
                    // Invariant culture keeps '.' as the decimal point on any locale;
                    // AllowThousands reads "1,234.5" as 1234.5.
                    float.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out v);
                }
            }
            else
                v = 0.0f;
        }
        catch (KeyNotFoundException e)
        {
            UnityEngine.Debug.Log("key not found=" + e);
            v = 0;
        }
    }

    public void GetRowValue(int i, string name, out bool v)
    {
        try
        {
            if (i < mRows.Count)
            {
                // Any cell containing "true" in any case or the digit 1 reads true, so "1", "TRUE"
                // and "10" all give true, and "" gives false.
                string str = GetRowValue(i, name).ToLower();
                if (str.Contains("true") || str.Contains("TRUE") || str.Contains("1"))
                {
                    v = true;
                }
                else
                {
                    v = false;
                }
            }
            else
                v = false;
        }
        catch (KeyNotFoundException)
        {
            UnityEngine.Debug.Log("key not found=" + name);
            v = false;
        }
    }

    public void GetRowValue(int i, string name, out EBuffSlot v)
    {
        try
        {
            if (i < mRows.Count)
            {
                var str = GetRowValue(i, name);
                // A row past the end or a caught KeyNotFoundException gives MainIcon; otherwise
                // StrToEnum gets the raw cell text.
                v = EBuffSlotFunc.StrToEnum(str);
            }
            else
                v = EBuffSlot.MainIcon;
        }
        catch (KeyNotFoundException e)
        {
            UnityEngine.Debug.Log("key not found=" + e);
            v = EBuffSlot.MainIcon;
        }
    }

    public void PushHead(params string[] headValues)
    {
        mHeadNames = headValues;
    }

    /// <summary>
    /// mHeadNames must already be set, by PushHead or the parsing constructor; rows of the wrong
    /// width are logged and dropped.
    /// </summary>
    public void PushData(params string[] dataValues)
    {
        if (dataValues.Length == mHeadNames.Length)
        {
            Row row = new Row();
            row.values = new List<string>();
            foreach (var data in dataValues)
            {
                row.values.Add(data);
            }
            mRows.Add(row);
        }
        else
            UnityEngine.Debug.LogError("CSV PushData not equal");
    }

    /// <summary>
    /// Always writes tab-separated text; each cell gets a tab, or a newline at the last header
    /// column. Write failures are logged, not rethrown.
    /// </summary>
    public void Save(string path)
    {
        string content = "";
        for (int i = 0; i < mHeadNames.Length; ++i)
        {
            var head = mHeadNames[i];
            content += head + (i == mHeadNames.Length - 1 ? "\n" : "\t");
        }
        foreach (Row row in mRows)
        {
            for(int i = 0; i < row.values.Count; ++i)
            {
                var data = row.values[i];
                content += data + (i == mHeadNames.Length - 1 ? "\n" : "\t");
            }
        }

        try
        {
            System.IO.File.WriteAllText(path, content);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
        }
    }
}
