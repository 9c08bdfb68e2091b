// Stand-in for the Everyplay gameplay-recording plug-in (no recorder runs here): start and stop raise their events at once; nothing is recorded.
using UnityEngine;

public static class Everyplay
{
    public delegate void RecordingStartedDelegate();
    public delegate void RecordingStoppedDelegate();

    public static event RecordingStartedDelegate RecordingStarted;
    public static event RecordingStoppedDelegate RecordingStopped;

    private static bool s_Recording;

    public static void StartRecording()
    {
        if (s_Recording) return;
        s_Recording = true;
        if (RecordingStarted != null) RecordingStarted();
    }

    public static void StopRecording()
    {
        if (!s_Recording) return;
        s_Recording = false;
        if (RecordingStopped != null) RecordingStopped();
    }

    /// <summary>Nothing was recorded: nothing to play, share or take a thumbnail of.</summary>
    public static void PlayLastRecording() { Debug.Log("Everyplay stand-in: no recording to play"); }
    public static void ShowSharingModal() { Debug.Log("Everyplay stand-in: no recording to share"); }
    public static void TakeThumbnail() { }
}
