/*
 * Runs the game's startup install: Awake removes any existing GlobalObject singleton, and Start
 * sets global constants and screen values, creates Config, adds AssetLoaderMgr and ResDownloadMgr
 * to this object, awaits CoMiniInstaller, then loads the Login scene. CoMiniInstaller sets the
 * patch URL and CDN root, loads every config table with progress shown through SetPercent, and
 * then waits on the VersionMgr client version check. CoInstall builds three file lists (CDN,
 * package, persistent local), picks by Md5 which files to fetch, and hands each one to CoDownload.
 * CoDownload records each finished file in the shared local list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Networking;

public class UIInstaller : MonoBehaviour
{
	public UILabel loadingLabel;
	public UIProgressBar loadingSlider;
	public GameObject loadingNode;

	/// <summary>
	/// CoInstall fills localFileListCSV and localFileListName, and CoDownload appends to them, so
	/// CoDownload depends on CoInstall having run first.
	/// </summary>
	ConfigFileVersionInfoList localFileListCSV;
	ResDownloadMgr.DownloadFileInfo mDownloadFileInfo;
	string localFileListName;


#region 流程
	void Awake()
	{
		if (SingletonObject<GlobalObject>.Get() != null)
		{
			// DestroyImmediate removes the old instance within this frame, not at the end of the
			// frame.
			DestroyImmediate(SingletonObject<GlobalObject>.Get().gameObject);
		}
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);

		Constant.useAssetBundle = true;
		Constant.DeviceScreenWidth = Screen.width;
		Constant.DeviceScreenHeight = Screen.height;
		if (Util.IsMobile())
		{
			Application.targetFrameRate = 30;
			Util.SetResolution(false);
		}
		// Config must exist before CoMiniInstaller, which calls
		// SingletonObject<Config>.Get().LoadAll.
		Config.Create();

		gameObject.AddComponent<AssetLoaderMgr>();
		gameObject.AddComponent<ResDownloadMgr>();
		// Login loads only after the config load and the version check have both completed.
		yield return StartCoroutine(CoMiniInstaller());

		ResLoader.LoadScene("Login");

		yield return new WaitForEndOfFrame();
	}

    /// <summary>
    /// Yields until OverrideApkPatchUrl is non-empty, or until 10 seconds of Time.time have passed
    /// since construction. For example, if it is built at 3.0 it stops by 13.0 even when no URL has
    /// arrived.
    /// </summary>
    class WaitApkUrlReady : CustomYieldInstruction
    {
	    float mInitTime;
	
	    public WaitApkUrlReady()
	    {
		    mInitTime = Time.time;
	    }
	    public override bool keepWaiting
	    {
		    get
			{
				return string.IsNullOrEmpty(Constant.OverrideApkPatchUrl) && Time.time - mInitTime < 10f;
		    }
	    }
    }

	IEnumerator CoMiniInstaller()
	{
		Constant.OverrideApkPatchUrl = Constant.GetDefaultApkPatchUrl();
		Debug.Log($"Init OverrideApkPatchUrl={Constant.OverrideApkPatchUrl}");
		
		// "asset" is appended with no separator added.
		string cdn = Constant.GetCDN() + "asset";
		AddressableConfig.CdnRootUrl = cdn;
		Debug.Log($"CDN={cdn}");

		asyncAssetLoader = new AsyncAssetListLoader("login");

		// 最开始加载所有配置表
		yield return StartCoroutine(SingletonObject<Config>.Get().LoadAll(SetPercent));

		Debug.Log("InstallFinished");
		yield return StartCoroutine(CoUpdateVersion());
	}

	IEnumerator CoUpdateVersion()
	{
		if (SingletonObject<VersionMgr>.Get() == null)
		{
			new GameObject("VersionMgr").AddComponent<VersionMgr>();
		}
		yield return SingletonObject<VersionMgr>.Get().CoCheckClientVersion();
	}

	AsyncAssetListLoader asyncAssetLoader;

	/// <summary>
	/// Progress callback for Config.LoadAll; the value goes straight to the slider.
	/// </summary>
	void SetPercent(float percent)
	{
		this.SetLoadingUI("资源加载中", percent);
	}

	/// <summary>
	/// 安装启动器
	/// </summary>
	/// <returns></returns>
	IEnumerator CoLauncher()
	{
		string launcherPath = Application.persistentDataPath + "/YXLRLaunch.exe";
		// The launcher is fetched only when no copy is in persistentDataPath, and the shortcut is
		// made only after a download without error.
		if (!File.Exists(launcherPath))
		{
			WWW www = new WWW(@"http://launcher.example/pc/launcher/YXLRLaunch.exe");
			yield return www;
			if (www.error == null)
			{
				File.WriteAllBytes(launcherPath, www.bytes);
				//创建快捷方式
				ShortCut shortCut = new ShortCut();
				shortCut.Create(launcherPath);
			}
		}
	}


	IEnumerator CoInstall()
	{
		//网络资源
		ConfigFileVersionInfoList netFileListCSV = new ConfigFileVersionInfoList();
		// With no CDN the network list stays empty, so the package list alone decides what is
		// installed.
		if (!string.IsNullOrEmpty(Constant.GetCDN()))
		{
			Debug.Log($"CDN={Constant.GetCDN()}");
			var netVersionNumber = Util.GetBigVersion(Util.GetVersion());
			string netAssetUrl = Constant.GetCDN() + netVersionNumber + "/Asset/";
			ResDownloadMgr.DownloadFileInfo netFileSystemMd5Loader = SingletonObject<ResDownloadMgr>.Get().DownloadToMemory(netAssetUrl, "FileSystemMd5.yxlr");
			yield return netFileSystemMd5Loader.coLoader;
			if(netFileSystemMd5Loader.status == EResDownloadStatus.Success)
			{
				// The Md5 list's content is passed along with the request for the file list
				// itself.
				ResDownloadMgr.DownloadFileInfo netFileSystemLoader = SingletonObject<ResDownloadMgr>.Get().DownloadToCache(netAssetUrl, "FileSystem.yxlr", netFileSystemMd5Loader.content);
				yield return netFileSystemLoader.coLoader;
				if (netFileSystemLoader.status == EResDownloadStatus.Success)
				{
					netFileListCSV.LoadContent("FileSystem", netFileSystemLoader.content);
					foreach (var item in netFileListCSV.values)
					{
						// rootUrl tells CoDownload where each entry is fetched from later.
						item.rootUrl = netAssetUrl;
					}
				}
			}
		}

		ResDownloadMgr.DownloadFileInfo pkgFileSystemLoader = SingletonObject<ResDownloadMgr>.Get().DownloadToMemory(Util.path(), "FileSystem.yxlr");
		yield return pkgFileSystemLoader.coLoader;

		ConfigFileVersionInfoList pkgFileListCSV = new ConfigFileVersionInfoList();
		if (pkgFileSystemLoader.status == EResDownloadStatus.Success)
		{
			pkgFileListCSV.LoadContent("FileSystem", pkgFileSystemLoader.content);
			foreach (var item in pkgFileListCSV.values)
			{
				// Package entries get the package path as their source, so they can be chosen over
				// CDN copies.
				item.rootUrl = Util.path();
			}
		}

		//本地资源
		localFileListCSV = new ConfigFileVersionInfoList();
		var localRoot = Application.persistentDataPath;
		localFileListName = localRoot + "/FileSystem.yxlr";
		if (File.Exists(localFileListName))
		{
			var localFileSystem = File.ReadAllText(localFileListName);
			if (!string.IsNullOrEmpty(localFileSystem))
			{
				localFileListCSV.LoadContent(localFileListName, localFileSystem);
			}

		}

		//资源列表
		HashSet<string> allFileSet = new HashSet<string>();
	
		// allFileSet is the union of package and network file names. Local entries not in it are
		// dropped from the local list below.
		foreach (var fileVerInfo in pkgFileListCSV.values)
		{
			allFileSet.Add(fileVerInfo.File);
		}

		foreach (var fileVerInfo in netFileListCSV.values)
		{
			allFileSet.Add(fileVerInfo.File);
		}

		List<ConfigFileVersionInfo> removeList = new List<ConfigFileVersionInfo>();
		//遍历1 记录本地旧版本中废弃的资源
		foreach (var locFile in localFileListCSV.values)
		{
			if (!allFileSet.Contains(locFile.File))
			{
				removeList.Add(locFile);
			}
		}

		//遍历2 清除本地旧版本中废弃的资源
		foreach (var item in removeList)
		{
			localFileListCSV.values.Remove(item);
		}


        //遍历3 找出真正需要更新的本地资源
        List<ConfigFileVersionInfo> changeFileVerstionInfoList = new List<ConfigFileVersionInfo>();

		//遍历all
		foreach (var f in allFileSet)
		{
			//包内版本
			var mFileVerInfo = pkgFileListCSV.Find(f);
			//网络版本
			var nFileVerInfo = netFileListCSV.Find(f);
            //本地已有的版本
			var lFileVerInfo = localFileListCSV.Find(f);

			//情况1：网络版本和本地版本相同，那么什么也不用做
			//情况2：网络版本和本地版本有冲突，会把资源包的资源装在本地

			//遍历分析
			if (nFileVerInfo != null && lFileVerInfo != null && nFileVerInfo.Md5 == lFileVerInfo.Md5)
            {
	            //网络和本地一样，啥都不用做
			}
			else
			{
				// The network version wins whenever it differs from the local copy or no local
				// copy exists. The package copy is used instead when its Md5 matches the network
				// one. For example, with network A, local B and package A, the package entry is
				// queued and read from Util.path(). The package alone is used only when there is
				// no network entry.
				if (nFileVerInfo != null && (lFileVerInfo == null || nFileVerInfo.Md5 != lFileVerInfo.Md5)) // 装网络的情况
				{
					if (mFileVerInfo != null && mFileVerInfo.Md5 == nFileVerInfo.Md5)
						changeFileVerstionInfoList.Add(mFileVerInfo);
					else
						changeFileVerstionInfoList.Add(nFileVerInfo);

				}
				else if (mFileVerInfo != null && (lFileVerInfo == null || mFileVerInfo.Md5 != lFileVerInfo.Md5) ) // 装本地资源
				{
					changeFileVerstionInfoList.Add(mFileVerInfo);
				}
			}
		}


		//应用
		if (changeFileVerstionInfoList.Count > 0)
		{
			foreach (var remove in changeFileVerstionInfoList)
			{
				// Replaced entries are removed and the list saved before any download starts. A
				// file whose download fails then has no entry, so the next run picks it again.
				localFileListCSV.RemoveEntry(remove.File);
			}
			localFileListCSV.SaveCSV(localFileListName);

			loadingNode.SetActive(true);
			SetLoadingUI(0, changeFileVerstionInfoList.Count);
			// The call above sets the slider to 1/total, so it is reset to 0 here.
			loadingSlider.value = 0;
	
			for (var i = 0; i < changeFileVerstionInfoList.Count; ++i)
			{
				var info = changeFileVerstionInfoList[i];
				yield return StartCoroutine(CoDownload(info.rootUrl, info));
				// Files are downloaded one at a time. After file i finishes, the label reads
				// i/total and the slider (i+1)/total; with 4 files, after the first the label is
				// 0/4 and the slider 0.25.
				SetLoadingUI(i, changeFileVerstionInfoList.Count);
			}
			SetLoadingUI(changeFileVerstionInfoList.Count, changeFileVerstionInfoList.Count);
		}
        //保存本地文件列表
        localFileListCSV.SaveCSV(localFileListName);

        Debug.Log("file list loaded");
	}

	IEnumerator CoDownload(string rootPath, ConfigFileVersionInfo info)
	{
		// The expected Md5 is passed to the download. mDownloadFileInfo holds only the current
		// download and is cleared afterwards.
		mDownloadFileInfo = SingletonObject<ResDownloadMgr>.Get().DownloadToDisk(rootPath, info.File, info.Md5);
		yield return mDownloadFileInfo.coLoader;
		if(mDownloadFileInfo.status == EResDownloadStatus.Success)
		{
			localFileListCSV.Append(localFileListName, info);
		}
		mDownloadFileInfo = null;
	}

	IEnumerator CoPkgABInstaller(string fileName)
	{
		string pkgABWWWPath = Util.path() + fileName + ".assetbundle";
		var pkgABWWW = UnityWebRequest.Get(pkgABWWWPath);
		yield return pkgABWWW.SendWebRequest();
		// On a request error nothing is written and no error is reported.
		if (pkgABWWW.error == null)
		{
			File.WriteAllBytes(Application.persistentDataPath + "/" + fileName + ".assetbundle", pkgABWWW.downloadHandler.data);
		}
	}
#endregion



#region 视图

	void SetLoadingUI(int i, int total)
	{
		this.loadingNode.SetActive(true);
		loadingLabel.text = string.Format("游戏正在安装更新包 {0}/{1}", i, total);
		loadingSlider.value = (float)(i + 1) / (float)total;
	}

	void SetLoadingUI(string msg, float percent)
	{
		this.loadingNode.SetActive(true);
		loadingLabel.text = msg;
		loadingSlider.value = percent;
	}

	UnityWebRequest mCurWebReq;
	/// <summary>
	/// While mCurWebReq is non-null, the slider follows its download progress each frame.
	/// </summary>
	void Update()
	{
		if (mCurWebReq != null)
		{
			loadingSlider.value = mCurWebReq.downloadProgress;
		}
	}

#endregion





}
