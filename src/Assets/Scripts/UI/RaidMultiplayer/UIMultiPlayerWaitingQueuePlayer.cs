/*
 * One row in the waiting-queue list. It stores the player ID that the window searches by and fills
 * the avatar icon and name label.
 */
using UnityEngine;

public class UIMultiPlayerWaitingQueuePlayer : MonoBehaviour
{
    public UILabel labelName;
    public UIIcon icon;

    [HideInInspector]
    public int playerID;

    private string mPlayerName;

    public void SetProperty(int _playerID, string playerName, ConfigAvatar avatar)
    {
        playerID = _playerID;
        icon.SetAvatar(avatar);
        mPlayerName = playerName;
        labelName.text = playerName;
    }
}
