// 下载结果（ResDownloadMgr.DownloadFileInfo.status）；未完成时为默认值 Failed
public enum EResDownloadStatus
{
    /// <summary>
    /// Declaration order makes Failed 0 and Success 1.
    /// </summary>
    Failed,
    Success,
}
