/*
 * Wraps the Everyplay plugin behind the RecorderSDK interface with priority 1. A readiness flag
 * follows the plugin's ReadyForRecording event, which is subscribed in Start and removed in
 * OnDestroy. Start, pause, resume and stop are skipped without notice unless the device supports
 * recording and that flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecorderEveryplay : RecorderSDK
{
    /// <summary>
    /// Until the first event arrives this stays true, so recording can be attempted at once.
    /// </summary>
    bool isReady = true;

    void Start()
    {
        Everyplay.ReadyForRecording += IsReadyForRecording;
    }

    void OnDestroy()
    {
        Everyplay.ReadyForRecording -= IsReadyForRecording;
    }

    void IsReadyForRecording(bool ready)
    {
        Debug.Log("Ready for recording:" + ready);
        isReady = ready;
    }

    public override int Priority()
    {
        return 1;
    }

    public override bool IsSupported()
    {
        return Everyplay.IsSupported() && Everyplay.IsRecordingSupported();
    }

    /// <summary>
    /// The sharing and metadata calls below are not gated by this check.
    /// </summary>
    public override bool CanRecord()
    {
        return IsSupported() && isReady;
    }

    public override void StartRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Started Recording");
        Everyplay.StartRecording();
    }

    public override void PauseRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Paused Recording");
        Everyplay.PauseRecording();
    }

    public override void ResumeRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Resumed Recording");
        Everyplay.ResumeRecording();
    }

    public override void StopRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Stop Recording");
        Everyplay.StopRecording();
    }

    public override void ShowSharingDialog()
    {
        Everyplay.ShowSharingModal();
    }

    public override void SetMetadata(Dictionary<string, object> metadata)
    {
        Everyplay.SetMetadata(metadata);
    }
}
