/*
 * Downloads one file at a time over HTTP and writes it under the app's persistent data folder.
 * Download starts a coroutine that sends a GET request held in a shared field, and Update reports
 * that request's progress to the percent callback each frame. When it ends, the coroutine saves on
 * success, clears the field, then calls the success or failure callback, which stay set until
 * ClearCB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.IO;

public class MiniGameDownloadMgr : SingletonObject<MiniGameDownloadMgr>
{
    UnityWebRequest mCurWebRequest;

    Action<float> mPercentCB = null;
    Action        mOnSuccessCB = null;
    Action        mOnFailedCB  = null;
    string        mSaveToName;

    bool          mLoadFinished;
    public bool IsLoading()
    {
        // Turns false once progress reaches 1, which can happen before the coroutine has saved the
        // file and cleared the request.
        return mCurWebRequest != null && mCurWebRequest.downloadProgress < 1.0f;
    }



    public void SetPercentCB(Action<float> percentCB)
    {
        mPercentCB = percentCB;
    }

    public void SetDownloadCB(Action onSuccessCB, Action onFailedCB)
    {
        mOnSuccessCB = onSuccessCB;
        mOnFailedCB  = onFailedCB;
    }

    public void ClearCB()
    {
        mPercentCB   = null;
        mOnSuccessCB = null;
        mOnFailedCB  = null;
    }

    void Update()
    {
        if (mCurWebRequest != null)
        {
            mPercentCB?.Invoke(mCurWebRequest.downloadProgress);
        }
    }

    public void Download(string url, string saveToName)
    {
        // A call made while a request is in flight is ignored: its URL is dropped and no callback
        // fires for it.
        if (mCurWebRequest != null) { return; }

        StartCoroutine(CoDownload(url, saveToName));
    }

    IEnumerator CoDownload(string url, string saveToName)
    {
        mLoadFinished = false;
        mSaveToName = saveToName;

        mCurWebRequest = UnityWebRequest.Get(url);
        yield return mCurWebRequest.SendWebRequest();
        mLoadFinished = true;
        if(IsLoadSuccess())
        {
            // Saving must come before the field is cleared, since SaveToDisk reads the bytes from
            // the current request.
            SaveToDisk();
            mCurWebRequest = null;
            mOnSuccessCB?.Invoke();
        }
        else
        {
            mCurWebRequest = null;
            mOnFailedCB?.Invoke();
        }
    }

    bool IsLoadSuccess()
    {
        return mLoadFinished && mCurWebRequest != null && mCurWebRequest.isDone && !mCurWebRequest.isHttpError && !mCurWebRequest.isNetworkError;
    }

    bool IsLoadFailed()
    {
        return mLoadFinished && (mCurWebRequest == null || (mCurWebRequest.isDone && (mCurWebRequest.isHttpError || mCurWebRequest.isNetworkError)));
    }

    public void SaveToDisk()
    {
        try
        {
            // For example, a save name of "game.zip" becomes persistentDataPath followed by
            // "/game.zip".
            string fileName = string.Format("{0}/{1}", Application.persistentDataPath, mSaveToName);
            File.WriteAllBytes(fileName, mCurWebRequest.downloadHandler.data);
            Debug.Log("MiniGame SaveToDisk:" + fileName);
        }
        catch (IOException e)
        {
            Debug.LogError(e);
        }
    }
}
