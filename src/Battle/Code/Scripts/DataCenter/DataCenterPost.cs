/*
 * Keeps the list of posted pages and records which of them the player has finished reading. Load
 * restores the finished ids from PlayerPrefs before it builds any page, because each new page is
 * marked as read or unread from that list. AddFinished adds an id and writes the list back, and
 * HaveUnreadPages checks the pages against it.
 */
using System;
using System.Xml;
using UnityEngine;
using NetIOLayer;
using System.Collections.Generic;

public class DataCenterPost : SingletonObject<DataCenterPost>
{
    /// <summary>
    /// PlayerPrefs key that holds the finished ids joined by ';'.
    /// </summary>
    public const string Prefs_PostFinishedList = "PostFinishedList";

    public List<DataPostPage> pages = new List<DataPostPage>();
    public List<string> finishedList = new List<string>();

	/// <summary>
	/// Expects a Root element with Page children. Any parse error is logged, and pages added before
	/// the failure stay in the list.
	/// </summary>
	public void Load(string content) {
        LoadFinishedList();
		try
		{
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(content);
			XmlNode root = xml.SelectSingleNode("Root");
			if (root != null)
			{
                XmlNodeList pageList = root.SelectNodes("Page");
                if (pageList != null)
                {
                    foreach (XmlElement e in pageList)
                    {
                        if (e != null)
                        {
                            DataPostPage page = new DataPostPage();
                            page.Import(e);
                            page.isReaded = IsFinished(page.id);
                            pages.Add(page);
                        }
                    }
                }
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
		}
	}

    void LoadFinishedList()
    {
        if (PlayerPrefs.HasKey(Prefs_PostFinishedList))
        {
            var keyString = PlayerPrefs.GetString(Prefs_PostFinishedList);
            // The saved string ends with ';' (ids a and b are stored as "a;b;"), so Split gives a
            // trailing empty entry, which is skipped here.
            foreach (var s in keyString.Split(';'))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    finishedList.Add(s);
                }
            }
        }
    }

    void SaveFinishedList()
    {
        string s = "";
        foreach (var id in finishedList)
        {
            s += id + ";";
        }
        PlayerPrefs.SetString(Prefs_PostFinishedList, s);
    }

    /// <summary>
    /// A duplicate id returns early, so the list holds each id only once. Otherwise the whole list
    /// is written to PlayerPrefs again.
    /// </summary>
    public void AddFinished(string id)
    {
        if (IsFinished(id))
        {
            return;
        }
        finishedList.Add(id);
        SaveFinishedList();
    }

    public bool IsFinished(string id)
    {
        return finishedList.Contains(id);
    }

    /// <summary>
    /// Returns true at the first page whose id is not finished. With no pages it returns false.
    /// </summary>
    public bool HaveUnreadPages()
    {
        foreach (var page in pages)
        {
            if (!IsFinished(page.id))
            {
                return true;
            }
        }
        return false;
    }
}
