// Stand-in for the Everyplay recording SDK: supported and enabled; logs each change of state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay {
	public static Action<bool> ReadyForRecording;
	public static string state = "stopped";

	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static void StartRecording() { Log("recording"); }
	public static void PauseRecording() { Log("paused"); }
	public static void ResumeRecording() { Log("recording"); }
	public static void StopRecording() { Log("stopped"); }
	public static void ShowSharingModal() { Debug.Log("Everyplay sharing dialog"); }

	public static void SetMetadata(Dictionary<string, object> metadata) {
		Debug.Log("Everyplay metadata " + string.Join(", ", metadata.Select(pair => pair.Key + "=" + pair.Value)));
	}

	static void Log(string newState) {
		state = newState;
		Debug.Log("Everyplay " + state);
	}
}
