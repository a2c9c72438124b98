/*
 * Matchmaking wait window. It lists queued players in a table slot, shows the map level name, and
 * runs a countdown before connecting to the fight. Rows created by AddPlayer are tracked in
 * mPlayers so RemovePlayer can find them by player ID; Clear empties both the table and the list.
 * OnCancel stops matching and hides the window, except while the player is in a team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMultiPlayerWaitingQueueWindow : UIWindow
{
    public UILabel labelTitle;
    public UILabel labelSceneName;
    public UILabel labelTime;
    public UITableSlot tableSlot;

    /// <summary>
    /// Mirrors the rows created in tableSlot. FindPlayer searches it linearly.
    /// </summary>
    private List<UIMultiPlayerWaitingQueuePlayer> mPlayers = new List<UIMultiPlayerWaitingQueuePlayer>();

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        labelTitle.text = "等待进入...";
    }

    public void OnCancel()
    {
        //组队中不允许取消自动匹配
        if (SingletonObject<DataCenterTeam>.Get().isInTeam.value)
        {
            return;
        }

        SingletonObject<DataCenterBattle>.Get().SetIsMatching(false);
        Hide();
    }

    public void SetMapLevel(int mapLevelID)
    {
        ConfigLevel levelConfig = SingletonObject<Config>.Get().level.Find(mapLevelID);
        // An unknown level ID leaves the previous scene name on the label.
        if (levelConfig != null)
        {
            labelSceneName.text = levelConfig.level_name;
        }
    }

    public void Clear()
    {
        tableSlot.Clear();
        mPlayers.Clear();
    }

    public void AddPlayer(int playerID, string playerName, int playerAvatarID)
    {
        UIMultiPlayerWaitingQueuePlayer player = tableSlot.LoadPrefab<UIMultiPlayerWaitingQueuePlayer>();
        if (player != null)
        {
            var avatar = SingletonObject<Config>.Get().avatar.FindAvatar(playerAvatarID);
            //如果avatar不在表格中，使用默认头像
            if (avatar == null)
            {
                // An avatar ID missing from the table falls back to the ID stored in the world
                // parameter "DefaultAvatarId".
                avatar = SingletonObject<Config>.Get().avatar.FindAvatar(SingletonObject<Config>.Get().world_param.FindParam("DefaultAvatarId").value.intValue);
            }
            player.SetProperty(playerID, playerName, avatar);
            mPlayers.Add(player);
        }
    }

    public void RemovePlayer(int playerID)
    {
        UIMultiPlayerWaitingQueuePlayer player = FindPlayer(playerID);
        if (player != null)
        {
            mPlayers.Remove(player);
            ResLoader.DestroyObject(player.gameObject);
            // Repositions the table so the remaining rows close the gap.
            tableSlot.Reposition();
        }
    }

    /// <summary>
    /// Returns the first row with a matching ID, or null, so RemovePlayer on an unknown ID does
    /// nothing.
    /// </summary>
    private UIMultiPlayerWaitingQueuePlayer FindPlayer(int id)
    {
        foreach (var player in mPlayers)
        {
            if (player.playerID == id)
            {
                return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the Coroutine so callers can yield on it. It runs on this window, so deactivating
    /// the window first stops it before ConnectToFight.
    /// </summary>
    public Coroutine Countdown()
    {
        return StartCoroutine(CoCountdown());
    }

    IEnumerator CoCountdown()
    {
        // Shows 5 down to 0 with one second each, so ConnectToFight runs about six seconds after
        // starting.
        for (int i = 5; i >= 0; i--)
        {
            labelTime.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
        SingletonObject<NetObject>.Get().ConnectToFight();
    }
}
