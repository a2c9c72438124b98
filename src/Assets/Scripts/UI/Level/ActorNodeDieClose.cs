/*
 * Hides or shows the listed objects when the actor dies or revives. It registers with the actor's
 * actorNodeDieCloseList for its own lifetime so the actor can reach it.
 */
using UnityEngine;

public class ActorNodeDieClose : ActorSubNode 
{
	public GameObject[] dieCloseObjects;


	void Start () 
	{
		if (actor != null)
		{
			actor.actorNodeDieCloseList.Add(this);
		}
	}


	void OnDestroy () 
	{
		if (actor != null)
		{
			actor.actorNodeDieCloseList.Remove(this);
		}
	}


	public void OnActorDied()
	{
		SetVisible(false);
	}


	public void OnActorRelive()
	{
		SetVisible(true);
	}


	void SetVisible(bool f)
	{
		if (dieCloseObjects != null && dieCloseObjects.Length > 0)
		{
			foreach (GameObject go in dieCloseObjects)
			{
				go.SetActive(f);
			}
		}
	}
}
