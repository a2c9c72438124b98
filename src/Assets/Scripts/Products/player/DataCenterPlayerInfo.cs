/*
 * Central store of the player's profile, currencies and flags as ValueDelegate fields, plus hall
 * data and data card records that repeat the nickname and avatar. Start sets defaults and then
 * registers callbacks. Nickname and avatar changes are copied into hallData and dataCard. Level
 * changes update the selected hero and set unlock-effect flags when a config threshold is crossed,
 * and a power increase opens a power-gain window. Other methods patch hallData from mission and
 * achievement messages, add unlocked avatars, and compare the player level with config unlock
 * levels.
 */
using NetIOLayer;

public class DataCenterPlayerInfo : SingletonObject<DataCenterPlayerInfo>
{
    public ValueDelegate<int> uid = new ValueDelegate<int>();
    public ValueDelegate<string> defaultNickname = new ValueDelegate<string>();
    public ValueDelegate<string> bindPhoneNumber = new ValueDelegate<string>();
    public ValueDelegate<string> idCardNumber = new ValueDelegate<string>();
    public ValueDelegate<string> realName = new ValueDelegate<string>();
    public ValueDelegate<string> nickName = new ValueDelegate<string>();
    public ValueDelegate<int> avatarID = new ValueDelegate<int>();
    public ValueDelegate<int> power = new ValueDelegate<int>();

    public ValueDelegate<int> magicCrystal = new ValueDelegate<int>();
    public ValueDelegate<int> magicDiamond = new ValueDelegate<int>();
    public ValueDelegate<int> playerLevel = new ValueDelegate<int>();
    public ValueDelegate<int> bitset = new ValueDelegate<int>();
    public ValueDelegate<int> publicBitset = new ValueDelegate<int>();      // 给其他玩家看的公共部分的bitset

    public ValueDelegate<bool> frontDataFinished = new ValueDelegate<bool>();
    public RefValueDelegate<PlayerFrontData> hallData = new RefValueDelegate<PlayerFrontData>();
    public RefValueDelegate<PlayerDataCard> dataCard = new RefValueDelegate<PlayerDataCard>();
    public RefValueDelegate<IntVector> unlockedAvatar = new RefValueDelegate<IntVector>();

    public ValueDelegate<bool> skillUnlockEfxReadyToShow = new ValueDelegate<bool>();
    public ValueDelegate<bool> equipUnlockEfxReadyToShow = new ValueDelegate<bool>();
    public ValueDelegate<bool> petUnlockEfxReadyToShow = new ValueDelegate<bool>();

    private bool mIsAvoidLevelWindowPopUp;

    void Start()
    {
        // Defaults are assigned before the callbacks below are added, so these assignments do not
        // run them.
        nickName.value = "";
        avatarID.value = 0;
        playerLevel.value = 0;
        skillUnlockEfxReadyToShow.value = false;
        equipUnlockEfxReadyToShow.value = false;
        petUnlockEfxReadyToShow.value = false;
        mIsAvoidLevelWindowPopUp = false;

        nickName.AddCB(OnNicknameChanged);
        avatarID.AddCB(OnAvatarChanged);
        playerLevel.AddCB(OnLevelChanged);
        power.AddCB(OnPowerChanged);
    }

    public bool IsDoneSurvey()
    {
        // The survey state is read from bit 0 of the public bitset.
        return ProtocolHelper.Int32TestBit(publicBitset.value, 0);
    }

    private void OnNicknameChanged(string prev, string cur)
    {
        PlayerFrontData info = hallData.value;
        if (null != info)
        {
            info.nick_name = nickName.value;
            // The edited object is written back through the value setter so the change goes out
            // through hallData; the same pattern repeats for dataCard and in the handlers below.
            hallData.value = info;
        }

        PlayerDataCard cardInfo = dataCard.value;
        if (null != cardInfo)
        {
            cardInfo.nick_name = nickName.value;
            dataCard.value = cardInfo;
        }
    }

    private void OnAvatarChanged(int prev, int cur)
    {
        PlayerFrontData info = hallData.value;
        if (null != info)
        {
            info.avatar_id = avatarID.value;
            hallData.value = info;
        }

        PlayerDataCard cardInfo = dataCard.value;
        if (null != cardInfo)
        {
            cardInfo.avatar_id = avatarID.value;
            dataCard.value = cardInfo;
        }
    }

