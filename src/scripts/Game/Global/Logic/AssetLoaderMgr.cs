/*
 * Brings the local asset cache up to date by comparing three file lists: one downloaded from the
 * CDN when one is configured, one shipped in the package under Util.path(), and the cached list in
 * persistentDataPath. CoUpdate merges them into changeFileVerstionInfoList, downloads the changed
 * files named in the domain's stream sequence first, and leaves the rest for StartLoadOtherFiles,
 * so that method must run after StartLoadBaseFiles has finished. localFileListCSV is the shared
 * record of what is on disk: changed entries are dropped from it and saved before downloading, and
 * each one is appended back only after its download succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public class AssetLoaderMgr : SingletonObject<AssetLoaderMgr>
{
    /// <summary>
    /// Reports progress after each download attempt, failed or not, as the attempt number and the
    /// total queued for that pass.
    /// </summary>
    public delegate void OnProgressChanged(int loadedCount, int totalCount);

    /// <summary>
    /// Cached files on disk; saved to localFileListName and published to Constant.fileInfoList when
    /// a pass ends.
    /// </summary>
    private ConfigFileVersionInfoList localFileListCSV;
    private ConfigFileVersionInfoList netFileListCSV = new ConfigFileVersionInfoList();
    /// <summary>
    /// Files whose cached copy is missing or stale; after CoUpdate it holds only the ones not in
    /// the stream sequence, which StartLoadOtherFiles then downloads.
    /// </summary>
    private List<ConfigFileVersionInfo> changeFileVerstionInfoList = new List<ConfigFileVersionInfo>();
    private string localFileListName;
    private Coroutine mCoStartLoadOtherFiles;
    private OnProgressChanged mOnOtherFileChanged;

    /// <summary>
    /// Reads StreamSequence_&lt;domain&gt; from Resources, one bundle name per line, and starts
    /// CoUpdate. A line "ui" becomes "ui.assetbundle", and StreamingAssets then lua.assetbundle are
    /// put first. If the text asset is missing the order list stays empty, so CoUpdate downloads
    /// nothing and every change waits for StartLoadOtherFiles.
    /// </summary>
    public Coroutine StartLoadBaseFiles(OnProgressChanged cb, LevelStartor.EDomain domain)
    {
        List<string> streamOrderList = new List<string>();
        var asset = Resources.Load<TextAsset>("StreamSequence_" + domain);
        if (asset != null)
        {
            var lines = asset.text.Split('\n');
            foreach (var line in lines)
            {
                streamOrderList.Add(line.Trim() + ".assetbundle");
            }

            streamOrderList.Insert(0, "StreamingAssets");
            streamOrderList.Insert(1, "lua.assetbundle");
        }

        return StartCoroutine(CoUpdate(streamOrderList, cb));
    }

    private System.Collections.IEnumerator CoUpdate(List<string> streamOrderList, OnProgressChanged cb)
    {
        // The remote list is fetched only when a CDN is configured; its request is given the
        // downloaded MD5 file's content, and each entry's rootUrl points at <CDN><big
        // version>/Asset/ so it is fetched from there later.
        if (!string.IsNullOrEmpty(Constant.GetCDN()))
        {
            var version = Util.GetBigVersion(Util.GetVersion());
            var netAssetUrl = Constant.GetCDN() + version + "/Asset/";
            var netFileSystemMd5Loader =
                SingletonObject<ResDownloadMgr>.Get().DownloadToMemory(netAssetUrl,
                    "FileSystemMd5.yxlr");
            yield return netFileSystemMd5Loader.coLoader;
            if (netFileSystemMd5Loader.status == EResDownloadStatus.Success)
            {
                var netFileSystemLoader = SingletonObject<ResDownloadMgr>.Get().DownloadToCache(netAssetUrl, "FileSystem.yxlr",
                    netFileSystemMd5Loader.content);
                yield return netFileSystemLoader.coLoader;
                if (netFileSystemLoader.status == EResDownloadStatus.Success)
                {
                    netFileListCSV.LoadContent("FileSystem", netFileSystemLoader.content);
                    foreach (var item in netFileListCSV.values)
                    {
                        item.rootUrl = netAssetUrl;
                    }
                }
            }
        }


        // The packaged list is always read; its entries point back at Util.path() so files whose
        // package copy matches can be fetched from there instead of the CDN.
        var pkgFileSystemLoader = SingletonObject<ResDownloadMgr>.Get().DownloadToMemory(Util.path(), "FileSystem.yxlr");
        yield return pkgFileSystemLoader.coLoader;

        var pkgFileListCSV = new ConfigFileVersionInfoList();
        if (pkgFileSystemLoader.status == EResDownloadStatus.Success)
        {
            pkgFileListCSV.LoadContent("FileSystem", pkgFileSystemLoader.content);
            foreach (var item in pkgFileListCSV.values)
            {
                item.rootUrl = Util.path();
            }
        }


        // The local list is rebuilt on every pass; a missing or empty file leaves it empty, so
        // every known file counts as changed.
        localFileListCSV = new ConfigFileVersionInfoList();
        string localDataPath = Application.persistentDataPath;
        localFileListName = localDataPath + "/FileSystem.yxlr";

        if (File.Exists(localFileListName))
        {
            var localFileListContent = File.ReadAllText(localFileListName);
            if (!string.IsNullOrEmpty(localFileListContent))
            {
                localFileListCSV.LoadContent(localFileListName, localFileListContent);
            }
        }
        

        HashSet<string> fileSet = new HashSet<string>();
        foreach (var item in pkgFileListCSV.values)
        {
            fileSet.Add(item.File);
        }

        foreach (var item in netFileListCSV.values)
        {
            fileSet.Add(item.File);
        }

        //清理缓存目录中多余的旧文件，不然StreamSequence.csv会导致资源重复下载
        var clearList = new List<ConfigFileVersionInfo>();
        foreach (var item in localFileListCSV.values)
        {
            if (!fileSet.Contains(item.File))
            {
                clearList.Add(item);
            }
        }

        foreach (var item in clearList)
        {
            localFileListCSV.values.Remove(item);
        }

        changeFileVerstionInfoList.Clear();
        Dictionary<string, ConfigFileVersionInfo> changeFileVersionInfoHashset =
            new Dictionary<string, ConfigFileVersionInfo>();
        // For each file: if the CDN entry exists and matches the cache, nothing is queued.
        // Otherwise the package entry is queued when its MD5 equals the CDN's, else the CDN entry;
        // with no CDN entry, the package entry is queued when the cache lacks it or differs.
        // Example: CDN X, cache Y, package X queues the package entry, fetched from Util.path().
        foreach (var file in fileSet)
        {
            var pkgFile = pkgFileListCSV.Find(file);
            var netFile = netFileListCSV.Find(file);
            var cacheFile = localFileListCSV.Find(file);
            if (netFile == null || cacheFile == null || netFile.Md5 != cacheFile.Md5)
            {
                if (netFile != null)
                {
                    if (cacheFile == null || netFile.Md5 != cacheFile.Md5)
                    {
                        if (pkgFile != null && pkgFile.Md5 == netFile.Md5)
                        {
                            changeFileVerstionInfoList.Add(pkgFile);
                        }
                        else
                        {
                            changeFileVerstionInfoList.Add(netFile);
                        }
                    }
                }
                else if (pkgFile != null && (cacheFile == null || pkgFile.Md5 != cacheFile.Md5))
                {
                    changeFileVerstionInfoList.Add(pkgFile);
                }
            }
        }

        // Changed entries are removed from the local list and saved before any download, so an
        // interrupted update leaves them unlisted and they are queued again on the next run.
        if (changeFileVerstionInfoList.Count > 0)
        {
            foreach (var info in changeFileVerstionInfoList)
            {
                localFileListCSV.RemoveEntry(info.File);
                changeFileVersionInfoHashset[info.File] = info;
            }

            localFileListCSV.SaveCSV(localFileListName);

            // LoadSequence moves changes named in the stream order into orderChangeFileList, in
            // that order, and removes them from changeFileVerstionInfoList.
            if (streamOrderList != null && streamOrderList.Count > 0)
            {
                var orderChangeFileList = new List<ConfigFileVersionInfo>();
                LoadSequence(streamOrderList, changeFileVersionInfoHashset, orderChangeFileList,
                    changeFileVerstionInfoList);

                for (int i = 0; i < orderChangeFileList.Count; i++)
                {
                    var info = orderChangeFileList[i];
                    yield return StartCoroutine(CoDownload(info.rootUrl, info));
                    if (cb != null)
                    {
                        cb(i + 1, orderChangeFileList.Count);
                    }
                }
            }
        }

        // Saves even when nothing changed, so Constant.fileInfoList is set after every pass.
        SaveLocalFileListCSV();
    }

    /// <summary>
    /// Returns null when nothing is left to download; otherwise starts one pass over the remaining
    /// changes and returns its coroutine.
    /// </summary>
    public Coroutine StartLoadOtherFiles(OnProgressChanged cb)
    {
        if (changeFileVerstionInfoList.Count > 0)
        {
            if (mCoStartLoadOtherFiles != null)
            {
                mCoStartLoadOtherFiles = null;
            }

            mCoStartLoadOtherFiles = StartCoroutine(CoStartLoadOtherFiles(cb));
            return mCoStartLoadOtherFiles;
        }

        return null;
    }

    private System.Collections.IEnumerator CoStartLoadOtherFiles(OnProgressChanged cb)
    {
        for (int i = 0; i < changeFileVerstionInfoList.Count; i++)
        {
            var info = changeFileVerstionInfoList[i];
            yield return StartCoroutine(CoDownload(info.rootUrl, info));
            if (cb != null)
            {
                cb(i + 1, changeFileVerstionInfoList.Count);
            }
        }

        SaveLocalFileListCSV();
        mCoStartLoadOtherFiles = null;
    }

    private void SaveLocalFileListCSV()
    {
        localFileListCSV.SaveCSV(localFileListName);
        Constant.fileInfoList = localFileListCSV;
    }

    /// <summary>
    /// Walks streamOrderList rather than the changes, so download order follows the sequence file;
    /// names with no pending change are skipped.
    /// </summary>
    private void LoadSequence(List<string> streamOrderList,
        Dictionary<string, ConfigFileVersionInfo> changeFileVersionInfoHashset,
        List<ConfigFileVersionInfo> orderChangeFileList, List<ConfigFileVersionInfo> changeFileVerstionInfoList)
    {
        foreach (var file in streamOrderList)
        {
            if (changeFileVersionInfoHashset.ContainsKey(file))
            {
                var info = changeFileVersionInfoHashset[file];
                orderChangeFileList.Add(info);
                changeFileVerstionInfoList.Remove(info);
            }
        }
    }

    /// <summary>
    /// On failure nothing is appended, so the file stays out of the local list and is queued again
    /// on the next CoUpdate.
    /// </summary>
    private IEnumerator CoDownload(string rootPath, ConfigFileVersionInfo info)
    {
        var mDownloadFileInfo = SingletonObject<ResDownloadMgr>.Get().DownloadToDisk(rootPath, info.File, info.Md5);
        yield return mDownloadFileInfo.coLoader;
        if (mDownloadFileInfo.status == EResDownloadStatus.Success)
        {
            Debug.Log("File Load Success:" + info.File);
            localFileListCSV.Append(localFileListName, info);
        }
    }
}
