/*
 * Plays a short intro. After one real-time second, this object shrinks to 60% of its current scale
 * and moves to targetSlot's world position over 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleFinalContentFirst : MonoBehaviour
{
	public Transform labelNode;
	public Transform targetSlot;
	public TweenScale tweenScale;
	public TweenPosition tweenPosition;
	
	public IEnumerator CoShow()
	{
		// The real-time wait is not affected by Time.timeScale.
		yield return new WaitForSecondsRealtime(1f);
		float duration = 0.3f;
		tweenScale.from = transform.localScale;
		tweenScale.to = transform.localScale * 0.6f;
		tweenScale.duration = duration;
		tweenPosition.from = transform.position;
		tweenPosition.to = targetSlot.position;
        tweenPosition.worldSpace = true;
		tweenPosition.duration = duration;
		tweenScale.enabled = true;
		tweenPosition.enabled = true;
		
		
		// Yields a single frame after starting the tweens, so a caller waiting on this coroutine
		// resumes while the tweens are still running.
		yield return null;
	}
}