    private void OnLevelChanged(int prev, int cur)
    {
        // The hero's level follows the player's level, and the level-up window check runs only
        // when a hero is selected.
        if (null != SingletonObject<DataCenterHero>.Get().selectedHero)
        {
            SingletonObject<DataCenterHero>.Get().selectedHero.SetActorLevel(cur);
            SingletonObject<DataCenterBattle>.Get().TryShowPlayerLevelUpWindow();
        }

        // A previous level of 0 and level decreases skip the unlock checks. Example: with
        // SkillUnlockLevel 10, a change from 9 to 11 sets the skill flag, but 0 to 11 does not.
        if (0 != prev && cur > prev)
        {
            int skillUnlockValue = Config.Get().world_param.GetParamValue("SkillUnlockLevel", 0);
            if (prev < skillUnlockValue && cur >= skillUnlockValue)
            {
                skillUnlockEfxReadyToShow.value = true;
                // This flag is raised with any unlock effect, and GetIsAvoidLevelWindowPopUp reads
                // and clears it.
                mIsAvoidLevelWindowPopUp = true;
            }

            int equipUnlockValue = Config.Get().world_param.GetParamValue("EquipmentUnlockLevel", 0);
            if (prev < equipUnlockValue && cur >= equipUnlockValue)
            {
                equipUnlockEfxReadyToShow.value = true;
                mIsAvoidLevelWindowPopUp = true;
            }

            int petUnlockValue = Config.Get().public_param.GetParamValue("PlayerLevelUnlockPetModule", 0);
            if (prev < petUnlockValue && cur >= petUnlockValue)
            {
                petUnlockEfxReadyToShow.value = true;
                mIsAvoidLevelWindowPopUp = true;
            }
        }
    }

    private void OnPowerChanged(int prev, int cur)
    {
        // The window opens only on a rise from a positive value. Example: 0 to 500 shows nothing,
        // while 500 to 620 shows it.
        if (prev > 0 && prev < cur)
        {
            UIInterface.ShowPowerIncWindow(prev, cur);
        }
    }

    public void UnlockAvatar(int itemID)
    {
        var item = Config.Get().Item.Find(itemID);
        if (null != item)
        {
            var avatar = Config.Get().avatar.FindAvatar(item.unlock_head_avatar);
            if (null != avatar)
            {
                // unlockedAvatar.value must already be set. An avatar already in the list is not
                // added twice, and unknown items or avatars are ignored.
                if (false == unlockedAvatar.value.data.Contains(avatar.avatarID))
                {
                    IntVector data = unlockedAvatar.value;
                    data.data.Add(avatar.avatarID);
                    unlockedAvatar.value = data;
                }
            }
        }
    }

    public void SetMissionPointMsg(PlayerMissionPointMsg missionPointMsg)
    {
        var data = hallData.value;
        if (null != data)
        {
            data.total_mission_point = missionPointMsg.total_mission_point;
            data.prize_mission_bitset = missionPointMsg.prize_mission_bitset;
            hallData.value = data;
        }
    }

    public void SetAchievementPointMsg(PlayerAchievementPointMsg achievementPointMsg)
    {
        var data = hallData.value;
        if (null != data)
        {
            data.total_achievement_point = achievementPointMsg.total_achievement_point;
            data.prize_achievement_bitset = achievementPointMsg.prize_achievement_bitset;
            hallData.value = data;
        }
    }

    /// <summary>
    /// Read-once flag: the first call after an unlock returns true and resets it, and later calls
    /// return false until the next unlock.
    /// </summary>
    public bool GetIsAvoidLevelWindowPopUp()
    {
        if (mIsAvoidLevelWindowPopUp)
        {
            mIsAvoidLevelWindowPopUp = false;
            return true;
        }
        return false;
    }

    public bool IsEquipFuncOpened()
    {
        return playerLevel.value >= Config.Get().world_param.GetParamValue("EquipmentUnlockLevel", 0);
    }

    public bool IsSkillFuncOpened()
    {
        return playerLevel.value >= Config.Get().world_param.GetParamValue("SkillUnlockLevel", 0);
    }

    public bool IsPetFuncOpened()
    {
        return playerLevel.value >= Config.Get().public_param.GetParamValue("PlayerLevelUnlockPetModule", 0);
    }

    public bool IsQuestionOpened()
    {
        return this.playerLevel.value >= Config.Get().world_param.GetParamValue("DoneSurveyLevelLimit", 0);
    }

    /// <summary>
    /// Checks only the shape of the string: 18 characters, 17 digits, then a digit or uppercase X.
    /// No checksum is computed, a lowercase x fails, and s must not be null because Length is read
    /// first.
    /// </summary>
    public bool IsValidIDCardNumber(string s)
    {
        if (18 != s.Length)
            return false;

        char[] arrOneChar = s.Substring(0, 17).ToCharArray();
        foreach (char c in arrOneChar)
        {
            if (c < '0' || c > '9')
                return false;
        }
        if ((s[17] >= '0' && s[17] <= '9') || s[17] == 'X')
        {
            return true;
        }
        return false;
    }
}
