/*
 * Shows one selectable skill slot with a shortcut key label. SetProperty subscribes OnSkillChanged
 * to the selected-skill entry at its index, and each change reloads the icon from the stored
 * actor's skill config. A click opens the skill-selection window for this slot, or shows an error
 * when switching is disabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIBattleLevelSkillItem : UIIcon
{
	public UILabel labelShortKey;
	public UIWidget selected;

	int mIndex;
	ConfigActor mActorInfo;
	EActorSkill mSkillIndex;
	bool mEnableClick;

	public int GetIndex()
	{
		return mIndex;
	}

	public EActorSkill GetSkillIndex()
	{
		return mSkillIndex;
	}

	/// <summary>
	/// Unsubscribes at mIndex, the same index SetProperty subscribed with, so the index must stay
	/// unchanged in between.
	/// </summary>
	private void OnDisable()
	{
		if (SingletonObject<DataCenterSelectedSkills>.Get() != null)
		{
			SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[mIndex].RemoveCB(OnSkillChanged);
		}
	}

	public void SetProperty(int index, ConfigActor actorInfo, string key, bool enableClick)
	{
		mIndex = index;
		mActorInfo = actorInfo;
		labelShortKey.text = key.ToString();
		SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[index].AddCB(OnSkillChanged);
		mEnableClick = enableClick;
	}

	private void SetSkill(EActorSkill skillIndex)
	{
		mSkillIndex = skillIndex;
		ConfigSkill skillInfo = mActorInfo.GetSkillInfo(skillIndex);
		if (skillInfo != null)
		{
			name = skillInfo.id.ToString();
			SetSkill(skillInfo);
		}
	}

	public async void OnIconClick()
	{
		if (mEnableClick == false)
		{
			UIInterface.ShowMsgError("体验关卡不可以切换技能");
			return;
		}
		UIBattleSelectSkillWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleSelectSkillWindow>();

		if (window != null)
		{
			window.SetProperty(this);
			window.Show();
		}
	}

	private void OnSkillChanged(EActorSkill pre, EActorSkill cur)
	{
		SetSkill(cur);
	}
}
