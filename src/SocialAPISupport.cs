using UnityEngine;

/// <summary>
/// Keeps a single instance alive across scene loads and passes score posts, achievement unlocks and
/// progress reports to its assigned AchievementsInfo and LeaderboardsInfo objects.
/// </summary>
public class SocialAPISupport : MonoBehaviour {

	static SocialAPISupport instance = null;

	public AchievementsInfo achievements;
	public LeaderboardsInfo leaderboards;

	// Use this for initialization
	void Start () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			// Only this component is destroyed, not the duplicate's GameObject.
			Destroy(this);
			return;
		}
	}

	public void PostScoreForLeaderboardId(int score, string leaderboardId) {
		leaderboards.PostScoreWithLeaderboardId(score, leaderboardId);
	}

	public void UnlockAchievementWithId(string achievementId) {
		achievements.UnlockAchievementWithId(achievementId);
	}

	public void ReportProgressForAchievementId(float progress, string achievementId) {
		achievements.ReportProgressForAchievementId(progress, achievementId);
	}	
}
