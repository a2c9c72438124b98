/*
 * Parses a flat key-value string into StringVariable entries and looks them up by string or int
 * key. It also serializes the dictionary as a count followed by key and content string pairs,
 * which BinaryRead reads back in that order.
 */
using System.Collections.Generic;

public class KeyValueList
{
    public Dictionary<string, StringVariable> values = new Dictionary<string, StringVariable>();

    public void Parse(string content)
    {
        // Pairs are split on ';' or '|', and key from value on '-' or '='. For example, "a=1;b-2"
        // yields a→1 and b→2, while "c=1-2" splits into three parts and is dropped. A repeated key
        // overwrites the earlier value.
        string[] pairs = content.Split(';', '|');
        foreach (string pair in pairs)
        {
            var kv = pair.Split('-', '=');
            if (kv.Length == 2)
            {
                StringVariable value = new StringVariable();
                value.content = kv[1];
                values[kv[0]] = value;
            }
        }
    }

    public StringVariable GetValue(string key)
    {
        if (values.ContainsKey(key))
            return values[key];
        return null;
    }

    public StringVariable GetValue(int key)
    {
        return GetValue(key.ToString());
    }

    public void BinaryWrite(System.IO.BinaryWriter writer)
    {
        writer.Write(values.Count);
        foreach (var item in values)
        {
            writer.Write(item.Key);
            writer.Write(item.Value.content);
        }
    }

    public void BinaryRead(System.IO.BinaryReader reader)
    {
        int c = reader.ReadInt32();
        // Entries are added to the existing dictionary, so data already present is merged or
        // overwritten rather than cleared.
        if (c > 0)
        {
            for (int i = 0; i < c; ++i)
            {
                string k = reader.ReadString();
                StringVariable v = new StringVariable();
                v.content = reader.ReadString();
                values[k] = v;
            }
        }
    }
}
