using UnityEngine;

public class BTNodeCD : BTNode
{
    public float cd = 1.0f;

    private float mEnterTime;

    /// <summary>
    /// Since mEnterTime starts at 0, this also reports cooling during the first cd seconds after
    /// startup.
    /// </summary>
    public override bool IsCooling()
    {
        return Time.time - mEnterTime <= cd;
    }

    public void EnterCD()
    {
        mEnterTime = Time.time;
    }
}
