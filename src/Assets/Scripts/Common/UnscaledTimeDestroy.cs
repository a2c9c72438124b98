/*
 * Destroys its game object through ResLoader after life seconds of real time since the last
 * enable. Disabling it while time is left also destroys it at once.
 */
using UnityEngine;

public class UnscaledTimeDestroy : MonoBehaviour
{
    //单位为秒
    public float life = 0f;

    private float mLife = 0;
    protected virtual void OnEnable()
    {
        Reset();
    }

    protected virtual void OnDisable()
    {
        if (mLife > 0)
        {
            Delete();
        }
    }

    private void Reset()
    {
        mLife = life;
    }

    protected virtual void Update()
    {
        // Unscaled delta time keeps the countdown running while the time scale is 0.
        mLife -= Time.unscaledDeltaTime;
        if (mLife <= 0)
        { 
            Delete();
        }
    }

    private void Delete()
    {
        ResLoader.DestroyObject(gameObject);
    }
}
