/*
 * Tracks the file name, size and MD5 of each resource in an in-memory list. The list is filled
 * from a tab-separated table and searched by name without regard to case. It is written back
 * either as a whole table or one appended line at a time. SaveCSV and Append write only File, Size
 * and Md5; rootUrl is not written by either.
 */
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 资源的版本号信息
/// </summary>
public class ConfigFileVersionInfo : ConfigRowAutoParse
{
    public string File;
    public int Size;
    public string Md5;
    
    /// <summary>
    /// 资源的根目录
    /// </summary>
    public string rootUrl;
};

/// <summary>
/// 文件校验列表
/// </summary>
public class ConfigFileVersionInfoList
{
    protected List<ConfigFileVersionInfo> mValues = new List<ConfigFileVersionInfo>();

    /// <summary>
    /// 返回所有的数据
    /// </summary>
    public List<ConfigFileVersionInfo> values
    {
        get
        {
            return this.mValues;
        }
    }

    public void LoadContent(string path, string content)
    {
        // Uses tab as the separator. Each row becomes a new entry added after existing ones, so
        // loading twice duplicates entries.
        CSV csv = new CSV(path, content, '\t');
        if (csv.GetRowNum() > 0)
        {
            for (int i = 0; i < csv.GetRowNum(); ++i)
            {
                ConfigFileVersionInfo info = new ConfigFileVersionInfo();
                info.Parse(csv, i);

                this.mValues.Add(info);
            }
        }  
    }
    
    /// <summary>
    /// Find the version info for the specified file
    /// </summary>
    /// <param name="name">full name of file</param>
    /// <returns></returns>
    public ConfigFileVersionInfo Find(string name)
    { 
        // Lowercases both sides, so a lookup of "UI/Main.ab" matches a stored "ui/main.ab". The
        // first match wins, and null means none matched.
        name = name.ToLower();
        foreach (ConfigFileVersionInfo it in this.mValues)
        {
            // Every stored entry must have a non-null File for this comparison.
            if (it.File.ToLower() == name)
            {
                return it;
            }
        }
        return null;
    }

    public void RemoveEntry(string name)
    {
        var it = Find(name);
        if (it != null)
        {
            // Removes only the first case-insensitive match.
            this.mValues.Remove(it);
        }
    }

    /// <summary>
    /// 将版本信息保存到指定的文件里
    /// </summary>
    public void SaveCSV(string path)
    {
        CSV csv = new CSV();
        List<string> tableHead = new List<string>();
        tableHead.Add("File");
        tableHead.Add("Size");
        tableHead.Add("Md5");
        csv.PushHead(tableHead.ToArray());

        foreach(ConfigFileVersionInfo it in this.mValues)
        {
            List<string> values = new List<string>();
            values.Add(it.File);
            values.Add(it.Size.ToString());
            values.Add(it.Md5);
            csv.PushData(values.ToArray());
        }
        csv.Save(path);
    }

    public void Append(string path, ConfigFileVersionInfo info)
    {
        mValues.Add(info);
        // Appends one tab-separated line without rewriting the rest of the file. The line uses the
        // same column order as SaveCSV rows, but no header is written here.
        File.AppendAllText(path, string.Format("{0}\t{1}\t{2}\n", info.File, info.Size, info.Md5));
    }
}
