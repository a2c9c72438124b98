/*
 * Keeps this object hidden for delayTime seconds and then shows it. Each time the object is
 * enabled again after a reveal, the hidden wait repeats. Start hides the object and schedules
 * DelayFunc, which shows it and sets m_bFlag. The next OnEnable sees the flag and, through
 * InvokeDelayFunc1, hides the object again and reschedules.
 */
using UnityEngine;
using System.Collections;

public class Delay : MonoBehaviour
{
    public float delayTime = 1f;

    private bool m_bFlag = false;

    private void Start()
    {
        this.gameObject.SetActive(false);

        this.Invoke("DelayFunc", delayTime);
    }

    private void OnEnable()
    {
        if (m_bFlag == true)
        {
            this.Invoke("InvokeDelayFunc1", 0f);
            // Clearing the flag means the restart runs once per reveal; DelayFunc sets it again.
            m_bFlag = false;
        }
    }

    private void InvokeDelayFunc1()
    {
        this.Invoke("DelayFunc", delayTime);
        this.gameObject.SetActive(false);
    }

    private IEnumerator InvokeDelayFunc()
    {
        yield return new WaitForEndOfFrame();

        this.Invoke("DelayFunc", delayTime);
        this.gameObject.SetActive(false);
    }

    private void DelayFunc()
    {
        this.gameObject.SetActive(true);
        m_bFlag = true;
    }
}
