/*
 * Fills a level-detail window from a ConfigLevel and starts hunts from it. SetProperty must run
 * first: it stores the level, builds the enemy, reward and skill icons, picks the hunt buttons to
 * show from saved archive progress, places the start button for single or team play, and ends by
 * calling EnableStartHuntBtn. The hunt handlers read the selected level id from DataCenterLevel,
 * not from the stored ConfigLevel. They show a connecting window, record an enter-match command
 * and connect to the gate. OnStartHunt locks the start button while a team match is sought, and
 * OnStopMultiWaiting unlocks it through EnableStartHuntBtn.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

public class UIBattleLevelWindow : UIWindow
{
    public UILabel nameLabel;//副本名字
    public UILabel powerLabel;//推荐战力
    public UITableSlot enemySlot;
    public UITableSlot itemSlot;
    public UITableSlot skillSlot;
    public GameObject btnOnStartHunt;//开始狩猎
    public GameObject btnOnContinueHunt;//继续狩猎
    public UILabel labelContinueProgress;//继续狩猎进度
    public GameObject btnOnReStartHunt;//重新开始狩猎
    public GameObject huntWaitEffect;//狩猎匹配的流光特效
    public UILabel startHunterLabel;
    public UIButton startHunterBtn;
    public UIIcon environmentIcon;
    public GameObject costStartHunt;
    public UIItemIcon costItemIcon;
    public UIButton teamHuntBtn;
    public Transform startHuntPosCenter;

    //新手指引状态
    public GameObject guideNode;
    

    /// <summary>
    /// One entry per skill icon built in SetProperty; the list is emptied and rebuilt on each call.
    /// </summary>
    List<UIBattleLevelSkillItem> mSkills = new List<UIBattleLevelSkillItem>();
    /// <summary>
    /// Set by SetProperty and null until then. While it is null, EnableStartHuntBtn returns early
    /// and OnStartHunt skips its guide and matching steps.
    /// </summary>
    ConfigLevel mLevelInfo = null;
    /// <summary>
    /// Clears the enemy, item and skill slots before filling them, so calling it again for another
    /// level leaves no icons from the previous one.
    /// </summary>
    public void SetProperty(ConfigLevel info)
    {
        mLevelInfo = info;
        nameLabel.text = info.level_order + "  " + info.level_name;
        powerLabel.text = string.Format("[80664a]推荐战力[-]:[fe7539][b]{0}[/b][-]", info.recommend_power);
        enemySlot.Clear();
        for (int i = 0; i < info.enemy_list.variables.Count; i++)
        {
            StringVariable stringVariable = info.enemy_list.variables[i];
            // Enemy ids missing from monster_stats are skipped, so the enemy row can be shorter
            // than enemy_list.
            ConfigActor actorInfo = SingletonObject<Config>.Get().monster_stats.Find(stringVariable.intValue);
            if (actorInfo != null)
            {
                UIBattleLevelIcon iconItem = enemySlot.LoadPrefab<UIBattleLevelIcon>();
                if (iconItem != null)
                {
                    // A boss is named 0 and any other enemy takes its 1-based place in enemy_list.
                    // For example, a non-boss at index 2 is named 3. Only bosses show the danger
                    // sprite.
                    iconItem.name = (actorInfo.IsBoss() ? 0 : (i + 1)).ToString();
                    iconItem.SpriteDanger.gameObject.SetActive(actorInfo.IsBoss());
                    iconItem.SetActor(actorInfo);
                    iconItem.SetSize(80, 2);
                }
            }
        }


        // First-pass rewards are loaded into this slot before the regular rewards, so they come
        // first.
        itemSlot.Clear();
        foreach (var first_pass_reward_materialInfo in info.first_pass_reward_list.values)
        {
            ConfigItem itemInfo = SingletonObject<Config>.Get().Item.Find(first_pass_reward_materialInfo.itemID);        
            if(null != itemInfo)
            {
                UIBattleLevelIcon iconItem = itemSlot.LoadPrefab<UIBattleLevelIcon>();
                if (iconItem != null)
                {
                    iconItem.SetItem(itemInfo);
                    // The claimed check is per level, not per item, so every first-pass icon gets
                    // the same marker: the done sprite if the reward was claimed, otherwise the
                    // pending one.
                    if(SingletonObject<DataCenterLevel>.Get().AlreadyGetFirstPassReward(info))
                    {
                        iconItem.SpriteDoneFirstPassReward.gameObject.SetActive(true);
                    }
                    else
                    {
                        iconItem.SpriteFirstPassReward.gameObject.SetActive(true);
                    }
                    iconItem.SetSize(80, 2);
                }
            }
        }

        // Regular rewards get no first-pass marker. itemSlot is not cleared again here, so they
        // follow the first-pass icons.
        foreach (StringVariable variable in info.reward_list.variables)
        {
            ConfigItem itemInfo = SingletonObject<Config>.Get().Item.Find(variable.intValue);
            if (itemInfo != null)
            {
                UIBattleLevelIcon iconItem = itemSlot.LoadPrefab<UIBattleLevelIcon>();
                if (iconItem != null)
                {
                    iconItem.SetItem(itemInfo);
                    iconItem.SetSize(80, 2);
                }
            }
        }



        //显示技能
        List<string> keys = new List<string>();
        // Shortcut labels for the three skill slots, indexed to match j in the icon loop below.
        keys.Add(SingletonObject<DataCenterSetting>.Get().GetShortKey(EShortKey.Skill1));
        keys.Add(SingletonObject<DataCenterSetting>.Get().GetShortKey(EShortKey.Skill2));
        keys.Add(SingletonObject<DataCenterSetting>.Get().GetShortKey(EShortKey.Skill3));

        skillSlot.Clear();
        mSkills.Clear();
        bool enableSkillWindow = true;

        // A non-zero mOnlyUseSkinId forces the hero and its three skills and turns off the skill
        // window on each icon. This must run before selectedHero is read below so the icons show
        // the forced hero. onlyUseSkillIndex needs at least three entries.
        if (info.mOnlyUseSkinId != 0)
        {
            enableSkillWindow = false;
            //选择英雄
            SingletonObject<DataCenterHero>.Get().SelectHero(ConfigSkin.SkinIDToHeroID(info.mOnlyUseSkinId));
            //选择出征配置技能
            for (int i = 0; i < 3; i++)
            {
                int v = info.onlyUseSkillIndex.variables[i].intValue;
                SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[i].value = (EActorSkill)v;
            }
        }

        // Icons are built for whichever hero is selected after the forced choice above, if there
        // was one.
        ConfigActor actorInfo2 = SingletonObject<DataCenterHero>.Get().selectedHero.actorInfo;
        for (int j = 0; j < 3; j++)
        {
            UIBattleLevelSkillItem iconItem = skillSlot.LoadPrefab<UIBattleLevelSkillItem>();
            if (iconItem != null)
            {
                iconItem.SetProperty(j, actorInfo2, keys[j],enableSkillWindow);
                mSkills.Add(iconItem);
            }
        }

        // A non-zero part id means saved progress exists: restart and continue show, continue is
        // labelled with that id (for example 进度:3), and start hides. Zero shows only start.
        int mapArchiveLevelPartId = SingletonObject<DataCenterLevel>.Get().GetMapArchiveLevelPartId(info.id);
        if(mapArchiveLevelPartId != 0)
        {
            btnOnReStartHunt.SetActive(true);
            //继续狩猎标签
            labelContinueProgress.text = "进度:" + mapArchiveLevelPartId;
            btnOnContinueHunt.SetActive(true);
            btnOnStartHunt.SetActive(false);
        }
        else
        {
            btnOnReStartHunt.SetActive(false);
            btnOnContinueHunt.SetActive(false);
            btnOnStartHunt.SetActive(true);
        }

        // Team-capable levels show the team button and move the start button onto the restart
        // button's spot. Single-fight levels hide it and center the start button.
        if (!mLevelInfo.IsSingleFight())
        {
            teamHuntBtn.gameObject.SetActive(true);
            startHunterBtn.gameObject.transform.localPosition = btnOnReStartHunt.gameObject.transform.localPosition;
        }
        else
        {
            teamHuntBtn.gameObject.SetActive(false);
            startHunterBtn.gameObject.transform.localPosition = startHuntPosCenter.localPosition;
        }

        ConfigEnvironment configEnvironment = mLevelInfo.GetConfigEnvironment();
        if(configEnvironment != null)
        {
            environmentIcon.SetEnvironment(configEnvironment);
        }       
        
        // Resets the start button and the cost display for the new level.
        EnableStartHuntBtn();
    }

    /// <summary>
    /// Returns the start button to its idle state: enabled, wait effect off, and the hunting cost
    /// shown when the level has one. Only the first cost entry is displayed, so a non-null cost
    /// list must hold at least one item.
    /// </summary>
    public void EnableStartHuntBtn()
    {
        if(null == mLevelInfo)
        {
            return;
        }

        startHunterBtn.isEnabled = true;
        if(null != huntWaitEffect)
        {
            huntWaitEffect.gameObject.SetActive(false);
        }
        List<ConfigMaterial> items = mLevelInfo.GetCostHuntingPermission();

        //文字
        if (null == items)
        {
            // With no cost list, the text label shows and both cost widgets hide.
            startHunterLabel.gameObject.SetActive(true);
            costStartHunt.gameObject.SetActive(false);//新消耗
            costItemIcon.gameObject.SetActive(false);
        }
        else
        {
            costStartHunt.gameObject.SetActive(true);
            costItemIcon.gameObject.SetActive(true);

            // The icon shows the id and count of items[0], drawn with a minus sign.
            DataItem dataItem = new DataItem();
            dataItem.Init(items[0].itemID, items[0].itemCount);

            costItemIcon.SetItemWithMinusChar(dataItem);
        }
    }

    /// <summary>
    /// Undoes the matching state that OnStartHunt sets for team levels, restoring the label text
    /// before re-enabling the button.
    /// </summary>
    public void OnStopMultiWaiting()
    {
        startHunterLabel.text = "开始狩猎"; ;
        EnableStartHuntBtn();
    }

    //开始狩猎
    public async void OnStartHunt()
    {
        // A level id of 0 or less means no level is selected, so the level select window opens
        // instead. Otherwise the connecting window is awaited before the enter-match command is
        // stored and the gate connection starts.
        if (SingletonObject<DataCenterLevel>.Get().selectedLevelID.value > 0)
        {
            int levelID = SingletonObject<DataCenterLevel>.Get().selectedLevelID.value;
            await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UINetConnectingWindow);
            // OnReStartHunt also passes 0 as the second argument; OnContinueHunt passes 1.
            SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(levelID,0);
            SingletonObject<NetObject>.Get().ConnectToGate(NetIOLayer.EVerifyAuthType.EnterMatch);

            //指引打点
            if(null != mLevelInfo)
            {
                // The first-climb-tower points are sent only while that guide bit is not yet set.
                if(mLevelInfo.IsBattleTowerCopyMap() && !Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.FirstTimeClimbTower))
                {
                    Net.Get().SendCG_ActionPoint_Msg(EClientPoint.首次挑战爬塔关卡);
                    Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.FirstTimeClimbTower);
                }

                // Team-capable levels open the waiting window with the level name, lock the start
                // button and show the wait effect until EnableStartHuntBtn resets them.
                if(!mLevelInfo.IsSingleFight())
                {
                    UIWindow win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIMultiPlayerWaitingWindow);
                    if (win != null)
                    {
                        win.CallFunc("SetProperty", mLevelInfo.level_name);
                    }

                    startHunterBtn.isEnabled = false;
                    startHunterLabel.text = "正在匹配";

                    if (null != huntWaitEffect)
                    {
                        huntWaitEffect.gameObject.SetActive(true);//启动流光特效
                    }
                }
            }
        }
        else
        {
            await SingletonObject<UI>.Get().ShowWindowAsync<UIBattleLevelSelectWindow>();
        }
    }

    //重新开始狩猎
    public async void OnReStartHunt()
    {
        // Uses the same connect sequence as OnStartHunt but sends no guide points and sets no
        // matching state. It does nothing when no level is selected.
        int levelID = SingletonObject<DataCenterLevel>.Get().selectedLevelID.value;
        if (levelID > 0)
        {
            await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UINetConnectingWindow);
            SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(levelID,0);
            SingletonObject<NetObject>.Get().ConnectToGate(NetIOLayer.EVerifyAuthType.EnterMatch);
        }
    }

    //继续
    public async void OnContinueHunt()
    {
        int levelID = SingletonObject<DataCenterLevel>.Get().selectedLevelID.value;
        if (levelID > 0)
        {
            await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UINetConnectingWindow);
            // Passes 1 where start and restart pass 0; otherwise this matches OnReStartHunt.
            SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(levelID,1);
            SingletonObject<NetObject>.Get().ConnectToGate(NetIOLayer.EVerifyAuthType.EnterMatch);
        }
    }

    //开始组队狩猎
    public void OnTeamHunt()
    {
        int levelID = SingletonObject<DataCenterLevel>.Get().selectedLevelID.value;
        if (levelID > 0)
        {
            // Already in a team: the choice window is shown with the level id instead of creating
            // a team. Not in a team: a create-team command is stored and the long gate connector
            // opens.
            if (SingletonObject<DataCenterTeam>.Get().isInTeam.value)
            {
                //修改关卡选着             
                UIWindow win = SingletonObject<UI>.Get().GetWindow(EWindow.UIMsgChoiceWindow);
                if (win)
                {
                    win.CallFunc("SetChangeTeamByCreate", levelID);
                    win.Show(); ;
                }
            }
            else
            {
                //修改关卡选着 
                SingletonObject<DataCenterEnterMapToken>.Get().SetCreateTeamCmd(levelID);
                Net.Get().OpenGateLongConnector(NetIOLayer.EVerifyAuthType.CreateTeam);
            }
        }
    }


    protected override void OnHideFinished()
    {
        base.OnHideFinished();
        // The guide node is turned off each time the window finishes hiding.
        guideNode.SetActive(false);
    }
}
