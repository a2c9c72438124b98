/*
 * Holds an actor's item-drop effects and the drop settings that ActorNodeModel reads. Awake keeps
 * the listed animators and animations still until SetDropEffects starts them and spawns each
 * effect prefab under this object. Each Manual flag makes its paired value replace the boss-based
 * default in ActorNodeModel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorNodeItemDropFunc : ActorSubNode
{
	public List<Animator>     dropAnimator = new List<Animator>();
	public List<Animation>    dropAnimation = new List<Animation>();
	public List<GameObject>   dropEffect = new List<GameObject>();
	public float              dropDelay = 0f;
	public float              dropRange = 2f; 
	public bool               ManualSetBossDrop = false;
	public bool               useBossDrop = false;
	public bool               ManualSetDropRange = false;
	public bool 			  ManualSetDropDuplicate = false;
	public int 				  dropDuplicate = 0;

	/// <summary>
	/// Animations are stopped as well as disabled so none plays on load before the drop.
	/// </summary>
	private void Awake() 
	{
		foreach (Animator anim in dropAnimator) {
			anim.enabled = false;
		}

		foreach (Animation anim in dropAnimation) {
			anim.Stop ();
			anim.enabled = false;
		}
	}

	public void SetDropEffects()
	{
		foreach (Animator anim in dropAnimator) {
			anim.enabled = true;
		}

		foreach (Animation anim in dropAnimation) {
			anim.enabled = true;
			anim.Play ();
		}

		foreach (GameObject prefab in dropEffect) {
			ResLoader.LoadInstance (prefab, transform); 
		}
	}
}
