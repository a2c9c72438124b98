/*
 * Fills a config row's public fields by reflection, either from a CSV row or from a binary stream,
 * and writes them back to binary. Each field reads the CSV column of the same name, with one
 * leading underscore dropped. The binary path handles int, string, float, bool, four enums,
 * StringList, KeyValueList, ConfigMaterialList, ConfigBuffEffectInfo and StringVariable. CSV
 * parsing covers the same set except ConfigBuffEffectInfo and StringVariable. Reading and writing
 * both walk GetFields and use matching per-type encodings, so a stream can be read back only into
 * the same row type with the same fields. Fields of unlisted types are logged and skipped.
 */
using System;
using System.Reflection;
using System.IO;
using UnityEngine;

public class ConfigRowAutoParse : ConfigRow
{
    public override void Parse(CSV csv, int line)
    {
        ParseVariables(csv, line);
    }

    public override void BinaryRead(BinaryReader reader)
    {
        // GetFields with no binding flags returns only public fields, including the inherited id,
        // so the IsPublic test always passes.
        FieldInfo[] filedInfos = GetType().GetFields();
        foreach (FieldInfo item in filedInfos)
        {
            if (item.IsPublic == true) BinaryReadField(reader, item);
        }
    }

    protected void BinaryReadField(BinaryReader reader, FieldInfo fieldInfo)
    {
        // Reading matches fields by exact type, while BinaryWriteField matches by simple type
        // name.
        if (fieldInfo.FieldType == typeof(int))
        {
            int v = reader.ReadInt32();
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(string))
        {
            string v = reader.ReadString();
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(float))
        {
            float v = reader.ReadSingle();
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(bool))
        {
            bool v = reader.ReadBoolean();
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(UIGuideAnchor.EAnchorType))
        {
            // Enums are stored as Int32 and cast back, so a value written as 2 reads back as the
            // member with that number.
            var v = reader.ReadInt32();
            fieldInfo.SetValue(this, (UIGuideAnchor.EAnchorType)v);
        }
        else if (fieldInfo.FieldType == typeof(EAnchorSide))
        {
            var v = reader.ReadInt32();
            fieldInfo.SetValue(this, (EAnchorSide)v);
        }
        else if (fieldInfo.FieldType == typeof(StringList))
        {
            // Nested list types read their own layout from the stream, which must match what their
            // BinaryWrite produced.
            StringList stringList = new StringList();
            stringList.BinaryRead(reader);
            fieldInfo.SetValue(this, stringList);
        }
        else if (fieldInfo.FieldType == typeof(KeyValueList))
        {
            KeyValueList keyValueList = new KeyValueList();
            keyValueList.BinaryRead(reader);
            fieldInfo.SetValue(this, keyValueList);
        }
        else if (fieldInfo.FieldType == typeof(ConfigMaterialList))
        {
            var v = new ConfigMaterialList();
            v.BinaryRead(reader);
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(ConfigBuffEffectInfo))
        {
            var v = new ConfigBuffEffectInfo();
            v.BinaryRead(reader);
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(StringVariable))
        {
            // A StringVariable is stored as nothing but its content string.
            var v = new StringVariable();
            v.content = reader.ReadString();
            fieldInfo.SetValue(this, v);
        }
        else if (fieldInfo.FieldType == typeof(EPlatform))
        {
            var v = reader.ReadInt32();
            fieldInfo.SetValue(this, (EPlatform)v);
        }
        else if (fieldInfo.FieldType == typeof(EBuffSlot))
        {
            var v = reader.ReadInt32();
            fieldInfo.SetValue(this, (EBuffSlot)v);
        }
        else
        {
            // Nothing is read for an unsupported type; because the write side also writes nothing
            // for it, the stream stays aligned.
            Debug.LogError("无法解析的类型:" + fieldInfo.Name);
        }
    }

    public override void BinaryWrite(BinaryWriter writer)
    {
        FieldInfo[] filedInfos = GetType().GetFields();
        foreach (FieldInfo item in filedInfos)
        {
            if (item.IsPublic == true) BinaryWriteField(writer, item);
        }
    }

