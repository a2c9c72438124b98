/*
 * Shows a widget at full opacity, waits waitTime seconds, fades it to transparent over fadeTime
 * seconds, and then either deactivates or destroys the game object. The sequence restarts each
 * time the object is enabled.
 */
using System.Collections;
using UnityEngine;

public class UITimeDestroy : MonoBehaviour
{
    public UIWidget content;
    public float waitTime = 1;
    public float fadeTime = 0.2f;
    public bool closeGameObject = false;

    private void OnEnable()
    {
        content.alpha = 1;
        StartCoroutine(CoRun());
    }

    private IEnumerator CoRun()
    {
        yield return new WaitForSeconds(waitTime);

        // The tween runs alongside the wait that follows, which lasts exactly as long as the fade,
        // so the object is closed when the fade ends.
        TweenAlpha.Begin(content.gameObject, fadeTime, 0, 0);
        yield return new WaitForSeconds(fadeTime);

        if (closeGameObject)
        {
            gameObject.SetActive(false);
        }
        else
        {
            ResLoader.DestroyObject(gameObject);
        }
    }
}
