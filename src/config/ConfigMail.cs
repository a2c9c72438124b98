/// <summary>
/// 邮件
/// </summary>
public class ConfigMail : ConfigRowAutoParse
{
    /// <summary>
    /// 邮件类型
    /// </summary>
    public int mail_type;

    /// <summary>
    /// 邮件图标
    /// </summary>
    public string mail_icon;


    /// <summary>
    /// 标题
    /// </summary>
    public string mail_title;

    /// <summary>
    /// 内容模板，内容里的关键词会被替换
    /// </summary>
    public string content_template;


    /// <summary>
    /// 主键
    /// </summary>
    /// <returns></returns>
    public override int GetKeyID()
    {
        return this.mail_type;
    }
}


/// <summary>
/// 邮件列表
/// </summary>
public class ConfigMailList : TConfigList<ConfigMail>
{
    public ConfigMail FindMail(int type)
    {
        return Find(type);
    }
}
