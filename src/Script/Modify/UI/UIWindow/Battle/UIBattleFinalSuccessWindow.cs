/*
 * Victory window. On show it hides the lowest layer and the joystick window and runs CoShow.
 * Unless this is a save result, CoShow plays the intro first. It then picks between saveInfo and
 * front and fades the content in. In multiplayer a team table is shown for three seconds before
 * the rewards and buttons; in single player the rewards are shown at once. Hiding the window exits
 * the copy map, flags the select-level window and loads the return scene.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class UIBattleFinalSuccessWindow : UIWindow
{
    //UI部分的变量
    public UIWidget content;
    public UIBattleFinalContentFirst first;

    public GameObject saveInfo;

    public UIBattleFinalFrontSuccess front;
    public UIBattleFinalContentSuccess contentSuccess;
    public UIBattleFinalContentTeam contentTeam;

    /// <summary>
    /// Both flags are read only inside CoShow, so they must be set before the window finishes
    /// showing.
    /// </summary>
    private bool mIsSave;
    private bool mIsMultiPlayer;

    public bool IsMultiPlayer()
	{
		return mIsMultiPlayer;
	}

	public void SetMultiPlayer(bool isMultiPlayer)
	{
		mIsMultiPlayer = isMultiPlayer;
	}
	
	public void SetProperty(bool isSave)
	{
		mIsSave = isSave;
        _SortWidgets();
	}

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        SingletonObject<UI>.Get().SetWindowsLayerVisible(false, EWindowLayer.Lowest);
        SingletonObject<UI>.Get().HideWindow<UIBattleSkillJoyStickWindow>();
        // Starts at alpha 0, so the tween in CoShow fades the content in from invisible.
        content.alpha = 0;
        StartCoroutine(CoShow());
    }

    protected override void OnHideFinished()
	{
		base.OnHideFinished();
		Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
		SingletonObject<DataCenterBattle>.Get().showSelectLevelWindow = true;
		ResLoader.LoadReturn();
	}

    public void ClearContent()
	{
		contentSuccess.gameObject.SetActive(false);
		contentTeam.gameObject.SetActive(false);
	}

    private IEnumerator CoShow()
	{
		// A save result skips the intro and shows saveInfo in place of front.
		if (!mIsSave)
		{
			first.gameObject.SetActive(true);
			yield return StartCoroutine(first.CoShow());
		}
        saveInfo.gameObject.SetActive(mIsSave);
		front.gameObject.SetActive(!mIsSave);
		// Fades from 0 to 1 over 0.5 s.
		var tweener = UITweener.Begin <TweenAlpha>(content.gameObject, 0.5f);
		tweener.from = 0;
		tweener.to = 1;
		if (IsMultiPlayer())
		{
			front.HideButtons();
			yield return StartCoroutine(CoMultiPlayer());
		}
		else
		{
			front.ShowClickHide();
			contentSuccess.gameObject.SetActive(true);
		}
        SortWidgets();
	}

	private IEnumerator CoMultiPlayer()
	{
		contentTeam.gameObject.SetActive(true);
		contentTeam.LoadItems();
        SortWidgets();
        // Measured in scaled game time, unlike the real-time wait in the intro.
        yield return new WaitForSeconds(3f);
		contentTeam.gameObject.SetActive(false);
        contentSuccess.gameObject.SetActive(true);
        yield return null;
        SortWidgets();
        front.ShowButtons();
        yield return null;
    }

    /// <summary>
    /// This handler and OnButtonReward mirror each other: each switches content and hides the
    /// pressed button while showing the other one.
    /// </summary>
    public void OnButtonDamage()
            
        {
        contentSuccess.gameObject.SetActive(true);
        contentTeam.gameObject.SetActive(false);
        front.btnDamage.gameObject.SetActive(false);
        front.btnReward.gameObject.SetActive(true);
    }
    
    public void OnButtonReward()
	{
		contentSuccess.gameObject.SetActive(false);
		contentTeam.gameObject.SetActive(true);
		front.btnDamage.gameObject.SetActive(true);
		front.btnReward.gameObject.SetActive(false);
	}

	private void OnCenterChildFinished()
	{

	}
}
