/*
 * Wraps the Everyplay recorder behind a scene singleton that registers itself in Awake.
 * StartRecording hooks two logging handlers onto Everyplay's static started and stopped events and
 * then starts capture. StopRecording stops capture and unhooks the handlers, so the two calls are
 * meant to alternate. Thumbnail, replay and sharing calls pass straight through to Everyplay.
 */
using UnityEngine;

public class EveryPlayController : GC_Entity {
    private static EveryPlayController m_Instance;
    public static EveryPlayController Instance
    {
        get { return m_Instance; }
    }
    public override void Awake()
    {
        base.Awake();
        m_Instance = this;
    }
    /**
     * 开始录制
     * ------------------------------------------------------------------------*/
    public void StartRecording()
    {
        // Each call adds one subscription per handler and StopRecording removes one, so the calls
        // must alternate for the handlers to end up unsubscribed and print once per event.
        Everyplay.RecordingStarted += RecordingStarted;
        Everyplay.RecordingStopped += RecordingStopped;
        Everyplay.StartRecording();
    }
    void RecordingStarted()
    {
        print("Recording Started");
    }
    void RecordingStopped()
    {
        print("Recording Stopped");
    }
    /**
     * 停止录像
     * ------------------------------------------------------------------------*/ 
    public void StopRecording()
    {
        Everyplay.StopRecording();
        Everyplay.RecordingStarted -= RecordingStarted;
        Everyplay.RecordingStopped -= RecordingStopped;
    }
    /**
     * 获取录像缩略图
     * -----------------------------如果需要上传缩略图------------------------------------------*/ 
    public void TakeThumbnail()
    {
        Everyplay.TakeThumbnail();
    }
    /**
     * 播放上次录像
     * ------------------------------------------------------------------------*/ 
    public void PlayLastRecording()
    {
        Everyplay.PlayLastRecording();
    }
    /**
     * 打开视频分享界面
     * -----------------------------如果需要上传视频--------------------------------------------*/ 
    public void ShareVideo()
    {
        Everyplay.ShowSharingModal();
    }
}
