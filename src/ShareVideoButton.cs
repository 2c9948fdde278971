/*
 * Hides this button when GameRecorder can't record, and otherwise opens the sharing dialog.
 */
using UnityEngine;

public class ShareVideoButton : MonoBehaviour {
	void Start() {
		if (!GameRecorder.CanRecord ()) {
			this.gameObject.SetActive (false);
		}
	}

	public void ShowSharingDialog() {
		GameRecorder.ShowSharingDialog ();
	}
}
