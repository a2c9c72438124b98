/*
 * Wraps one DBTable of T rows, loaded from text or binary by table name, or from text content
 * passed in. LoadText and LoadBinary do nothing while a table is held, so changing the source
 * needs Unload first; LoadContent always replaces the table. Queries return 0 or default(T) when
 * nothing is loaded.
 */
using System;
using UnityEngine;

public class TConfigList<T> : IConfigList where T : ConfigRow,new()
{
    protected DBTable<T> mTable;
    public void LoadText(string tableName)
    {
        if (mTable == null)
        {
            mTable = new DBTextTable<T>();
            mTable.Load(tableName);
        }
    }

    public void LoadBinary(string tableName)
    {
        if (mTable == null)
        {
            mTable = new DBBinaryTable<T>();
            mTable.Load(tableName);
        }
    }

    public void LoadContent(string path, string content)
    {
        DBTextTable<T> table = new DBTextTable<T>();
        table.LoadContent(path, content);
        mTable = table;
    }

    public void Unload()
    {
        if (mTable != null)
        {
            mTable.Close();
            mTable = null;
        }
    }

    public int count
    {
        get
        {
            if (mTable == null) return 0;
            return mTable.count;
        }
    }

    public void Foreach(Action<T> cb)
    {
        if (mTable != null)
        {
            foreach (T row in mTable)
            {
                // A null callback or a null row logs one error per row instead of throwing.
                if (cb != null && row != null)
                {
                    cb(row);
                }
                else
                {
                    Debug.LogError("Foreach error");
                }
            }
        }
    }

    public T Find(int id)
    {
        if (mTable != null)
        {
            // The lookup goes by the "id" column, not through GetKeyID.
            return mTable.FindByColumn("id", id);
        }
        return default(T);
    }

    public T GetValue(int index)
    {
        if (mTable != null)
        {
            return mTable.GetValue(index);
        }
        return default(T);
    }

    public void BinaryWrite(string name)
    {
        DBTableWriter<T> tableWriter = new DBTableWriter<T>(mTable);
        tableWriter.BinaryWrite(name);
    }
}
