using UnityEngine;
using System.Collections.Generic;

public class LeaderboardsInfo : MonoBehaviour {
    public string[] leaderboardsIds;
    public string[] iOSIds;
    public string[] androidIds;

    Dictionary<string, string> translationIOS;
    Dictionary<string, string> translationAndroid;

    // Use this for initialization
    void Start () 
    {
        translationIOS = new Dictionary<string, string>();
        translationAndroid = new Dictionary<string, string>();
        int count = 0;
        // Pairs ids by index, so iOSIds and androidIds need at least as many entries as
        // leaderboardsIds; a repeated id keeps its last pair.
        foreach (string id in leaderboardsIds)
        {
            translationAndroid[id] = androidIds[count];
            translationIOS[id] = iOSIds[count];
            count++;
        }
        // Throws if leaderboardsIds is empty.
        Debug.Log(leaderboardsIds[0] + " " + translationAndroid[leaderboardsIds[0]]);
       
    }

    string GetIOSLeaderboardWithId(string leaderboardId) 
    {
        return translationIOS[leaderboardId];   
    }

    string GetAndroidLeaderboardWithId(string leaderboardId) 
    {
        return translationAndroid[leaderboardId];   
    }

    /// <summary>
    /// Resolves to the iOS id on iOS builds, else to the Android id.
    /// </summary>
    string GetPlatformSpecificLeaderboardId(string leaderboardId) 
    { 
#if UNITY_IOS
        string id =  GetIOSLeaderboardWithId(leaderboardId);
#else
        string id =  GetAndroidLeaderboardWithId(leaderboardId);
#endif
       
        return id;

    }

    /// <summary>
    /// Unknown ids throw KeyNotFoundException before reporting.
    /// </summary>
    public void PostScoreWithLeaderboardId(int score, string leaderboardId) 
    { 
        string platformSpecificLeaderboardId =  GetPlatformSpecificLeaderboardId(leaderboardId);    
        
        Social.ReportScore(score, platformSpecificLeaderboardId, success =>{}); 
    } 
}
