/*
 * Shows or hides this object after m_fDelayTime seconds, depending on m_DelayType, and can repeat
 * that cycle on later enables a limited or unlimited number of times. Start puts the object in its
 * starting state and schedules DelayFunc. DelayFunc applies the final state, counts an iteration
 * and sets m_bFlag. OnEnable restarts the cycle only when the flag is set and iterations remain.
 * CancelDelay stops pending calls and sets the flag, so the next enable restarts the cycle.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class DelayComplex : MonoBehaviour
{
    public enum DelayType
    {
        DelayShow = 1,
        DelayHide = 2,
    }

    public DelayType m_DelayType = DelayType.DelayShow;

    /// <summary>
    /// -1 means unlimited: the count drops only while it is positive, and OnEnable stops restarting
    /// only at 0. With 2, two completed cycles bring it to 0, and later enables no longer restart.
    /// </summary>
    public int m_iIterations = -1;

    [FormerlySerializedAs("delayTime")] public float m_fDelayTime = 1f;

    private bool m_bFlag = false;

    private void OnEnable()
    {
        if (m_bFlag == true && m_iIterations != 0)
        {
            // Cancelling first keeps a second scheduled restart from stacking up.
            CancelInvoke("InvokeDelayFunc");
            this.Invoke("InvokeDelayFunc", 0f);
            m_bFlag = false;
        }
    }

    private void Start()
    {
        InvokeDelayFunc();
    }

    private void InvokeDelayFunc()
    {
        if (m_DelayType == DelayType.DelayShow)
        {
             this.gameObject.SetActive(false);
        }
        else if (m_DelayType == DelayType.DelayHide)
        {
             this.gameObject.SetActive(true);
        }

        this.Invoke("DelayFunc", m_fDelayTime);
    }

    private void DelayFunc()
    {
        if (m_DelayType == DelayType.DelayShow)
        {
            this.gameObject.SetActive(true);
        }
        else if (m_DelayType == DelayType.DelayHide)
        {
            this.gameObject.SetActive(false);
        }

        if (m_iIterations > 0)
        {
            m_iIterations--;
        }
        
        m_bFlag = true;
    }

    // 提前取消，bComplete 是否已经显示了
    public void CancelDelay(bool bComplete)
    {
        // The cut-short cycle counts as used only when bComplete says the object had already
        // reached its final state.
        if (bComplete == true && m_iIterations > 0)
        {
            m_iIterations--;
        }

        m_bFlag = true;
        CancelInvoke("InvokeDelayFunc");
        CancelInvoke("DelayFunc");
    }
}
