/*
 * Adapts the Kamcord plugin to the RecorderSDK interface with priority 2. Its enabled flag starts
 * true and tracks the plugin's isEnabledChanged event, hooked in Awake; recording controls run
 * only while both that flag and Kamcord.IsEnabled() hold.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecorderKamcord : RecorderSDK
{
    bool recordingEnabled = true;

    void Awake()
    {
        Kamcord.isEnabledChanged += KamcordEnabledChanged;
    }

    void KamcordEnabledChanged(bool enabled)
    {
        Debug.Log("Enabled changed to " + enabled);
        recordingEnabled = enabled;
    }

    public override int Priority()
    {
        return 2;
    }

    public override bool IsSupported()
    {
        // Support uses the same live check as CanRecord, so a recorder disabled at runtime also
        // reports itself unsupported.
        return CanRecord();
    }

    public override bool CanRecord()
    {
        return recordingEnabled && Kamcord.IsEnabled();
    }

    public override void StartRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Started Recording");
        Kamcord.StartRecording();
    }

    public override void PauseRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Paused Recording");
        Kamcord.Pause();
    }

    public override void ResumeRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Resumed Recording");
        Kamcord.Resume();
    }

    public override void StopRecording()
    {
        if (!CanRecord()) return;

        Debug.Log("Stop Recording");
        Kamcord.StopRecording();
    }

    public override void ShowSharingDialog()
    {
        // Opening the sharing view ignores the enabled state.
        Kamcord.ShowView();
    }

    public override void SetMetadata(Dictionary<string, object> metadata)
    {

    }
}
