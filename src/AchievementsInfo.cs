using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Maps game-wide achievement ids to platform ids. The three arrays are parallel: entry i of each
/// describes the same achievement.
/// </summary>
public class AchievementsInfo : MonoBehaviour {
    public string[] achievementsIds;
    public string[] iOSIds;
    public string[] androidIds;

    private Dictionary<string, string> translationIOS;
    private Dictionary<string, string> translationAndroid;

    private void Start() {
        translationIOS = new Dictionary<string, string>();
        translationAndroid = new Dictionary<string, string>();
        int i = 0;
        // iOSIds and androidIds must be at least as long as achievementsIds. A repeated id keeps
        // the mapping from its last position.
        foreach(string id in achievementsIds) {
            translationAndroid[id] = androidIds[i];
            translationIOS[id] = iOSIds[i];
            i++;
        }
        // These lines read entries 0 to 2, so achievementsIds needs at least three ids.
        Debug.Log(achievementsIds[0] + " " + translationAndroid[achievementsIds[0]]);
        Debug.Log(achievementsIds[1] + " " + translationAndroid[achievementsIds[1]]);
        Debug.Log(achievementsIds[2] + " " + translationAndroid[achievementsIds[2]]);
    }

    private string GetIOSAchievementWithId(string achievementId) {
        return translationIOS[achievementId];
    }

    private string GetAndroidAchievementWithId(string achievementId) {
        return translationAndroid[achievementId];
    }

    /// <summary>
    /// iOS builds look up the iOS table, all others the Android table.
    /// </summary>
    private string GetPlatformSpecificAchievementId(string achievementId) {
        string platformSpecificAchievementId;
#if UNITY_IOS
        platformSpecificAchievementId = GetIOSAchievementWithId(achievementId);
#else
        platformSpecificAchievementId = GetAndroidAchievementWithId(achievementId);
#endif

        return platformSpecificAchievementId;
    }

    public void UnlockAchievementWithId(string achievementId) {
        // Unlocking reports full progress, 100.
        ReportProgressForAchievementId(100.0f, achievementId);
    }

    public void ReportProgressForAchievementId(float progress, string achievementId) {
        string platformSpecificAchievementId = GetPlatformSpecificAchievementId(achievementId);

        // The report result is discarded.
        Social.ReportProgress(platformSpecificAchievementId, progress, success => {});
    }
}
