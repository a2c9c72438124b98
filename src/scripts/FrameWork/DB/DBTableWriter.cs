/*
 * Writes a loaded table to binary assets in the project's ConfigBinary folder, in the layout that
 * DBBinaryTable reads. BinaryWrite writes the row count and every row to the main file, recording
 * where each row starts. It then writes an index file of those positions, a key-ID column file,
 * and one column file for each public field marked DBTableKeyIndex. Each file starts with the row
 * count as an int. Files are opened with FileMode.Create, so earlier outputs are overwritten.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.IO;
using UnityEngine;

//二进制读取配置表
public class DBTableWriter<T> where T : ConfigRow, new()
{
    private DBTable<T> mValues;

    private string GetConfigStream()
    {
        // Resolves under Application.dataPath, so the output lands inside the project's assets.
        string path = Application.dataPath + "/FrameWork/ResourcesAsset/ConfigBinary/";
        return path;
    }

    //实例化时将文本信息缓存
    public DBTableWriter(DBTable<T> values)
    {
        mValues = values;
    }

    public void BinaryWrite(string name)
    {
        FileStream fs = new FileStream(this.GetConfigStream() + name + ".bytes", FileMode.Create);

        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(mValues.count);

            List<int> offsetList = new List<int>();

            foreach (T value in mValues)
            {
                // Position is taken before each record is written. With a 4-byte count and rows of
                // 10 and 12 bytes, the offsets are 4 and 14.
                offsetList.Add((int)fs.Position);
                value.BinaryWrite(bw);
            }

            // The index and column files are written while the main file is still open, and its
            // writer is closed only at the end.
            this.BinaryWriteIndex(name, offsetList);
            this.BinaryWriteColumnKeyID(name);
            
            FieldInfo[] fields = typeof(T).GetFields();
            foreach (var field in fields)
            {
                if (field.IsPublic == true && field.IsDefined(typeof(DBTableKeyIndex), false) == true)
                {
                    this.BinaryWriteColumn(name, field.Name);
                }
            }

            bw.Close();
            fs.Close();
        }
    }

    protected void BinaryWriteIndex(string name, List<int> offsetList)
    {
        FileStream fs = new FileStream(this.GetConfigStream() + (name + ".index.bytes").ToLower(), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(mValues.count);
            
            Debug.Log(string.Format("BinaryWriteIndex:name={0}, count={1}", name, mValues.count));

            // Expects offsetList to hold at least count entries, one for each row written.
            for (int i = 0; i < mValues.count; ++i)
            {
                int offset = offsetList[i];
                bw.Write(offset);
            }

            bw.Close();
            fs.Close();
        }
    }

    protected void BinaryWriteColumn(string name, string columnName)
    {
        string assetName = $"{name}.column.{columnName}.bytes";
        FileStream fs = new FileStream(GetConfigStream() + assetName.ToLower(), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(mValues.count);
            
            Debug.Log(string.Format("BinaryWriteColumn:name={0}, columnName={1}, count={2}", name, columnName, mValues.count));

            for (int i = 0; i < mValues.count; ++i)
            {
                var value = mValues.GetValue(i);

                Type valueType = value.GetType();
                FieldInfo field = valueType.GetField(columnName);

                // Ints are written as 4 bytes and strings with BinaryWriter's length prefix. Any
                // other field type is logged and writes nothing for that row.
                if (field.FieldType == typeof(int))
                {
                    int intValue = (int)field.GetValue(value);
                    bw.Write(intValue);
                }
                else if (field.FieldType == typeof(string))
                {
                    string strValue = (string)field.GetValue(value);
                    bw.Write(strValue);
                }
                else
                {
                    Debug.LogError("BinaryWriteColumn type is wrong:" + field.FieldType);
                }
            }

            bw.Close();
            fs.Close();
        }
    }

    protected void BinaryWriteColumnKeyID(string name)
    {
        // The key column is always written under the name id, using each row's GetKeyID instead of
        // a field.
        var assetName = string.Format("{0}.column.id.bytes", name);
        FileStream fs = new FileStream(GetConfigStream() + assetName.ToLower(), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(mValues.count);

            Debug.Log(string.Format("BinaryWriteColumn:name={0}, columnName={1}, count={2}", name, "key", mValues.count));

            for (int i = 0; i < mValues.count; ++i)
            {
                var id = mValues.GetValue(i).GetKeyID();
                bw.Write(id);
            }

            bw.Close();
            fs.Close();
        }
    }
}
