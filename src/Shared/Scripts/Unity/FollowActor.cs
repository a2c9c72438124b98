/*
 * Detaches from its parent Actor and copies that actor's position each frame.
 */
using UnityEngine;

public class FollowActor : MonoBehaviour 
{
    private Actor mOwner;
	// Use this for initialization
	void Start () 
    {
        if (mOwner == null) mOwner = GetComponentInParent<Actor>();
        if (mOwner != null)
        {
            transform.parent = null;
        }
	}

    void OnEnable()
    {
        Actor owner = GetComponentInParent<Actor>();
        // Overwrites only when a parent Actor exists, so a detached object keeps its stored owner
        // when re-enabled.
        if (owner != null) mOwner = owner;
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
