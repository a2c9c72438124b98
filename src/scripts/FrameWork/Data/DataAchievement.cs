/*
 * Combines a player's server-side achievement progress with the matching achievement config row.
 * One constructor takes the network record and looks up its config by achievement_id. The other
 * takes only an ID and leaves the progress record null. Progress getters fall back to -1, Invalid
 * or false when there is no record. Config getters fall back to an empty string, -1 or null when
 * the ID has no config row, so callers can query either kind without null checks.
 */
using NetIOLayer;

public class DataAchievement
{
    public DataAchievement(AchievementData achievementNetData)
    {
        this.achievementData = achievementNetData;
        this.configAchievement = SingletonObject<Config>.Get().achievement.FindAchievement(achievementNetData.achievement_id);
    }

    /// <summary>
    /// Used for achievements with no server data; GetState then reports Invalid and every Is check
    /// is false.
    /// </summary>
    public DataAchievement(int achievementID)
    {
        this.achievementData = null;
        this.configAchievement = SingletonObject<Config>.Get().achievement.FindAchievement(achievementID);
    }


    /// <summary>
    /// The ID is read from the config row, so an unknown ID returns -1 even when server data
    /// exists.
    /// </summary>
    public int GetID()
    {
        if (configAchievement == null)
        {
            return -1;
        }

        return this.configAchievement.achievement_id;
    }

    /// <summary>
    /// -1 marks missing progress data, which keeps it distinct from a real value of 0.
    /// </summary>
    public int GetCompleteValue()
    {
        if (this.achievementData == null)
        {
            return -1;
        }

        return this.achievementData.complete_value;
    }

    /// <summary>
    /// Invalid only means there is no progress record; every other state comes from the server data
    /// unchanged.
    /// </summary>
    public EAchievementState GetState()
    {
        if (this.achievementData == null)
        {
            return EAchievementState.Invalid;
        }

        return this.achievementData.achievement_state;
    }

    public bool IsOnGoing()
    {
        if (this.achievementData == null)
        {
            return false;
        }

        return this.achievementData.achievement_state == EAchievementState.OnGoing;
    }

    public bool IsDone()
    {
        if (this.achievementData == null)
        {
            return false;
        }

        return this.achievementData.achievement_state == EAchievementState.Done;
    }

    public bool IsClosed()
    {
        if (this.achievementData == null)
        {
            return false;
        }

        return this.achievementData.achievement_state == EAchievementState.Closed;
    }
    /*---------------------------------------ConfigAchievment Data Function--------------------------------------*/

    public string GetFirstTypeName()
    {
        if (this.configAchievement == null)
        {
            return "";
        }

        return this.configAchievement.GetFirstTypeName();
    }
    public int GetFirstTypeID()
    {
        if (this.configAchievement == null)
        {
            return -1;
        }

        return this.configAchievement.GetFirstTypeID();
    }
    public string GetSecondTypeName()
    {
        if (this.configAchievement == null)
        {
            return "";
        }

        return this.configAchievement.GetSecondTypeName();
    }
    public int GetSecondTypeID()
    {
        if (this.configAchievement == null)
        {
            return -1;
        }

        return this.configAchievement.GetSecondTypeID();
    }

    public int GetSecondTypeSerial()
    {
        if (this.configAchievement == null)
        {
            return -1;
        }

        return this.configAchievement.GetSecondTypeSerial();
    }

    public string GetIcon()
    {
        if (this.configAchievement == null)
        {
            return "";
        }

        return this.configAchievement.GetIcon();
    }
    public string GetAchievementName()
    {
        if (this.configAchievement == null)
        {
            return "";
        }

        return this.configAchievement.GetAchievementName();
    }
    public string GetAchievementDesc()
    {
        if (this.configAchievement == null)
        {
            return "";
        }

        return this.configAchievement.GetAchievementDesc();
    }

    public int GetRewardPoint()
    {
        if (this.configAchievement == null)
        {
            return -1;
        }

        return this.configAchievement.GetRewardPoint();
    }

    public DataItem GetRewardDataItem()
    {
        if (this.configAchievement == null)
        {
            return null;
        }

        return this.configAchievement.GetRewardDataItem();
    }

    /// <summary>
    /// -1 signals a missing config row, not a target value.
    /// </summary>
    public int GetAchievementValue()
    {
        if (this.configAchievement == null)
        {
            return -1;
        }

        return this.configAchievement.GetAchievementValue();
    }

/// <summary>
/// Null when the object was built from an ID alone.
/// </summary>
private NetIOLayer.AchievementData achievementData;
    /// <summary>
    /// Null when the config lookup fails; each config getter checks for this.
    /// </summary>
    private ConfigAchievement configAchievement;
}
