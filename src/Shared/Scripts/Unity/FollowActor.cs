using UnityEngine;

public class FollowActor : MonoBehaviour 
{
    private Actor mOwner;
	// Use this for initialization
	void Start () 
    {
        mOwner = GetComponentInParent<Actor>();
        if (mOwner != null)
        {
            transform.parent = null;
        }
	}

    void OnEnable()
    {
        mOwner = GetComponentInParent<Actor>();
        if (mOwner != null)
        {
            transform.parent = null;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
	    if (mOwner != null)
        {
            transform.position = mOwner.GetPos();
        }
	}
}
