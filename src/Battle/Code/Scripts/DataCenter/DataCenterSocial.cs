/*
 * Holds social-panel data received from the server: the friend-application red-point count, the
 * last player query, the application list, the friend page and the recommended friends. Each is
 * kept in a value delegate that its setter assigns. The remove methods and IsFriend then work on
 * the lists inside those held values.
 */
using NetIOLayer;
using System.Collections.Generic;

public class DataCenterSocial : SingletonObject<DataCenterSocial>
{
    public ValueDelegate<int> friendApplyRedPoint = new ValueDelegate<int>();

    public RefValueDelegate<PlayerInfoCard> playerQueryResult = new RefValueDelegate<PlayerInfoCard>();

    public RefValueDelegate<FriendApplyList> friendApplyList = new RefValueDelegate<FriendApplyList>();

    public RefValueDelegate<FriendInfoPage> friendInfoPage = new RefValueDelegate<FriendInfoPage>();

    public RefValueDelegate<RecommandFriendList> recommendFriendList = new RefValueDelegate<RecommandFriendList>();

    // 对方有没有发送好友申请缓存，如果收到好友申请，则缓存起来
    public HashSet<int> friendApplicationCache = new HashSet<int>();
    

    public void SetFriendApplyRedPoint(int redPoint)
    {
        friendApplyRedPoint.value = redPoint;
    }

    public void SetPlayerQueryResult(PlayerInfoCard result)
    {
        playerQueryResult.value = result;
    }

    public void SetFriendApplyList(FriendApplyList applyList)
    {
        friendApplyList.value = applyList;
    }

    public void SetFriendInfoPage(FriendInfoPage infoPage)
    {
        friendInfoPage.value = infoPage;
    }

    public void SetRecommendFriendList(RecommandFriendList recommendList)
    {
        recommendFriendList.value = recommendList;
    }

    /// <summary>
    /// Changes the friend page's list in place without reassigning friendInfoPage.value. A friend
    /// page must already be set.
    /// </summary>
    public void DeleteFriend(int userID)
    {
        for (int i = 0; i < friendInfoPage.value.data_array.Count; i++ )
        {
            if(friendInfoPage.value.data_array[i].user_id == userID)
            {
                friendInfoPage.value.data_array.RemoveAt(i);
            }
        }

       
    }

    /// <summary>
    /// An application matches only when both its apply time and the applicant's user id match; only
    /// the first match is removed.
    /// </summary>
    public void RemoveApplication(int recordTime, int userID)
    {

        for (int i = 0; i < friendApplyList.value.data_array.Count; i++)
        {
            FriendApplyRecord record = friendApplyList.value.data_array[i];
            if (record.apply_time == recordTime && record.player_info.user_id == userID)
            {
                friendApplyList.value.data_array.RemoveAt(i);
                return;
            }
        }
    }

    public void RemoveAllApplication()
    {
        // Empties the held list in place without reassigning the value.
        friendApplyList.value.data_array.Clear();
    }

    /// <summary>
    /// Returns false when no friend page is held, so it can be called before the friend list
    /// arrives.
    /// </summary>
    public bool IsFriend(int userID)
    {
        if (friendInfoPage == null)
            return false;

        if (friendInfoPage.value == null)
            return false;

        foreach (FriendInfo info in friendInfoPage.value.data_array)
        {
            if (info.user_id == userID)
            {
                return true;
            }
        }

        return false;
    }
}
