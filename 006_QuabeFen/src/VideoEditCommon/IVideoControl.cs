/*
 * Contract for a video player control: OpenPlay takes a URL, and other members drive position,
 * pausing, playback speed and single-frame steps. Two events report feature and mark changes, and
 * RenderParams, Provider and HotKeyCtrl expose underlying objects.
 */
using Soft.VideoBase;
using System;
using System.Drawing;

namespace VideoEditCommon
{
    public interface IVideoControl
    {
        event EventHandler UpdateDetailFeatureEventHandle;

        event EventHandler ClearViewMarkInfoEventHandle;

        string Url { get; }

        Size VideoSize { get; }

        string TotalTime { get; set; }

        int FrameCount { get; }

        float FrameRate { get; set; }

        int Position { get; set; }

        void OpenPlay(string url);

        void SetPostion(int postion);

        void Pause();

        void PlayOrPause(bool flag);

        void Stop();

        void Slow();

        void Speed();

        void PrevFrame();

        void NextFrame();

        bool IsPlaying { get; set; }

        RenderParams RenderParams { get; }

        IVideoPlayer Provider { get; }

        HotKeyControl HotKeyCtrl { get; }
    }
}
