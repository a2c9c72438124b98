/*
 * Keeps a player header in sync with the player info data center. While enabled it subscribes to
 * level and hall data changes, and each change rereads the current hall data instead of using the
 * callback arguments. Data changes refresh the avatar, nickname, level and experience bar. Level
 * changes refresh only level and experience. Each UI reference is optional and is skipped when
 * unassigned.
 */
using UnityEngine;
using NetIOLayer;

public class UIPlayerHeadInfo : MonoBehaviour
{
	public bool isHero = true;

	public UILabel nameLabel;
    public UILabel levelLabel;
	public UIIcon icon;
	public UISlider slider;
	public UILabel label;


	void OnEnable()
	{
        if(SingletonObject<DataCenterPlayerInfo>.Get()!=null)
        {
            SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.AddCB(this.OnLevelChanged);
            SingletonObject<DataCenterPlayerInfo>.Get().hallData.AddCB(this.OnDataChanged);
        }
    }

    /// <summary>
    /// Removes the same callbacks added in OnEnable, so a disabled header gets no updates.
    /// </summary>
    void OnDisable()
    {
        if (SingletonObject<DataCenterPlayerInfo>.Get() != null)
        {
            SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.RemoveCB(this.OnLevelChanged);
            SingletonObject<DataCenterPlayerInfo>.Get().hallData.RemoveCB(this.OnDataChanged);
        }
    }

    void OnLevelChanged(int prev, int cur)
    {
        PlayerFrontData hallData = SingletonObject<DataCenterPlayerInfo>.Get().hallData.value;
        if (hallData != null)
        {
            this.SyncPlayerLevelExp(hallData);
        }
    }

    void OnDataChanged(PlayerFrontData prev, PlayerFrontData cur)
	{
		PlayerFrontData hallData = SingletonObject<DataCenterPlayerInfo> .Get().hallData.value;

		if ( hallData != null )
		{
			if ( icon != null )
			{
				var avatar = SingletonObject<Config>.Get().avatar.FindAvatar( hallData.avatar_id );
				if ( avatar != null )
				{
					icon.SetAvatar( avatar );
				}
			}
			if ( nameLabel != null )
			{
				nameLabel.text = hallData.nick_name;
			}
			this.SyncPlayerLevelExp(hallData);	
		}
	}

    /// <summary>
    /// Opens the player info card window only in the lobby; in other domains the click does
    /// nothing.
    /// </summary>
    public async void OnHeadIconBtn()
    {
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Lobby)
        {
            await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIMainPlayerInfoCardWindow);
        }
    }


    void SyncPlayerLevelExp(PlayerFrontData hallData)
    {
        if (this.levelLabel != null)
            this.levelLabel.text = hallData.player_level.ToString();
        if (this.slider != null && this.label != null)
        {
            ConfigCharacterStat config = SingletonObject<Config>.Get().character_stats.Find(hallData.player_level);
            if (config != null)
            {
                // The stats row for the current level supplies the divisor, e.g. player_exp 30
                // with config.exp 120 gives a slider value of 0.25 and the text "30/120".
                this.slider.value = (float)hallData.player_exp / (float)config.exp;
                this.label.text = string.Format("{0}/{1}", hallData.player_exp, config.exp);
            }
        }
    }
}
