/*
 * Downloads files over HTTP on coroutines and either saves them under the persistent data path,
 * stores them as a cache file named by checksum, or keeps their text in memory. Each public
 * download entry fills a DownloadFileInfo and starts StartLoader. StartLoader checks the target
 * path, serves cache hits from disk, and retries the request up to tryCount times. It then
 * verifies the MD5 when one is given, stores the result and sets the status through
 * OnLoadFinished. Results reach callers only through fields on the returned info. A separate
 * coroutine loads textures into a RawImage with five tries.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using System.Security.Cryptography;
using UnityEngine.UI;

public class ResDownloadMgr : SingletonObject<ResDownloadMgr>
{
    public delegate void OnFileLoaded(DownloadFileInfo info);

    private MD5CryptoServiceProvider mMd5Provider = new MD5CryptoServiceProvider();

    /// <summary>
    /// Shared by every running loader, so with overlapping downloads it holds whichever request
    /// started last, and any loader that finishes sets it back to null.
    /// </summary>
    private UnityWebRequest mCurWebRequest = null;

    // 当前下载的任务请求
    public UnityWebRequest GetCurWebRequest()
    {
        return mCurWebRequest;
    }

    // 根目录为沙盒目录/Documents
    // Http请求
    public DownloadFileInfo DownloadToDisk(string rootUrl, string localUrl, string md5)
    {
        // Five tries with errors logged; the md5 is both sent as the query value and checked
        // against the downloaded bytes.
        return Download(rootUrl, localUrl, ESaveType.Disk, md5, 5, false, "");
    }

    // 根目录为沙盒目录/Documents
    // Http请求
    public DownloadFileInfo DownloadToDiskFullUrl(string fullUrl, string localUrl)
    {
        // The full URL is used as given with no query added, one try, and no checksum check
        // because md5 is empty.
        return Download("", localUrl, ESaveType.Disk, "", 1, false, fullUrl);
    }

    public DownloadFileInfo DownloadToMemory(string rootUrl, string localUrl)
    {
        // One try with failures not logged; nothing is written, and the body text ends up in
        // info.content.
        return Download(rootUrl, localUrl, ESaveType.Memory, "", 1, true, "");
    }

    public DownloadFileInfo DownloadToCache(string rootUrl, string localUrl, string md5)
    {
        // Cache entries are stored under the md5, so a later call with the same md5 is answered
        // from disk without any request.
        return Download(rootUrl, localUrl, ESaveType.Cache, md5, 1, true, "");
    }

    public DownloadFileInfo Download(string rootUrl, string localUrl, ESaveType saveType, string md5, int tryCount,
        bool ignoreError, string fullUrl)
    {
        var info = new DownloadFileInfo();
        info.fullUrl = fullUrl;
        info.rootUrl = rootUrl;
        info.localUrl = localUrl;
        info.md5 = md5;
        info.saveType = saveType;
        info.tryCount = tryCount;
        info.ignoreError = ignoreError;
        // Returns at once, before the coroutine finishes, so status, size and content are filled
        // in later.
        info.coLoader = StartCoroutine(StartLoader(info));
        return info;
    }

    private IEnumerator StartLoader(DownloadFileInfo info)
    {
        // Rejects targets that resolve outside persistentDataPath, e.g. a localUrl of "../x";
        // Memory writes nothing, so it skips the check.
        if (info.saveType != ESaveType.Memory && !IsUnderDataPath(GetTargetDir(info)))
        {
            Debug.LogError("ResDownloadMgr invalid local path:" + info.localUrl);
            OnLoadFinished(info, EResDownloadStatus.Failed);
            yield break;
        }

        if (info.saveType == ESaveType.Cache)
        {
            var targetDir = GetTargetDir(info);
            if (File.Exists(targetDir))
            {
                // On a cache hit, size is the character count of the stored text, while a download
                // sets it to the byte count.
                info.content = File.ReadAllText(targetDir);
                info.size = info.content.Length;
                OnLoadFinished(info, EResDownloadStatus.Success);
                yield break;
            }
        }

        string md5 = string.IsNullOrEmpty(info.md5) ? System.DateTime.UtcNow.Ticks.ToString() : info.md5;
        string url = info.rootUrl + info.localUrl + "?md5=" + md5;
        if (!string.IsNullOrEmpty(info.fullUrl))
        {
            url = info.fullUrl;
        }

        for (int i = 0; i < info.tryCount; ++i)
        {
            var request = UnityWebRequest.Get(url);
            mCurWebRequest = request;
            info.webRequest = request;
            yield return request.SendWebRequest();

            if (request != null && request.isDone && !request.isHttpError &&
                !request.isNetworkError)
            {
                if (!string.IsNullOrEmpty(info.md5))
                {
                    string writeOutMd5 = Util.CalcFileMd5(mMd5Provider, request.downloadHandler.data);
                    if (writeOutMd5 != info.md5)
                    {
                        Debug.LogError(string.Format("download file md5 error:{0}, {1}, {2}", info.localUrl,
                            writeOutMd5, info.md5));
                        // A checksum mismatch uses up a try without the one-second pause that the
                        // error branch takes.
                        continue;
                    }
                }


                info.size = request.downloadHandler.data.Length;
                // Disk only saves the bytes, Memory only keeps the text, and Cache does both.
                if (info.saveType == ESaveType.Disk || info.saveType == ESaveType.Cache)
                {
                    SaveToDisk(info, request.downloadHandler.data);
                }

                if (info.saveType == ESaveType.Memory || info.saveType == ESaveType.Cache)
                {
                    info.content = request.downloadHandler.text;
                }

                OnLoadFinished(info, EResDownloadStatus.Success);
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
        }

        // Reached after every try fails, or right away when tryCount is zero or less.
        OnLoadFinished(info, EResDownloadStatus.Failed);
        if (!info.ignoreError)
        {
            Debug.LogError("ResDownloadMgr load file error:" + url);
        }
    }


    private void OnLoadFinished(DownloadFileInfo downloadInfo, EResDownloadStatus status)
    {
        downloadInfo.status = status;
        // Clears the shared request even when another loader started a newer one.
        mCurWebRequest = null;
    }

    private void SaveToDisk(DownloadFileInfo info, byte[] bytes)
    {
        try
        {
            string targetDir = GetTargetDir(info);
            CreateFileDir(targetDir);
            File.WriteAllBytes(targetDir, bytes);
        }
        catch (IOException e)
        {
            // Only IOException is caught and logged here.
            Debug.LogError(e.ToString());
        }
    }


    private static bool IsUnderDataPath(string path)
    {
        try
        {
            // The root is given exactly one trailing separator, so a root of "/d/app" does not
            // match "/d/app2/x"; the comparison is ordinal and case-sensitive.
            string root = Path.GetFullPath(Application.persistentDataPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            // Any path that GetFullPath cannot resolve counts as outside the root.
            return false;
        }
    }

    private string GetTargetDir(DownloadFileInfo info)
    {
        if (info.saveType == ESaveType.Cache)
        {
            // Cache files live in the ___Cache folder and are named by md5 alone, whatever the
            // localUrl.
            return string.Format("{0}/{1}/{2}", Application.persistentDataPath, "___Cache", info.md5);
        }
        else
        {
            return Application.persistentDataPath + "/" + info.localUrl;
        }
    }

    public void LoadImageFromNet(string url, RawImage image, System.Action<Texture2D, string> cb)
    {
        StartCoroutine(CoLoadImageFromNet(url, image, cb));
    }

    private IEnumerator CoLoadImageFromNet(string url, RawImage image, System.Action<Texture2D, string> cb)
    {
        for (int i = 0; i < 5; ++i)
        {
            // This local hides the field, so image loads never change what GetCurWebRequest
            // returns.
            UnityWebRequest mCurWebRequest = UnityWebRequestTexture.GetTexture(url);
            yield return mCurWebRequest.SendWebRequest();
            if (mCurWebRequest.isDone && !mCurWebRequest.isHttpError && !mCurWebRequest.isNetworkError)
            {
                Texture2D texture = DownloadHandlerTexture.GetContent(mCurWebRequest);
                if (image != null)
                {
                    image.texture = texture;
                }

                // The callback runs only on success; after five failures, only an error is logged.
                cb?.Invoke(texture, url);
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
        }

        Debug.LogError("LoadFromNet failed:" + url);
    }

    public static void CreateFileDir(string filePath)
    {
        var fileName = Path.GetFileName(filePath);
        // Removes the file name text to leave the directory, e.g. "root/sub/f.txt" gives
        // "root/sub/", which is created along with any missing parents.
        Directory.CreateDirectory(filePath.Replace(fileName, ""));
    }

    public enum ESaveType
    {
        Disk,
        Cache,
        Memory,
    }

    /// <summary>
    /// Holds the state of one download: the inputs set by Download, and size, content, status and
    /// webRequest filled in by the loader.
    /// </summary>
    public class DownloadFileInfo
    {
        public int size = 0;
        public ESaveType saveType = ESaveType.Disk;
        public bool ignoreError = false;
        public EResDownloadStatus status;
        public Coroutine coLoader = null;
        public UnityWebRequest webRequest = null;
        public string fullUrl = "";
        public string localUrl = "";
        public string md5 = "";
        public int tryCount = 5;
        public string rootUrl = "";
        public string content = "";
    }
}
