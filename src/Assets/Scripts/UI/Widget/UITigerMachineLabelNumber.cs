/*
 * Animates a number change like a slot-machine roll. Two labels sit labelHeight apart: the shown
 * label tweens up out of view while the other label, holding the new value, rises from below into
 * place. Then the two labels swap roles. SetValue only records the target. Update starts a roll
 * whenever the shown number and the target differ and no roll is running.
 */
using UnityEngine;
using System.Collections;

public class UITigerMachineLabelNumber : MonoBehaviour 
{
	public UILabel[] labels;

	public int labelHeight = 50;

	UILabel mLabel1;
	UILabel mLabel2;

	int mCurNumber;
	int mNextNumber;

	Coroutine mCoRollNext;

	void Awake()
	{
		mLabel1 = labels [0];
		mLabel2 = labels [1];
		
		mLabel1.text = "0";
		mLabel2.text = "0";
	}

	public void SetValue( int n )
	{
        
        mNextNumber = n;
    }
    
    public void SetDirect(int n)
    {
        mNextNumber = n;
        // Making both numbers equal stops Update from starting a roll. The label is fetched here
        // in case Awake has not run yet.
        mCurNumber = n;
	    if (this.mLabel1 == null) {
	        this.mLabel1 = this.labels[0];
	    }
		mLabel1.text = n.ToString();
	}

	void Update()
	{
		if ( mCurNumber != mNextNumber && mCoRollNext == null )
		{
			mCoRollNext = StartCoroutine( CoRoleNext( Constant.PowerIncNumberDelta ) );
		}
	}

	void OnDisable()
	{
		// A coroutine stopped by deactivation never reaches the line that clears the handle.
		// Clearing it here lets Update start a new roll after the object is re-enabled.
		mCoRollNext = null;
	}

	public bool IsRolling()
	{
		return ( mCoRollNext != null );
	}

	IEnumerator CoRoleNext( float t )
	{
		TweenPosition tweenPosition1 = UITweener.Begin<TweenPosition>( mLabel1.gameObject, t );
		tweenPosition1.from = Vector3.zero;
		tweenPosition1.to = new Vector3( 0, (float)labelHeight, 0 );
		mLabel2.text = mNextNumber.ToString();
		TweenPosition tweenPosition2 = UITweener.Begin<TweenPosition>( mLabel2.gameObject, t );
		tweenPosition2.from = new Vector3( 0, (float)(-labelHeight), 0 );
		tweenPosition2.to = Vector3.zero;
		
		yield return new WaitForSeconds( t );

		var swap = mLabel1;
		mLabel1 = mLabel2;
		mLabel2 = swap;
		// Positions are snapped after the swap, so the new front label rests at zero and the spare
		// waits above.
		mLabel1.transform.localPosition = Vector3.zero;
		mLabel2.transform.localPosition = new Vector3( 0 ,(float)labelHeight,0);

		mCurNumber = mNextNumber;
		mCoRollNext = null;
	}
}
