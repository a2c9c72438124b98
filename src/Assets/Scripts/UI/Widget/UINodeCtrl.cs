/*
 * Slides a node between two local positions with half-second position tweens. Hide snaps to from
 * and eases toward to, and Show snaps to to and eases back to from. Each call stops the previous
 * coroutine first. The Prepare methods only place the node at the start point, without animating.
 */
using UnityEngine;
using System.Collections;

public class UINodeCtrl : MonoBehaviour 
{
	public Vector3 from;
	public Vector3 to;
	Coroutine mCo;

	public void HidePrepare()
	{
		transform.localPosition = from;
    }

	public void Hide()
	{
		if (mCo != null) 
		{
			StopCoroutine (mCo);
		}
		transform.localPosition = from;
		mCo = StartCoroutine (CoHide ());
	}

	IEnumerator CoHide()
	{
		float duration = 0.5f;
		TweenPosition tween = UITweener.Begin<TweenPosition> (gameObject, duration);
		tween.from = from;
		tween.to = to;
		tween.method = UITweener.Method.EaseOut;
		yield return new WaitForSeconds (duration);
	}

	public void ShowPrepare()
	{
		transform.localPosition = to;
	}

	public void Show()
	{
		if (mCo != null) 
		{
			StopCoroutine (mCo);
		}
		transform.localPosition = to;
		mCo = StartCoroutine (CoShow ());
	}

	IEnumerator CoShow()
	{
		float duration = 0.5f;
		TweenPosition tween = UITweener.Begin<TweenPosition> (gameObject, duration);
		tween.from = to;
		tween.to = from;
		tween.method = UITweener.Method.EaseIn;
		yield return new WaitForSeconds (duration);
	}
}
