/*
 * Front panel for a victory. SetProperty sets the countdown and, in single-player mode, sets up
 * one button that either enters the next level or retries the current one, together with the
 * ticket cost that button needs. OnNext checks the ticket count, leaves the current copy map and
 * requests entry to the chosen level over a new long connection. The share button appears only
 * when the channel allows sharing.
 */
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using NetIOLayer;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleFinalFrontSuccess : UIBattleFinalFront
{
	public UIButton btnDamage;
	public UIButton btnReward;
	public UILabel labelTicket;
	public GameObject ticketNode;
	public UILabel labelNext;
	public GameObject btnNode;
	public GameObject btnShare;

	private bool mIsNextLevel = false;
	private ConfigLevel mNextLevel = null;
	private ConfigMaterial mTicketItem = null;

	public void SetProperty(int leftSeconds)
	{
		mLeftSeconds = leftSeconds;
		
		bool isSingle = SingletonObject<DataCenterLevel>.Get().IsSingle();
		btnNode.SetActive (isSingle);
		if (isSingle)
		{
			var nextLevel = SingletonObject<DataCenterLevel>.Get().mapLevelInfo.GetNextLevel();
			// The next level is offered only when one exists and the enter token says this map was
			// never passed before. Otherwise the current level is offered again.
			if (nextLevel != null && IsFirstPass())
			{
				mIsNextLevel = true;
				labelNext.text = "下一关";
                mNextLevel = nextLevel;
                SetTicket(mNextLevel);
			}
			else
			{
				mIsNextLevel = false;
				labelNext.text = "再次挑战";
				mNextLevel = SingletonObject<DataCenterLevel>.Get().mapLevelInfo;
                SetTicket(mNextLevel);
            }
		}

		// The share button is first forced off and then turned on only if sharing is allowed, so
		// it ends up hidden in every other case.
		if (btnShare != null)
		{
			if (btnShare.gameObject.activeSelf)
			{
				btnShare.gameObject.SetActive(false);
			}
			if (SingletonObject<ChannelBase>.Get().CanUseShare())
			{
				btnShare.SetActive(true);
			}
		}
	}

	/// <summary>
	/// In single-player mode clickHide stays hidden and the buttons take its place. Otherwise it is
	/// shown.
	/// </summary>
	public override void ShowClickHide()
	{
		if (clickHide != null)
		{
			bool isSingle = SingletonObject<DataCenterLevel>.Get().IsSingle();
			clickHide.SetActive(!isSingle);
		}
	}
	
	private bool IsFirstPass()
	{
		var token = SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken();
		// False when there is no token.
		return token != null && token.pass_this_map_in_history == 0;
	}

	private void SetTicket(ConfigLevel levelInfo)
    {
        // 显示通行证
		var ticketList = levelInfo.GetCostHuntingPermission();
        if (ticketList != null)
        {
            // Only the first permission in the list is shown and later checked by OnNext.
            mTicketItem = ticketList[0];
            ticketNode.SetActive(true);
			labelTicket.text = string.Format("-{0}", ticketList[0].itemCount);
        }
        else
        {
            ticketNode.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the parent window. UIBattleFinalSuccessWindow's OnHideFinished then sends the exit
    /// command and loads the return scene.
    /// </summary>
    public void OnReturn()
	{
		var window = GetWindow();
		if (window != null)
		{
			window.Hide();
		}
	}
	
	public void OnNext()
	{
        // The ticket check is skipped when the level has no permission cost.
        if (mTicketItem != null && SingletonObject<DataCenterItem>.Get().HasEnoughItem(mTicketItem.itemID, mTicketItem.itemCount) != NetIOLayer.EResponseCode.Success)
        {
            SingletonObject<UI>.Get().ShowMsgError("没有足够的门票");
            return;
        }
		if (mNextLevel != null)
		{
			StartNextLevel(mNextLevel.id);
		}
	}
	
	/// <summary>
	/// Order: leave the current copy map, record the match request for level id, then open the gate
	/// connection with the EnterMatch auth type.
	/// </summary>
	private void StartNextLevel(int id)
	{
		Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
		SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(id, 0);
		Net.Get().OpenGateLongConnector(EVerifyAuthType.EnterMatch);
	}

	public void OnShare()
	{
		SingletonObject<ChannelBase>.Get().ShareRecordedVideo();
	}
}
