/*
 * Caches mail summaries and full mail bodies by mail UID and tracks their read, picked and deleted
 * states. SetMailSummaryCollection replaces the display order from a server list. SetMailSummary
 * and SetMailData update single entries and fire their change events, while the Direct variants
 * store without firing. For mail types other than 1, the title comes from mail config and the body
 * is built by filling the config template with values parsed from mail_content. Status changes are
 * applied to both dictionaries so summaries and bodies agree.
 */
using System.Collections.Generic;
using NetIOLayer;

public class DataCenterMail : SingletonObject<DataCenterMail>
{
    public ValueDelegate<int> mailRedPoint = new ValueDelegate<int>();
    public ActionWraper onMailSummaryChanged = new ActionWraper();
    public ActionWraper onMailDataChanged = new ActionWraper();
    public Dictionary<int, MailSummary> mailSummaryCollection = new Dictionary<int, MailSummary>();
    public Dictionary<int, MailData> mailDataCollection = new Dictionary<int, MailData>();
    /// <summary>
    /// Holds UIDs in the order the server listed them, since the dictionary alone gives no display
    /// order.
    /// </summary>
    public List<int> mailSummaryKeyList = new List<int>();

    private void Start()
    {
        mailRedPoint.value = 0;
    }

    /// <summary>
    /// 请保持返回的邮件列表的顺序和读到的摘要的顺序一致，以便于显示
    /// </summary>
    public List<MailSummary> GetMailSummaryList()
    {
        List<MailSummary> retMailSummaryList = new List<MailSummary>();
        // Keys with no summary are skipped, so the result can be shorter than the key list.
        foreach (var key in mailSummaryKeyList)
        {
            if (mailSummaryCollection.ContainsKey(key))
            {
                retMailSummaryList.Add(mailSummaryCollection[key]);
            }
        }

        return retMailSummaryList;
    }

    public void SetMailSummaryCollection(List<MailSummary> netMailSummaryList)
    {
        // Only the key list is cleared. Summaries of mails missing from the new list stay in
        // mailSummaryCollection, but GetMailSummaryList no longer returns them.
        mailSummaryKeyList.Clear();
        foreach (MailSummary mailSummary in netMailSummaryList)
        {
            mailSummaryKeyList.Add(mailSummary.mail_uid);
            SetMailSummaryDirect(mailSummary);
        }

        onMailSummaryChanged.Do();
    }
    public void SetMailSummary(MailSummary mailSummary)
    {
        SetMailSummaryDirect(mailSummary);
        onMailSummaryChanged.Do();
    }
    public void SetMailSummaryDirect(MailSummary mailSummary)
    {
        // Type 1 keeps the title that came with the summary. For other types, an unknown type
        // falls back to config entry 1.
        if (mailSummary.mail_type != 1)
        {
            ConfigMail configMail = Config.Get().mail.FindMail(mailSummary.mail_type);
            if (null == configMail)
            {
                MyLogger.LogNotice("mail type not found in config: " + mailSummary.mail_type);
                configMail = Config.Get().mail.FindMail(1);
            }
            mailSummary.mail_title = configMail.mail_title;
        }

        if (mailSummaryCollection.ContainsKey(mailSummary.mail_uid))
        {
            mailSummaryCollection[mailSummary.mail_uid] = mailSummary;
        }
        else
        {
            mailSummaryCollection.Add(mailSummary.mail_uid, mailSummary);
        }
    }

    public void SetMailData(MailData mailData)
    {
        SetMailDataDirect(mailData);
        onMailDataChanged.Do();
    }
    public void SetMailDataDirect(MailData mailData)
    {
        // Unlike summaries, a body with an unknown type returns early here and is not stored at
        // all.
        if(mailData.mail_type != 1)
        {
            StringList stringList = new StringList();
            stringList.Parse(mailData.mail_content);
            ConfigMail configMail = Config.Get().mail.FindMail(mailData.mail_type);
            if (null == configMail)
            {
                MyLogger.LogNotice("mail type not found in config: " + mailData.mail_type);
                return;
            }
            // Each parsed variable becomes one positional format argument, e.g. values "3" and
            // "gold" fill a template "{0} x {1}" as "3 x gold".
            string[] content = new string[stringList.variables.Count];
            for(int i = 0; i < stringList.variables.Count; ++i)
            {
                content[i] = stringList.variables[i].strValue;
            }

            mailData.mail_title = configMail.mail_title;
            // If the template refers to an index past the parsed values, string.Format throws. The
            // exception is logged and mail_content keeps its raw text, although the title has
            // already been replaced.
            try
            {
                mailData.mail_content = string.Format(configMail.content_template, content);
            }
            catch (System.Exception e)
            {
                MyLogger.LogNotice("mail format invalid: " + e.ToString());
            }
        }

        if (mailDataCollection.ContainsKey(mailData.mail_uid))
        {
            mailDataCollection[mailData.mail_uid] = mailData;
        }
        else
        {
            mailDataCollection.Add(mailData.mail_uid, mailData);
        }
    }

    public void ReadMail(int mailUID)
    {
        if (mailSummaryCollection.ContainsKey(mailUID))
        {
            // Mails without attachments go straight to ReadAndPicked, which DeleteMail acts on,
            // while mails with attachments wait for PickMailAttach.
            if (mailSummaryCollection[mailUID].have_attach == 0)
            {
                ChangeMailStatus(mailUID, EMailStatus.ReadAndPicked);
            }
            else
            {
                ChangeMailStatus(mailUID, EMailStatus.ReadNotPicked);
            }
        }
    }

    public void PickMailAttach(int mailUID)
    {
        ChangeMailStatus(mailUID, EMailStatus.ReadAndPicked);
    }

    private void ChangeMailStatus(int mailUID, EMailStatus eMailStatus)
    {
        if(mailSummaryCollection.ContainsKey(mailUID))
        {
            mailSummaryCollection[mailUID].mail_status = eMailStatus;
        }
        if(mailDataCollection.ContainsKey(mailUID))
        {
            mailDataCollection[mailUID].mail_status = eMailStatus;
        }
    }

    public MailData GetMailData(int mailUID)
    {
        if(mailDataCollection.ContainsKey(mailUID))
        {
            return mailDataCollection[mailUID];
        }
        return null;
    }

    /// <summary>
    /// mailSummaryKeyList is not cleared here, but GetMailSummaryList returns nothing for its keys
    /// while the dictionary is empty.
    /// </summary>
    public void Clear()
    {
        mailSummaryCollection.Clear();
        mailDataCollection.Clear();
    }

    /// <summary>
    /// Only entries in ReadAndPicked become Deleted. Nothing is removed from either dictionary and
    /// no change event fires.
    /// </summary>
    public void DeleteMail()
    {
        foreach(int key in mailSummaryCollection.Keys)
        {
            if(mailSummaryCollection[key].mail_status == EMailStatus.ReadAndPicked)
            {
                mailSummaryCollection[key].mail_status = EMailStatus.Deleted;
            }
        }

        foreach(int key in mailDataCollection.Keys)
        {
            if(mailDataCollection[key].mail_status == EMailStatus.ReadAndPicked)
            {
                mailDataCollection[key].mail_status = EMailStatus.Deleted;
            }
        }
    }
}
