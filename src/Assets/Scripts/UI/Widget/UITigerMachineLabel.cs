/*
 * Rolls a multi-digit display up toward a target number. SetProperty places the starting value at
 * once. A coroutine started on enable then adds the largest step (1000, 100, 10 or 1) that the
 * remaining gap exceeds. It pushes the digits to the per-digit rollers and waits until every
 * roller stops before taking the next step. While no gap remains it accumulates idleTime, which
 * resets on disable and on each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITigerMachineLabel : MonoBehaviour 
{
	public UITigerMachineLabelNumber[] numbers;

	public AudioClip clip;

	int mNumber;

    int mToNumber;

    public UITable table;

    float mIdleTime = 0f;

    public int curNumber
    {
        get { return mNumber; }
    }

    public int toNumber
    {
        get { return mToNumber; }
    }

	public void SetProperty(int mFrom, int mTo)
	{
        this.mNumber = mFrom;
        this.mToNumber = mTo;

        this.SetNumber(mNumber,true);
    }

    public void SetToNumber(int to)
    {
        mToNumber = to;
    }

    public float idleTime
    {
        get { return mIdleTime; }
    }

    protected void OnEnable()
    {
        StartCoroutine(CoStart());
        Debug.Log("onenable");
    }


    void OnDisable()
	{
        mIdleTime = 0f;
	}

	IEnumerator CoStart()
	{
        while (true)
        {
            if (mNumber < mToNumber)
            {
                mIdleTime = 0f;
                // For example, from 0 to 250: steps of 100 reach 200, steps of 10 run while the
                // gap exceeds 10 (210 through 240), and then a step of 1 reaches 250.
                var todelta = (float)(mToNumber - mNumber);
                if (todelta > 1000)
                {
                    mNumber = mNumber + 1000;
                }
                else if (todelta > 100)
                {
                    mNumber = mNumber + 100;
                }
                else if (todelta > 10)
                {
                    mNumber = mNumber + 10;
                }
                else
                {
                    mNumber += 1;
                }
                
                SetNumber(mNumber,false);
                // This fixed pause comes before the rollers are polled, so each step waits at
                // least this long.
                yield return new WaitForSeconds(Constant.PowerIncNumberDelta+0.1f);

		        while (IsRolling() == true)
		        {
			        yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                mIdleTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }



		}
	}

	void SetNumber(int number, bool isDirect)
	{
		string numberString = number.ToString ();
		List<int> numberList = new List<int>();
		// Digits are left-padded with zeros to match the roller count, and the padding rollers are
		// hidden. For example, 42 on four rollers gives 0,0,4,2, with the first two inactive.
		int lessCount = numbers.Length - numberString.Length;
		for ( int i = 0; i < lessCount; ++i )
		{
			numberList.Add(0);
		}
		for ( int i = 0; i < numberString.Length; ++i )
		{
			char char_i = numberString[i];
			numberList.Add( int.Parse(char_i.ToString() ) );
		}
		for ( int i = 0; i < this.numbers.Length; ++i )
		{
            if (isDirect)
            {
                numbers[i].SetDirect(numberList[i]);
            }
            else
            {
                numbers[i].SetValue(numberList[i]);
            }
            
			numbers[i].gameObject.SetActive (i >= lessCount);
		}
        if (table != null)
        {
            table.repositionNow = true;
        }

		// The clip plays on every update, including the direct one from SetProperty.
		SingletonObject<SoundMgr>.Get ().PlaySound (clip.name );
	}

	bool IsRolling()
	{
		foreach( var number in this.numbers )
		{
			if ( number.IsRolling() ) { return true; }
		}
		return false;
	}

    // Update is called once per frame
    void Update () {
		
	}
}
