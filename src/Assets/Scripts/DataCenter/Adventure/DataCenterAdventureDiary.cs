/*
 * Holds the adventure diary state: mission and achievement lists, point messages, achievement
 * progress units and red point flags. Server data arrives through the Set methods. These turn each
 * incoming list message into new DataMission or DataAchievement objects and replace the stored
 * list whole. UI code reads the public fields and queries such as HasDoneMission and HasRedPoint.
 * Start must run before HasRedPoint, because Start gives the achievement red point a list to
 * count. Both red point setters store their value first and then fire redPointAction.
 */
using UnityEngine;
using NetIOLayer;
using System.Collections.Generic;
using ChatSystem;
using Unity.Jobs;

public class DataCenterAdventureDiary : SingletonObject<DataCenterAdventureDiary>
{
    /// <summary>
    /// Seeds red point state with an empty list and zero, so HasRedPoint reads as no red point
    /// before the server sends anything.
    /// </summary>
    public void Start()
    {
        achievementRedPoint.value = new List<int>();
        missionRedPoint.value = 0;
    }

    public void SetMissionList(MissionList list)
    {
        // Entries are added in a fixed order: ongoing with progress, ongoing at zero progress,
        // done, then closed. A mission ID present in several server lists yields one entry per
        // list.
        List<DataMission> newMissionList = new List<DataMission>();

        // Each pair here carries the mission ID in key and its current progress in value.
        foreach (var mission in list.ongoing_normal_list)
        {
            var MissionData = new MissionData()
            {
                mission_id = mission.key,
                complete_value = mission.value,
                mission_state = EMissionState.OnGoing,
            };
            DataMission newMission = new DataMission(MissionData);
            newMissionList.Add(newMission);
        }
        foreach (int mission_ID in list.ongoing_zero_list)
        {
            var MissionData = new MissionData()
            {
                mission_id = mission_ID,
                complete_value = 0,
                mission_state = EMissionState.OnGoing,
            };
            DataMission newMission = new DataMission(MissionData);
            newMissionList.Add(newMission);
        }
        foreach (int mission_ID in list.done_list)
        {
            // Done and closed entries leave complete_value at its default, since these server
            // lists carry only IDs.
            var MissionData = new MissionData()
            {
                mission_id = mission_ID,
                mission_state = EMissionState.Done,
            };
            DataMission newMission = new DataMission(MissionData);
            newMissionList.Add(newMission);
        }
        foreach (int mission_ID in list.closed_list)
        {
            var MissionData = new MissionData()
            {
                mission_id = mission_ID,
                mission_state = EMissionState.Closed,
            };
            DataMission newMission = new DataMission(MissionData);
            newMissionList.Add(newMission);
        }     
        // The list is swapped whole, never merged, so a mission missing from this message drops
        // out of the stored list.
        missionList.value = newMissionList;
    }

    /// <summary>
    /// Mirrors SetMissionList for achievements, with the same four source lists, the same order and
    /// the same replace-whole behavior.
    /// </summary>
    public void SetAchievementList(AchievementList list)
    {
        List<DataAchievement> newAchiveList = new List<DataAchievement>();
        foreach (var mission in list.ongoing_normal_list)
        {
            var AchiveData = new AchievementData()
            {
                achievement_id = mission.key,
                complete_value = mission.value,
                achievement_state = EAchievementState.OnGoing,
            };
            DataAchievement newAchive = new DataAchievement(AchiveData);
            newAchiveList.Add(newAchive);
        }
        foreach (int mission_ID in list.ongoing_zero_list)
        {
            var AchiveData = new AchievementData()
            {
                achievement_id = mission_ID,
                complete_value = 0,
                achievement_state = EAchievementState.OnGoing,
            };
            DataAchievement newAchive = new DataAchievement(AchiveData);
            newAchiveList.Add(newAchive);
        }
        foreach (int mission_ID in list.done_list)
        {
            var AchiveData = new AchievementData()
            {
                achievement_id = mission_ID,
                achievement_state = EAchievementState.Done,
            };
            DataAchievement newAchive = new DataAchievement(AchiveData);
            newAchiveList.Add(newAchive);
        }
        foreach (int mission_ID in list.closed_list)
        {
            var AchiveData = new AchievementData()
            {
                achievement_id = mission_ID,
                achievement_state = EAchievementState.Closed,
            };
            DataAchievement newAchive = new DataAchievement(AchiveData);
            newAchiveList.Add(newAchive);
        }
        achievementList.value = newAchiveList;
    }
    public void SetMissionPointMsg(PlayerMissionPointMsg missionPointMsg)
    {
        missionPointInfo.value = missionPointMsg;
    }

