/*
 * Gives child components a lazily cached lookup of their enclosing Actor.
 */
using UnityEngine;
 
public class ActorSubNode : MonoBehaviour
{
	protected Actor mActor;

	public Actor actor { get {
			// A failed lookup leaves this null, so later reads search again.
			if (mActor == null)
			{
				mActor = GetComponentInParent<Actor>();
			}
			return mActor;
		} }
}
