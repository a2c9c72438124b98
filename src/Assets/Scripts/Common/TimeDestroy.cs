/*
 * Destroys its game object through ResLoader once life seconds of scaled game time have passed
 * since the last enable. Disabling it while time is left also destroys it at once.
 */
using UnityEngine;

public class TimeDestroy : MonoBehaviour
{
    public float life = 0;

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
        // Time.deltaTime is scaled, so a zero time scale pauses the countdown. A life of 0
        // destroys the object on the first Update.
        mLife -= Time.deltaTime;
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
