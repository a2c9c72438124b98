/*
 * Keeps a single audio listener on the player being followed. Start destroys the AudioListener
 * that FindObjectOfType returns, creates a new listener object and turns it mListenYDegree degrees
 * about the Y axis. Update then places it 2 units above the camera's followed actor on each frame
 * where both exist.
 */
using UnityEngine;
using UnityEngine.UI;
using NetIOLayer;

public class AudioListenerMgr : SingletonObject<AudioListenerMgr>
{

    private GameObject mAudioLisenerObject;
    public float mListenYDegree = 180.0f;

	private void Start ()
    {
        AudioListener tmpOtherListener = GameObject.FindObjectOfType<AudioListener>();

        if(tmpOtherListener != null)
        {
            GameObject.Destroy(tmpOtherListener);
        }

        mAudioLisenerObject = new GameObject("Lisener", typeof(AudioListener));
        mAudioLisenerObject.transform.rotation = Quaternion.Euler(0, mListenYDegree, 0);
    }
	
	private void Update ()
    {
        if (CameraCtrl.Get() != null)
        {
            Actor tmpFollowActor = CameraCtrl.Get().followActor;

            if (mAudioLisenerObject != null && tmpFollowActor != null)
            {
                mAudioLisenerObject.transform.position = tmpFollowActor.GetPos() + Vector3.up * 2.0f;
            }
        }
    }

}
