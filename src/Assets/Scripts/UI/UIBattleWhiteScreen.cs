/*
 * Full-screen white overlay that fades out at the start of a battle. Awake makes it opaque. The
 * Start coroutine then raises the white-screen flag and waits frame by frame until the camera
 * controller follows an actor. It opens the skill bar unless the guide window asks to hide it,
 * then fades the alpha from 1 to 0 over duration seconds. Finally it sets the global main-light
 * direction, clears the flag and hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleWhiteScreen : UIWindow
{
    public UISprite bg;
    public float duration = 1f;

    protected override void Awake()
    {
        base.Awake();
        bg.alpha = 1f;
    }

    IEnumerator Start()
    {
        SingletonObject<DataCenterBattle>.Get().SetIsWhiteScreen(true);
        float curTime = 0.0f;
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        while (true)
        {
            if (SingletonObject<CameraCtrl>.Get() != null && SingletonObject<CameraCtrl>.Get().followActor != null)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        UIBattleGuideWindow guideWindow = SingletonObject<UI>.Get().FindWindow<UIBattleGuideWindow>();
        if (guideWindow == null || !guideWindow.IsHideSkillBar())
        {
            if (SingletonObject<UI>.Get() != null)
            {
                yield return SingletonObject<UI>.Get().ShowWindowCo<UIBattleSkillBarWindow>();
            }
        }
        while (curTime < duration)
        {
            curTime += Time.deltaTime;
            // With duration 1 and frames of 0.25 s, alpha steps through 0.75, 0.5, 0.25 and 0. A
            // duration of 0 skips the loop and leaves the overlay opaque until Hide.
            bg.alpha = 1f - curTime / duration;
            yield return waitForEndOfFrame;
        }

        GameObject go = GameObject.FindGameObjectWithTag("MainLight");
        if (go != null)
        {
            // Uses the tagged light's forward direction when one exists, otherwise a fixed
            // fallback vector.
            Shader.SetGlobalVector("_MainLightDir", go.transform.forward);
        }
        else
        {
            Shader.SetGlobalVector("_MainLightDir", new Vector4(0.5f, -1, 0.5f, 0));
        }

        SingletonObject<DataCenterBattle>.Get().SetIsWhiteScreen(false);
        Hide();
    }
}
