/*
 * Picks one recording backend from the RecorderSDK components on this object's children and
 * exposes static start, pause, resume, stop and share calls that forward to it. The isRecording
 * flag gates pause and resume, so they do nothing unless StartRecording has gone through.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameRecorder : MonoBehaviour {
    private RecorderSDK[] recorders;

    private static RecorderSDK workingRecorder;

    private static bool isRecording = false;

    private static GameRecorder instance = null;

    void Awake () {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            int i = 0;
            recorders = new RecorderSDK[transform.childCount];
            foreach (Transform child in transform) {
                Debug.Log("Found recorder:" + child.gameObject.name);
                recorders[i] = child.gameObject.GetComponent<RecorderSDK>();
                i++;
            }
            Setup();
        } else {
            Destroy(this);
            return;
        }
    }

    void Setup() {
        // Among supported recorders the lowest Priority value wins: priorities 2 then 1 pick the
        // second. On a tie the earlier child stays, because the comparison is strict.
        foreach(RecorderSDK recorder in recorders) {
            if(recorder.IsSupported()) {
                if(workingRecorder != null) {
                    if(workingRecorder.Priority() > recorder.Priority()) {
                        workingRecorder = recorder;
                    }
                } else {
                    workingRecorder = recorder;
                }
            }
        }

        if(workingRecorder != null) {
            Debug.Log("Using recorder:" + workingRecorder.gameObject.name);
        }
    }

    public static bool CanRecord() {
        // Requires a chosen recorder that can record right now, recording enabled in settings, and
        // no recording in progress. The bool test on workingRecorder uses Unity's object existence
        // check.
        return workingRecorder && workingRecorder.CanRecord() && GameProperties.recordingEnabled && !isRecording;
    }

    public static void StartRecording() {
        if(!CanRecord()) {
            return;
        }
        
        isRecording = true;

        Debug.Log("Started Recording");
        workingRecorder.StartRecording();
    }

    public static void PauseRecording() {
        if(!isRecording) {
            return;
        }
        
        Debug.Log("Paused Recording");
        workingRecorder.PauseRecording();
    }

    public static void ResumeRecording() {
        if(!isRecording) {
            return;
        }
        Debug.Log("Resumed Recording");
        workingRecorder.ResumeRecording();
    }

    public static void StopRecording() {
        // isRecording is cleared first so the CanRecord check below ignores it. The recorder is
        // told to stop only while it can record and recording is enabled.
        isRecording = false;
        if(!CanRecord()) {
            return;
        }

        Debug.Log("Stop Recording");
        workingRecorder.StopRecording();
    }

    public static void ShowSharingDialog() {
        workingRecorder.ShowSharingDialog();
    }

    public static void SetMetadata(Dictionary<string, object> metadata) {
        // A match also ends where no recorder was chosen.
        if(!workingRecorder) {
            return;
        }
        workingRecorder.SetMetadata(metadata);
    }
}
