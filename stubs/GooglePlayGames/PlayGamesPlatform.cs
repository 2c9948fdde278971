// Stand-in for the Google Play Games plug-in's PlayGamesPlatform: signs the local user in and logs what it is asked.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static void Activate() {
			Social.Active = new PlayGamesPlatform();
			Debug.Log("Play Games activated");
		}

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Debug.Log("Play Games signed in");
			callback(true);
		}

		public void SignOut() {
			authenticated = false;
			Debug.Log("Play Games signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Play Games progress " + achievementID + " " + progress);
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			Debug.Log("Play Games score " + score + " on " + board);
			callback(authenticated);
		}

		public void ShowAchievementsUI() { Debug.Log("Play Games achievements UI"); }

		public void ShowLeaderboardUI() { Debug.Log("Play Games leaderboards UI"); }
	}
}
