/*
 * Stores platform channel results as plain public fields. These cover recording times, path and
 * state, video sharing state, and rewarded ad state, with timings in milliseconds and an ad ID,
 * each alongside an error message.
 */
using UnityEngine;

public class DataCenterChannel : SingletonObject<DataCenterChannel>
{
    public string recLastStartTime;
    public string recLastEndTime;
    public string recLastSavedPath;
    public GameDataStruct.EState recState;
    public string recErrorMsg;
    public GameDataStruct.EState shareVideoState;
    public string shareVideoErrorMsg;
    public GameDataStruct.EState adState;
    public string adErrorMsg;
    public int adWatchedTime;  //视频已播放的时长(单位：毫秒)
    public int adEffectiveTime;//激励视频有效播放时长(单位：毫秒)
    public int adDuration;     //视频总时长(单位：毫秒)
    public string adId;
};