    protected void BinaryWriteField(BinaryWriter writer, FieldInfo fieldInfo)
    {
        if (fieldInfo.FieldType.Name == typeof(int).Name)
        {
            // Each branch unboxes the field's value; for enum fields the boxed enum unboxes to
            // int.
            int v = (int)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(string).Name)
        {
            string v = (string)fieldInfo.GetValue(this);
            // BinaryWriter.Write(string) throws on null, so string fields must be non-null when a
            // row is written.
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(float).Name)
        {
            float v = (float)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(bool).Name)
        {
            bool v = (bool)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(UIGuideAnchor.EAnchorType).Name)
        {
            var v = (int)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(EAnchorSide).Name)
        {
            var v = (int)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(StringList).Name)
        {
            // Nested list and info fields must be non-null when writing, because the write is
            // called on the object itself.
            var v = (StringList)fieldInfo.GetValue(this);
            v.BinaryWrite(writer);
        }
        else if (fieldInfo.FieldType.Name == typeof(KeyValueList).Name)
        {
            KeyValueList keyValueList = (KeyValueList)fieldInfo.GetValue(this);
            keyValueList.BinaryWrite(writer);
        }
        else if (fieldInfo.FieldType.Name == typeof(ConfigMaterialList).Name)
        {
            ConfigMaterialList configMaterialList = (ConfigMaterialList)fieldInfo.GetValue(this);
            configMaterialList.BinaryWrite(writer);
        }
        else if (fieldInfo.FieldType.Name == typeof(ConfigBuffEffectInfo).Name)
        {
            ConfigBuffEffectInfo v = (ConfigBuffEffectInfo)fieldInfo.GetValue(this);
            v.BinaryWrite(writer);
        }
        else if (fieldInfo.FieldType.Name == typeof(StringVariable).Name)
        {
            var v = (StringVariable)fieldInfo.GetValue(this);
            // Only the content string is written, matching the read side.
            writer.Write(v.content);
        }
        else if (fieldInfo.FieldType.Name == typeof(EPlatform).Name)
        {
            var v = (int)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else if (fieldInfo.FieldType.Name == typeof(EBuffSlot).Name)
        {
            var v = (int)fieldInfo.GetValue(this);
            writer.Write(v);
        }
        else
        {
            Debug.LogError("无法解析的类型:" + fieldInfo.Name);
        }
    }

    protected void ParseVariables(CSV csv, int line)
    {
        // Unlike the binary path, this loop has no IsPublic test, which makes no difference
        // because GetFields already returns only public fields.
        FieldInfo[] filedInfos = GetType().GetFields();
        foreach (FieldInfo item in filedInfos)
        {
            SetField(csv, line, item);
        }
    }

    protected void SetField(CSV csv, int line, FieldInfo fieldInfo)
    {
        string name = fieldInfo.Name;
        // A field named "_type" reads the column "type"; only the first underscore is removed.
        if (name[0] == '_')
        {
            name = name.Substring(1);
        }

        if (fieldInfo.FieldType.Name == typeof(int).Name)
        {
            int val = 0;
            // Int fields pass 0 as the default for a missing or empty cell.
            csv.GetRowValue(line, name, out val, 0);
            fieldInfo.SetValue(this, val);
        }
        else if (fieldInfo.FieldType.Name == typeof(string).Name)
        {
            string val = "";
            csv.GetRowValue(line, name, out val);
            fieldInfo.SetValue(this, val);
        }
        else if (fieldInfo.FieldType.Name == typeof(float).Name)
        {
            float val = 0;
            csv.GetRowValue(line, name, out val);
            fieldInfo.SetValue(this, val);
        }
        else if (fieldInfo.FieldType.Name == typeof(bool).Name)
        {
            bool val = false;
            csv.GetRowValue(line, name, out val);
            fieldInfo.SetValue(this, val);
        }
        else if (fieldInfo.FieldType.Name == typeof(UIGuideAnchor.EAnchorType).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            UIGuideAnchor.EAnchorType result = UIGuideAnchor.EAnchorType.NULL;
            // If parsing fails, the field keeps its earlier value and nothing is logged.
            // Enum.TryParse also accepts numeric text such as "3", even when no member has that
            // number.
            if (System.Enum.TryParse(v, out result))
            {
                fieldInfo.SetValue(this, result);
            }
        }
        else if (fieldInfo.FieldType.Name == typeof(EAnchorSide).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            EAnchorSide result = EAnchorSide.NULL;
            if (System.Enum.TryParse(v, out result))
            {
                fieldInfo.SetValue(this, result);
            }
        }
        else if (fieldInfo.FieldType.Name == typeof(StringList).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            // The raw cell text is handed to the list type's own Parse, so its format is defined
            // there.
            StringList stringList = new StringList();
            stringList.Parse(v);
            fieldInfo.SetValue(this, stringList);
        }
        else if (fieldInfo.FieldType.Name == typeof(KeyValueList).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            KeyValueList keyValueList = new KeyValueList();
            keyValueList.Parse(v);
            fieldInfo.SetValue(this, keyValueList);
        }
        else if (fieldInfo.FieldType.Name == typeof(ConfigMaterialList).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            ConfigMaterialList configMaterialList = new ConfigMaterialList();
            configMaterialList.Parse(v);
            fieldInfo.SetValue(this, configMaterialList);
        }
        else if (fieldInfo.FieldType.Name == typeof(EPlatform).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            EPlatform result = EPlatform.all;
            if (System.Enum.TryParse(v, out result))
            {
                fieldInfo.SetValue(this, result);
            }
        }
        else if (fieldInfo.FieldType.Name == typeof(EBuffSlot).Name)
        {
            string v = "";
            csv.GetRowValue(line, name, out v);
            EBuffSlot result = EBuffSlot.MainIcon;
            if (System.Enum.TryParse(v, out result))
            {
                fieldInfo.SetValue(this, result);
            }
        }
        else
        {
            Debug.LogError("无法解析的类型:" + fieldInfo.Name);
        }
    }
}
