/*
 * Loads a configuration table from prebuilt binary assets and reads rows lazily. Load reads an
 * index asset that holds a row count and then one byte offset per row. It keeps the content asset
 * open in a shared MemoryStream and loads the column assets. GetValue then seeks to a row's
 * offset, reads that row once and caches it. The streams stay open until Close, and every row goes
 * through the one reader, so reads must not overlap.
 */
using System;
using System.IO;
using UnityEngine;

//二进制读取配置表
public class DBBinaryTable<T> : DBTable<T> where T : ConfigRow, new()
{
    private int[] mOffsetList;

    private BinaryReader mBinaryReader;
    private MemoryStream mMemoryStream;

    private string mFileName;

    public override void Load(string tableName)
    {
        // Any exception is caught and logged, so a broken asset leaves the table partly loaded
        // instead of throwing to the caller.
        base.Load(tableName);

        try
        {
            // The index goes first because it sizes mValues and mOffsetList, which GetValue relies
            // on.
            this.LoadIndex(tableName);
            this.LoadContent(tableName);
            this.LoadColumnList(tableName);
        }
        catch (System.Exception e)
        {
            Debug.LogError("DBTable Load:" + e);
        }
    }

    //关闭文件流
    public override void Close()
    {
        if (mBinaryReader != null)
        {
            mBinaryReader.Close();
        }

        if (mMemoryStream != null)
        {
            mMemoryStream.Close();
        }
    }

    private void LoadIndex(string tableName)
    {
        var asset = ResLoader.LoadText("ConfigBinary", tableName + ".index");
        if (asset != null)
        {
            MemoryStream memStream = new MemoryStream(asset.bytes);
            BinaryReader reader = new BinaryReader(memStream);

            int count = reader.ReadInt32();
            // A count of zero or less allocates nothing here.
            if (count > 0)
            {
                this.mValues = new T[count];
                this.mOffsetList = new int[count];

                for (int i = 0; i < count; ++i)
                {
                    // Each offset is a byte position in the content asset. In the writer's layout
                    // the first offset is 4, just past the leading count.
                    int offset = reader.ReadInt32();
                    this.mOffsetList[i] = offset;
                }
            }

            reader.Close();
            memStream.Close();
        }
    }

    private void LoadContent(string tableName)
    {
        var asset = ResLoader.LoadText("ConfigBinary", tableName);
        if (asset != null)
        {
            this.mFileName = asset.name;

            this.mMemoryStream = new MemoryStream(asset.bytes);
            this.mBinaryReader = new BinaryReader(this.mMemoryStream);
        }
    }

    protected override void LoadColumn(string tableName, string columnName)
    {
        var assetName = tableName + ".column." + columnName;
        var asset = ResLoader.LoadText("ConfigBinary", assetName);
        if (asset != null)
        {
            // Column data is always loaded as a ConfigListColumnInt.
            ConfigListColumnInt column = new ConfigListColumnInt();
            column.Load(asset);

            this.mColumnList[columnName] = column;
        }
        else
        {
            Debug.LogError(assetName);
        }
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

        // Seeking before every read means the position left by an earlier row read does not
        // matter.
        int offset = this.mOffsetList[i];
        this.mMemoryStream.Seek(offset, SeekOrigin.Begin);

        T newValue = new T();
        newValue.BinaryRead(mBinaryReader);
        this.mValues[i] = newValue;
        return newValue;
    }
}
