/*
 * Wraps a mission's progress record together with its config row, which is looked up by mission_id
 * at construction. State queries read the progress record, while display and reward queries
 * forward to the config. Claiming a reward moves the state from Done to Closed.
 */
using NetIOLayer;

public class DataMission {
    private MissionData     missionData;
    private ConfigMission   configMission;

    public DataMission(MissionData _missionData) {
        missionData     = _missionData;
        configMission   = SingletonObject<Config>.Get().mission.FindMission(missionData.mission_id);
    }

    public int GetID() {
        return missionData.mission_id;
    }
    public int GetCompleteValue() {
        return missionData.complete_value;
    }

    public EMissionState GetState() {
        return missionData.mission_state;
    }
    public bool IsOnGoing() {
        return (missionData.mission_state == EMissionState.OnGoing);
    }
    public bool IsDone() {
        return (missionData.mission_state == EMissionState.Done);
    }
    public bool IsClosed() {
        return (missionData.mission_state == EMissionState.Closed);
    }

    public string GetIcon() {
        // Only the icon lookup tolerates a missing config, returning an empty string.
        if (configMission == null) {
            return "";
        }
        return configMission.GetIcon();
    }
    public string GetMissionName() {
        return configMission.GetMissionName();
    }
    public string GetMissionDesc() {
        return configMission.GetMissionDesc();
    }
    public int GetRewardPoint() {
        return configMission.GetRewardPoint();
    }
    public DataItem GetRewardDataItem() {
        return configMission.GetRewardDataItem();
    }
    public int GetMissionValue() {
        return configMission.GetMissionValue();
    }

    public void OnPickMissionReward() {
        // Only a Done mission becomes Closed; OnGoing or already Closed missions are left as they
        // are.
        if (EMissionState.Done == missionData.mission_state) {
            missionData.mission_state = EMissionState.Closed;
        }
    }
}
