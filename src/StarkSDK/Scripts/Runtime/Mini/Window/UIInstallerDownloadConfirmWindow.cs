/*
 * Confirmation window for downloading and installing an APK update. When shown, it offers install
 * if the saved patch version matches VersionMgr.netVersion and the APK is on disk; otherwise it
 * asks to download. OnOK and OnRetry start CoDownloadAPK, whose request Update mirrors on the
 * slider. Success saves the version file and shows the install view, and failure offers retry or a
 * browser download. The four Set*View methods each toggle the same buttons and slider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Networking;

public class UIInstallerDownloadConfirmWindow : UIWindow
{
	public UILabel msgLabel;
	public UIProgressBar loadingSlider;
	public UIButton btnOK;
	public UIButton btnInstall;
	public UIButton btnWebInstall;
	public UIButton btnRetry;
	UnityWebRequest mCurWebReq;

	override protected void OnShowFinished()
	{
		base.OnShowFinished();

		// ReadPatchVersionFile returns an empty string when the file is missing or unreadable.
		if (ReadPatchVersionFile() == SingletonObject<VersionMgr>.Get().netVersion
		    && System.IO.File.Exists(GetLocalApkPath()))
		{
			SetInstallView();
		}
		else
		{
			SetDefaultView();
		}
	}

	protected override void Update()
	{
		base.Update();
		if (mCurWebReq != null)
		{
			// mCurWebReq is set only during CoDownloadAPK, so the slider moves only while an APK
			// download runs.
			loadingSlider.value = mCurWebReq.downloadProgress;
		}
	}

	public void OnOK()
	{
		SetLoadingView();
		StartCoroutine(CoDownloadAPK(Constant.OverrideApkPatchUrl, SingletonObject<VersionMgr>.Get().netVersion));
	}

	public void OnInstall()
	{
		try
		{
			Util.InstallApk(GetLocalApkPath());
		}
		catch(System.Exception)
		{
			// A failed install shows the retry and web buttons instead of throwing.
			SetFailedView();
		}
	}

	public void OnWeb()
	{
		Application.OpenURL(Constant.OverrideApkPatchUrl);
	}

	public void OnRetry()
	{
		OnOK();
	}


	private IEnumerator CoDownloadAPK(string url, string netVersion)
	{
		// netVersion is passed as a version query parameter on the patch URL.
		string apkUrl = url + "?version=" + netVersion;
		string fileName = "yxlr.apk";
		Debug.Log($"CoDownloadAPK apkUrl={apkUrl}");
		// The file name matches the one GetLocalApkPath builds.
		ResDownloadMgr.DownloadFileInfo netAPK = SingletonObject<ResDownloadMgr>.Get().DownloadToDiskFullUrl(apkUrl, fileName);
		loadingSlider.value = 0;
		mCurWebReq = netAPK.webRequest;
		SetLoadingView();
		yield return netAPK.coLoader;
		if (netAPK.status == EResDownloadStatus.Success)
		{
			SetInstallView();
			// The version file is written only after a successful download, so OnShowFinished
			// pairs that version with a finished APK.
			SavePatchVersionFile(netVersion);
		}
		else
		{
			SetFailedView();
		}
		// Cleared after the download so Update stops polling the finished request.
		mCurWebReq = null;
	}

	private string GetLocalApkPath()
	{
		return Application.persistentDataPath + "/" + "yxlr.apk";
	}
	private string GetLocalPatchVersionPath()
	{
		return Application.persistentDataPath + "/" + "yxlr_path_version.txt";
	}

	private void SavePatchVersionFile(string netVersion)
	{
		try
		{
			File.WriteAllText(GetLocalPatchVersionPath(), netVersion);
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}
	}
	private string ReadPatchVersionFile()
	{
		try
		{
			// Read failures are logged and fall through to the empty-string return.
			if (System.IO.File.Exists(GetLocalPatchVersionPath()))
			{
				return File.ReadAllText(GetLocalPatchVersionPath());
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}
		return "";
	}

	private void SetDefaultView()
	{
		this.msgLabel.text = string.Format("发现新版本{0}，是否下载?", SingletonObject<VersionMgr>.Get().netVersion);
		this.btnOK.gameObject.SetActive(true);
		this.btnInstall.gameObject.SetActive(false);
		this.btnWebInstall.gameObject.SetActive(false);
		this.btnRetry.gameObject.SetActive(false);
		this.loadingSlider.gameObject.SetActive(false);
	}

	private void SetLoadingView()
	{
		this.msgLabel.text = string.Format("更新包下载中，请稍候");
		this.btnOK.gameObject.SetActive(false);
		this.btnInstall.gameObject.SetActive(false);
		this.btnWebInstall.gameObject.SetActive(false);
		this.btnRetry.gameObject.SetActive(false);
		this.loadingSlider.gameObject.SetActive(true);
	}

	private void SetInstallView()
	{
		this.msgLabel.text = string.Format("更新包下载完成，是否现在安装");
		this.btnOK.gameObject.SetActive(false);
		this.btnInstall.gameObject.SetActive(true);
		this.btnWebInstall.gameObject.SetActive(false);
		this.btnRetry.gameObject.SetActive(false);
		this.loadingSlider.gameObject.SetActive(false);
	}

	private void SetFailedView()
	{
		this.msgLabel.text = string.Format("更新包下载失败");
		this.btnOK.gameObject.SetActive(false);
		this.btnInstall.gameObject.SetActive(false);
		// The web button opens OverrideApkPatchUrl in a browser as an alternative after a failure.
		this.btnWebInstall.gameObject.SetActive(true);
		this.btnRetry.gameObject.SetActive(true);
		this.loadingSlider.gameObject.SetActive(false);
	}
}