    public void SetAchievementPointMsg(PlayerAchievementPointMsg achievementPointMsg)
    {
        achievementPointInfo.value = achievementPointMsg;
    }

    public void SetMissionRedPoint(int redPoint)
    {
        missionRedPoint.value = redPoint;
        // Fired after the store, so a handler that calls HasRedPoint sees the new value.
        redPointAction.Do();
    }

    public void SetAchievementRedPoint(List<int> redPoint)
    {
        achievementRedPoint.value = redPoint;
        redPointAction.Do();
    }
    public void SetAchievementProgressList(System.Collections.Generic.List<AchievementProgressUnit> progressList)
    {
        achievementProgressInfoList.value = progressList;
    }
    
    /// <summary>
    /// Stops at the first done mission; an empty list gives false.
    /// </summary>
    public bool HasDoneMission()
    {
        bool hasDone = false;
        foreach (DataMission mission in missionList.value)
        {
            if (mission.IsDone())
            {
                hasDone = true;
                break;
            }
        }
        return hasDone;
    }

    public void OnPickMissionReward(int missionId)
    {
        // A mission ID of 0 stands for all missions, and each one gets OnPickMissionReward.
        // Otherwise only the first mission with a matching ID does, and an unknown ID changes
        // nothing.
        if (0 == missionId)
        {
            foreach (DataMission mission in missionList.value)
            {
                mission.OnPickMissionReward();
            }
        }
        else
        {
            foreach (DataMission mission in missionList.value)
            {
                if(mission.GetID() == missionId)
                {
                    mission.OnPickMissionReward();
                    break;
                }
            }
        }
    }


    public bool HasRedPoint()
    {
        // Only the value 1 counts as a mission red point; 0 and any other number do not, so a
        // value of 2 returns false here unless achievements light it.
        if (1 == missionRedPoint.value)
        {
            return true;
        }
        // Any achievement ID in the red point list lights it.
        if(achievementRedPoint.value.Count>0)
        {
            return true;
        }
        return false;
    }

    
    /// <summary>
    /// Invoked by SetMissionRedPoint and SetAchievementRedPoint after each store.
    /// </summary>
    public ActionWraper redPointAction = new ActionWraper();
    public RefValueDelegate<List<int>> achievementRedPoint = new RefValueDelegate<List<int>>();
    public ValueDelegate<int> missionRedPoint = new ValueDelegate<int>();
    public RefValueDelegate<NetIOLayer.PlayerAchievementPointMsg> achievementPointInfo = new RefValueDelegate<NetIOLayer.PlayerAchievementPointMsg>();
    public RefValueDelegate<NetIOLayer.PlayerMissionPointMsg> missionPointInfo = new RefValueDelegate<NetIOLayer.PlayerMissionPointMsg>();
    public RefValueDelegate<List<DataMission>> missionList = new RefValueDelegate<List<DataMission>>();
    public RefValueDelegate<List<DataAchievement>> achievementList = new RefValueDelegate<List<DataAchievement>>();
    public RefValueDelegate<System.Collections.Generic.List<AchievementProgressUnit>> achievementProgressInfoList = new RefValueDelegate<System.Collections.Generic.List<AchievementProgressUnit>>();
}
