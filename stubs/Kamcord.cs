// Stand-in for the Kamcord recording SDK: enabled; logs each change of state.
using System;
using UnityEngine;

public static class Kamcord {
	public static Action<bool> isEnabledChanged;
	public static string state = "stopped";

	public static bool IsEnabled() { return true; }
	public static void StartRecording() { Log("recording"); }
	public static void Pause() { Log("paused"); }
	public static void Resume() { Log("recording"); }
	public static void StopRecording() { Log("stopped"); }
	public static void ShowView() { Debug.Log("Kamcord sharing view"); }

	static void Log(string newState) {
		state = newState;
		Debug.Log("Kamcord " + state);
	}
}
