/*
 * Plays a clip and its sound once at start. Afterwards, on each physics step while the clip is not
 * playing, it turns three optional bones about their local z axis. Once the slowest of the three
 * speeds has covered 360 degrees, it replays the clip and sound.
 */
using UnityEngine;

public class SceneDTAnimation : MonoBehaviour
{
    public Transform minuteBone;
    public Transform hourBone;
    public Transform gearBone;
    public Animation dtAnimtaion;
    public AudioSource dtAudio;

    public float minuteRotateSpeed = 15.0f;
    public float hourRotateSpeed = 5.0f;
    public float gearRotateSpeed = 10.0f;

    private Vector3 mRotateAxis = new Vector3(0.0f, 0.0f, 1.0f);
    private float mMinRotateSpeed = 5.0f;
    private float mRotateSoFar = 0.0f;

    private void Awake()
    {
        // Cached once in Awake, so later edits to the speeds do not change the replay interval;
        // with the defaults this is 5, so a replay comes after 72 seconds of rotation.
        mMinRotateSpeed = Mathf.Min( Mathf.Min(minuteRotateSpeed, hourRotateSpeed), gearRotateSpeed );
    }

    void Start()
    {
        dtAnimtaion.Play();
        dtAudio.Play();
    }

    void FixedUpdate()
    {
        if(!dtAnimtaion.isPlaying)
        {
            mRotateSoFar += Time.fixedDeltaTime * mMinRotateSpeed;

            if(minuteBone != null)
            {
                minuteBone.Rotate(mRotateAxis, Time.fixedDeltaTime * minuteRotateSpeed );
            }

            if(hourBone != null)
            {
                hourBone.Rotate(mRotateAxis, Time.fixedDeltaTime * hourRotateSpeed);
            }

            if(gearBone != null)
            {
                gearBone.Rotate(mRotateAxis, Time.fixedDeltaTime * gearRotateSpeed);
            }

            if(mRotateSoFar >= 360.0f)
            {
                mRotateSoFar = 0.0f;
                dtAnimtaion.Play();
                dtAudio.Play();
            }
        }
    }
}
