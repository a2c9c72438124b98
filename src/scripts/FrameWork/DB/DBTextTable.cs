/*
 * Loads a configuration table from a tab-separated text asset and parses each row the first time
 * it is accessed. LoadContent builds the CSV, sizes mValues to its row count and loads the columns
 * from it. GetValue parses row i from the CSV once and caches the result.
 */
using UnityEngine;

//csv读取配置表
public class DBTextTable<T> : DBTable<T> where T: ConfigRow, new()
{
    //CSV数据文件
    protected CSV mCSV;

    public override void Load(string tableName)
    {
        base.Load(tableName);

        TextAsset asset = ResLoader.LoadText("Configs", tableName);
        if (asset != null)
        {
            this.LoadContent(tableName, asset.text);
        }
        else
        {
            Debug.LogError(tableName);
        }
    }

    public void LoadContent(string tableName, string content)
    {
        // Can also be called directly with text content, which skips the asset lookup in Load.
        this.mCSV = new CSV(tableName, content, '\t');
        // With zero rows, mValues is not allocated here.
        if (this.mCSV.GetRowNum() > 0)
        {
            this.mValues = new T[this.mCSV.GetRowNum()];
        }
        this.LoadColumnList(tableName);
    }

    protected override void LoadColumn(string tableName, string columnName)
    {
        ConfigListColumnInt column = new ConfigListColumnInt();
        column.Load(this.mCSV, columnName);

        this.mColumnList[columnName] = column;
    }

    public override T GetValue(int i)
    {
        if (i < 0 || i >= this.mValues.Length)
        {
            return null;
        }

        if (this.mValues[i] != null)
        {
            return this.mValues[i];
        }

        T newValue = new T();
        newValue.Parse(mCSV, i);
        this.mValues[i] = newValue;
        return newValue;
    }
}
