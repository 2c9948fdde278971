/*
 * Abstract component that each screen-recording plugin adapter implements: a Priority number,
 * support and readiness checks, recording controls, a sharing dialog and metadata.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class RecorderSDK : MonoBehaviour {
    
    public abstract int Priority();

    public abstract bool IsSupported();
    public abstract bool CanRecord();

    public abstract void StartRecording();
    public abstract void PauseRecording();
    public abstract void ResumeRecording();
    public abstract void StopRecording();

    public abstract void ShowSharingDialog();
    public abstract void SetMetadata(Dictionary<string, object> metadata);
}
