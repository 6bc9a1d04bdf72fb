using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The social platform's graph queries the game makes once signed in; each answer goes to
/// FacebookManager. A failed player query hands on null (the game login goes on without platform
/// data); failed list queries change nothing.
/// </summary>
public static class FBGraph
{
    public const string PlayerInfoQuery = "/me?fields=id,name,email,picture.width(200).height(200)";
    public const string FriendsQuery = "/me/friends?fields=id,name&limit=5000";
    public const string InvitableFriendsQuery = "/me/invitable_friends?fields=id,name,picture.width(200).height(200)&limit=5000";
    public const string AppRequestsQuery = "/me/apprequests?fields=id,from,to,created_time,data";

    public static void GetPlayerInfo()
    {
        FB.API(PlayerInfoQuery, HttpMethod.GET, (IGraphResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.LogWarning("FBGraph GetPlayerInfo " + result.Error);
                DataHandler<FacebookManager>.Instance.SetPlayerInfo(null);
                return;
            }
            DataHandler<FacebookManager>.Instance.SetPlayerInfo(ObjectConvert.toDictionary(result.ResultDictionary));
        });
    }

    public static void GetFriends()
    {
        GetList(FriendsQuery, datas => DataHandler<FacebookManager>.Instance.SetFriends(datas));
    }

    public static void GetInvitableFriends()
    {
        GetList(InvitableFriendsQuery, datas => DataHandler<FacebookManager>.Instance.SetInvitableFriends(datas));
    }

    public static void GetAppRequests()
    {
        GetList(AppRequestsQuery, datas => DataHandler<FacebookManager>.Instance.SetAppRequests(datas));
    }

    /// <summary>
    /// Deletes a received request by its full id ("request_recipient"); FacebookManager moves on
    /// to the next one when the answer comes, whether or not the platform still had it.
    /// </summary>
    public static void DeleteAppRequest(string requestId)
    {
        FB.API("/" + requestId, HttpMethod.DELETE, (IGraphResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.LogWarning("FBGraph DeleteAppRequest " + requestId + " " + result.Error);
            }
            DataHandler<FacebookManager>.Instance.DeletedAppRequest();
        });
    }

    /// <summary>
    /// Queries a list and hands its "data" list (empty when it has none) to set; a failed query
    /// is logged and sets nothing.
    /// </summary>
    private static void GetList(string query, Action<List<object>> set)
    {
        FB.API(query, HttpMethod.GET, (IGraphResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.LogWarning("FBGraph " + result.Error);
                return;
            }
            List<object> datas = DictionaryConvert.listValue(ObjectConvert.toDictionary(result.ResultDictionary), "data");
            set(datas ?? new List<object>());
        });
    }
}
