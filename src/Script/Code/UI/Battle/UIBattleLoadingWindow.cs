/*
 * Loading screen that shows progress while the next scene loads. OnShowFinished fills its labels
 * from ResLoader's static loading fields, toggles the first or last group by loading index, and
 * starts CoLoad. CoLoad stores the preload and scene handles in three fields. Each frame, Update
 * reads whichever handles are valid to drive the slider and the percent label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

public class UIBattleLoadingWindow : UIWindow
{
    public UILabel labelIndex;
    public UILabel labelMsg;
    public UILabel tipLabel;
    public UILabel progressLabel;
    public UISlider slider;
    public UITexture bgTex;
    public float loadDelay = 3f;
    public GameObject[] firstGroup;
    public GameObject[] lastGroup;


    /// <summary>
    /// These handles are written by CoLoad and read in Update; a handle that was never set is not
    /// valid and adds nothing to the progress.
    /// </summary>
    AsyncOperationHandle<SceneInstance> mAsync;
    AsyncOperationHandle<GameObject> mSceneAsync;
    AsyncOperationHandle<GameObject> mBuildingAsync;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        labelIndex.text = ResLoader.loadingIndex.ToString();
        labelMsg.text = ResLoader.loadingMsg;
        ConfigTipText tip = SingletonObject<Config>.Get().tip_text.GetRandomTip();
        if (tip != null)
        {
            tipLabel.text = tip.GetContent();
        }
        // Loading index 0 shows firstGroup and hides lastGroup. Any other index does the reverse
        // and also plays the loading music.
        bool first = ResLoader.loadingIndex == 0;
        foreach (GameObject o in firstGroup)
        {
            o.SetActive(first);
        }
        foreach (GameObject o in lastGroup)
        {
            o.SetActive(!first);
        }
        if (!first)
        {
            SingletonObject<SoundMgr>.Get()?.PlayMusic("Game_LoadingB");
        }
        StartCoroutine(CoLoad(loadDelay));
    }

    protected override void Update()
    {
        base.Update();
        if (slider != null)
        {
            float c = 0;
            // In the Battle domain the scene prefab weighs 40% and the building and scene load 30%
            // each. For example, a finished prefab, a half-done building and no scene load give
            // 0.4 + 0.15 = 0.55, shown as 加载中:55%. Other domains use the scene load alone.
            if (ResLoader.loadingAssetUpdateDomain == LevelStartor.EDomain.Battle)
            {
                if (mSceneAsync.IsValid()) { c += mSceneAsync.PercentComplete * 0.4f; }
                if (mBuildingAsync.IsValid()) { c += mBuildingAsync.PercentComplete * 0.3f; }
                if (mAsync.IsValid()) { c += mAsync.PercentComplete * 0.3f; }
            }
            else
            {
                if (mAsync.IsValid()) { c += mAsync.PercentComplete; }
            }
            slider.value = c;
            SetProgress("加载中", slider.value);
        }
    }


    void OnAssetProgressCB(int i, int count)
    {
        int v = (int)((float)i / (float)count) * 100;
        SetProgress("资源加载中", v);
    }

    void SetProgress(string msg, float percent)
    {
        // The percent argument is a 0 to 1 fraction, scaled by 100 and rounded up, so 0.551 shows
        // as 56%.
        progressLabel.text = string.Format("{0}:{1}%", msg, Mathf.CeilToInt(percent * 100f));
        slider.value = percent;
    }

    /// <summary>
    /// Audio must be ready and the battle prefabs preloaded before the scene load starts;
    /// loadingMsg is cleared last.
    /// </summary>
    IEnumerator CoLoad(float delay)
    {
        SetProgress("", 0f);
        yield return new WaitForSecondsRealtime(1f);

        //加载开始
        //指引数据
        if (SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
        {
            Net.Get().SendCG_ActionPoint_Msg(EClientPoint.开始加载新手关);
        }

        yield return new WaitForEndOfFrame();

        // Waits for the sound manager's audio load task only when no AudioController instance
        // exists yet.
        if (!AudioController.DoesInstanceExist())
        {
            Debug.Log("UIBattleLoadingWindow:wait loading task");
            yield return new AsyncWaitTaskFinished(SingletonObject<SoundMgr>.Get().GetAudioLoadTask());
        }
        if (ResLoader.loadingAssetUpdateDomain == LevelStartor.EDomain.Battle)
        {
            mSceneAsync = ResLoader.PreloadAsset<GameObject>("Scenes/" + ResLoader.loadingSceneName, ResLoader.loadingSceneName);
            yield return mSceneAsync;
            var levelSceneInfo = SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo;
            // The building is preloaded only when the level scene info names one; otherwise its
            // 30% share never counts.
            if (levelSceneInfo != null && !string.IsNullOrEmpty(levelSceneInfo.building))
            {
                mBuildingAsync = ResLoader.PreloadAsset<GameObject>("Building/" + levelSceneInfo.building + "/", levelSceneInfo.building);
                yield return mBuildingAsync;
            }
        }
        // The scene named Battle goes through LoadScene and leaves mAsync unset; any other scene
        // name loads asynchronously and fills mAsync.
        if (ResLoader.loadingSceneName == "Battle")
        {
            ResLoader.LoadScene("Battle");
        }
        else
        {
            mAsync = ResLoader.LoadSceneAsync(ResLoader.loadingSceneName);
            yield return mAsync;
        }

        ResLoader.loadingMsg = "";
    }
}
