/*
 * Fades a black sprite in over 0.2 s, holds it for 1 s and fades it out over 0.2 s. It then hides
 * the window and destroys it, so every showing loads a new instance.
 */
using System.Collections;
using UnityEngine;

public class UIBattleBlackScreen : UIWindow
{
    public UISprite bg;
    float mDuration = 1f;

    public void SetProperty(float duration)
    {
        mDuration = duration;
    }

    void OnEnable()
    {
        bg.alpha = 0;
        StartCoroutine(CoRun());
    }

    IEnumerator CoRun()
    {
        float fadeTime = 0.2f;
        TweenAlpha.Begin(bg.gameObject, fadeTime, 1f, 0f);
        yield return new WaitForSeconds(fadeTime);

        yield return new WaitForSeconds(1f);

        TweenAlpha.Begin(bg.gameObject, fadeTime, 0f, 0f);
        yield return new WaitForSeconds(fadeTime);

        Hide();

        // RemoveWindow also clears the cached async load Task, so the next request reinstantiates
        // the window.
        SingletonObject<UI>.Get().RemoveWindow<UIBattleBlackScreen>();
        Debug.Log("show finished");
    }
}
