/*
 * Stores named parameters as Key and Value text and reads them back as typed values. Each row
 * keeps its raw value in a StringVariable. The list's GetParamValue overloads look up a key and
 * return its string, int, float or Vector3 view, or the caller's default when the key is missing.
 */
using UnityEngine;

public class ConfigWordParam : ConfigRowAutoParse
{
    public int index;

    public string name = "";
    public StringVariable value = new StringVariable();

    /// <summary>
    /// Does not call base.Parse. Only the Key and Value columns are read, and index is left unset.
    /// </summary>
    public override void Parse(CSV csv, int line)
    {
        csv.GetRowValue(line, "Key", out name);
        csv.GetRowValue(line, "Value", out value.content);
    }
}

public class ConfigWordParamList : TConfigList<ConfigWordParam>
{
    /// <summary>
    /// A linear scan by name that returns the first match, so a duplicated key hides later rows.
    /// Returns null when the table or the key is absent, and every GetParamValue overload pays for
    /// this scan.
    /// </summary>
    public ConfigWordParam FindParam(string key)
    {
        if (this.mTable != null)
        {
            foreach (ConfigWordParam param in this.mTable)
            {
                if (param.name == key)
                {
                    return param;
                }
            }
        }

        return null;
    }

    public string GetParamValue(string key, string defaultValue)
    {
        ConfigWordParam param = this.FindParam(key);
        if (param != null)
        {
            return param.value.strValue;
        }
        return defaultValue;
    }

    public int GetParamValue(string key, int defaultValue)
    {
        ConfigWordParam param = this.FindParam(key);
        if (param != null)
        {
            return param.value.intValue;
        }
        return defaultValue;
    }

    public float GetParamValue(string key, float defaultValue)
    {
        ConfigWordParam param = this.FindParam(key);
        if (param != null)
        {
            return param.value.floatValue;
        }
        return defaultValue;
    }

    public Vector3 GetParamValue(string key, Vector3 defaultValue)
    {
        ConfigWordParam param = this.FindParam(key);
        if (param != null)
        {
            return param.value.vectorValue;
        }
        return defaultValue;
    }
}
