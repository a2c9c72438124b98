/*
 * Read-only config tables of ConfigRow rows that can look rows up by integer column values.
 * Subclasses supply the data by overriding GetValue, LoadColumn, Load and Close. LoadColumnList
 * asks LoadColumn for each marked field plus "id". The lookup methods and DBTableEnumerator turn
 * positions into rows through GetValue.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Collections;

//graph 数据表基类
public class DBTableKeyIndex : System.Attribute
{
}

/// <summary>
/// Every row lookup goes through GetValue, which returns null here, so only a subclass that
/// overrides it yields rows.
/// </summary>
public class DBTable<T> :  System.Collections.IEnumerable where T : ConfigRow, new()
{
    /// <summary>
    /// Keyed by column name; nothing in this class adds entries, so lookups find only what
    /// LoadColumn overrides store.
    /// </summary>
    protected Dictionary<string, ConfigListColumnInt> mColumnList = new Dictionary<string, ConfigListColumnInt>();

    protected string mTableName;
    protected T[] mValues;

    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public DBTableEnumerator<T> GetEnumerator()
    {
        return new DBTableEnumerator<T>(this);
    }

    public int count
    {
        // 0 when no rows have been loaded.
        get { return mValues == null ? 0 : mValues.Length; }
    }

    public virtual T GetValue(int i)
    {
        return null;
    }

    protected void LoadColumnList(string tableName)
    {
        System.Type valueType = typeof(T);
        FieldInfo[] fields = valueType.GetFields();

        foreach (var field in fields)
        {
            // Only public fields carrying the DBTableKeyIndex attribute become indexed columns.
            if (field.IsPublic == true && field.IsDefined(typeof(DBTableKeyIndex), false) == true)
            {
                this.LoadColumn(tableName, field.Name);
            }
        }

        // 会也设为Key
        this.LoadColumn(tableName, "id");
    }

    protected virtual void LoadColumn(string tableName, string columnName)
    {
    }

    public ConfigListColumnInt GetColumn(string columnName)
    {
        if (mColumnList.ContainsKey(columnName))
        {
            return mColumnList[columnName];
        }

        return null;
    }

    public T FindByColumn(string columnName, int columnValue)
    {
        var column = GetColumn(columnName);
        if (column != null)
        {
            // FindIndex gives -1 for a missing value; otherwise the index is a row position passed
            // to GetValue.
            int index = column.FindIndex(columnValue);
            if (index != -1)
            {
                return this.GetValue(index);
            }
        }

        return default(T);
    }

    public void CollectByColumn(string columnName, int columnValue, List<T> result)
    {
        var column = this.GetColumn(columnName);
        if (column != null)
        {
            for (int i = 0; i < column.values.Length; ++i)
            {
                // Position i in the column is taken as row i, so every matching row is appended;
                // result is not cleared first.
                if (column.values[i] == columnValue)
                {
                    result.Add(this.GetValue(i));
                }
            }
        }
    }

    public virtual void Load(string tableName)
    {
        mTableName = tableName;
    }

    //关闭文件流
    public virtual void Close()
    {
    }

}

//通过枚举器遍历所有数据
public class DBTableEnumerator<T>: IEnumerator<T> where T : ConfigRow, new()
{
    object IEnumerator.Current
    {
        get {
            // Index -1 means MoveNext has not been called since creation or Reset.
            if (mEnumeratorIndex == -1)
            {
                throw new IndexOutOfRangeException();
            }
            return mDB.GetValue(mEnumeratorIndex); 
        }
    }

    public T Current
    {       
        get 
        {
            if (mEnumeratorIndex == -1)
            {
                throw new IndexOutOfRangeException();
            }
            return mDB.GetValue(mEnumeratorIndex); 
        }
    }

    public bool MoveNext()
    {
        this.mEnumeratorIndex++;
        // Increments before testing, so with count 2 successive calls give index 0 true, 1 true,
        // then 2 false.
        return this.mEnumeratorIndex < this.mDB.count;
    }

    public void Reset()
    {
        this.mEnumeratorIndex = -1;
    }

    public void Dispose()
    {
    }

    protected DBTable<T> mDB;
    protected int mEnumeratorIndex = -1;

    public DBTableEnumerator(DBTable<T> db)
    {
        this.mDB = db;
    }
}
