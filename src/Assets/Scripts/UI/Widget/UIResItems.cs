/*
 * Shows the player's crystal and diamond counts and opens the matching shop windows. Both labels
 * update through callbacks that are registered while the object is enabled. Diamonds are written
 * at once. Crystal changes in battle are counted up on screen in steps after a short delay.
 * Background sprites are toggled once in Awake from showBG.
 */
using UnityEngine;
using System.Collections;

public class UIResItems : MonoBehaviour
{
    public UILabel magicCrystalLabel;

	public UILabel magicDiamondLabel;

    public UISprite[] bgSprites;
    public bool showBG = true;

    private int mCurCrystalCount = 0;
    Coroutine mCoCrystalChanging;

	void Awake()
	{
        foreach(var sprite in bgSprites)
        {
            if (sprite != null)
            {
                sprite.enabled = showBG;
            }
        }
	}

	void OnEnable()
	{
		SingletonObject<DataCenterPlayerInfo>.Get().magicCrystal.AddCB( this.OnCrystalChanged );
		SingletonObject<DataCenterPlayerInfo>.Get().magicDiamond.AddCB( this.OnDiamondChanged );
	}

	void OnDisable()
	{
		if ( SingletonObject<DataCenterPlayerInfo>.Get() != null )
		{
			SingletonObject<DataCenterPlayerInfo>.Get().magicCrystal.RemoveCB( this.OnCrystalChanged );
			SingletonObject<DataCenterPlayerInfo>.Get().magicDiamond.RemoveCB( this.OnDiamondChanged );
		}
	}

	void OnCrystalChanged(int prev, int cur)
	{
        // Outside battle, or before any crystal value has been shown, the count is set at once.
        if (SingletonObject<LevelStartor>.Get().domain != LevelStartor.EDomain.Battle || mCurCrystalCount == 0)
        {
            SetCrystal(cur);
            return;
        }

        // A newer change restarts the count-up from the value currently on screen.
        if (mCoCrystalChanging != null)
        {
            StopCoroutine(mCoCrystalChanging);
        }
        mCoCrystalChanging = StartCoroutine(CoCrystalChanging(cur));
	}

    void SetCrystal(int cur)
    {
        mCurCrystalCount = cur;
        magicCrystalLabel.text = cur.ToString();
    }

    IEnumerator CoCrystalChanging(int toCount)
    {
        yield return new WaitForSeconds(1);
        int curCount = mCurCrystalCount;
        int updateCount = 10;
        // Ten steps of a tenth of the gap, at least 1 each. For example, going from 50 to 120 adds
        // 7 every 0.3 s and then snaps to the exact target.
        int deltaCount = Mathf.Max((toCount-curCount)/10,1);
        WaitForSeconds waitTime = new WaitForSeconds((float)0.3);
        for (int i = 0; i < updateCount; i++)
        {
            SetCrystal(mCurCrystalCount + deltaCount);
            yield return waitTime;
        }
        SetCrystal(toCount);
    }

    void OnDiamondChanged(int prev, int cur)
	{
		magicDiamondLabel.text = cur.ToString();
	}
	
	public async void OnBuyCrystal()
	{
		var window = await UIInterface.GetWindow (EWindow.UIMagicCrystalShopWindow) ;
		if ( window != null )
		{
			window.CallFunc("SetPropertyUseSingleDiamond");
			window.Show ();
		}
	}

	public async void OnBuyDiamond()
	{
		if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Lobby)
		{
			// Records a store-opened-from-lobby action point before the shop is shown.
			Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.StoreOpenFromLobby);
		}
		var window = await UIInterface.ShowWindow( EWindow.UIShopWindow );
		if (window != null )
		{
			window.CallFunc("OpenDiamondShop"); 
		}
	}
}
