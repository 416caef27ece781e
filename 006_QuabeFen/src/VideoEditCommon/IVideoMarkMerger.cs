/*
 * Contract for merging frame marks into a video. Start takes a source path, a mark collection,
 * render settings and an output path, and returns a bool; Stop ends the work. Start time, end time
 * and control size are settable properties.
 */
using Soft.VideoBase;

namespace VideoEditCommon
{
    public interface IVideoMarkMerger
    {
        bool Start(
          string filePath,
          FrameMarkCollection collection,
          RenderParams renderParams,
          string outPath);

        void Stop();

        int ControlHeight { get; set; }

        int ControlWidth { get; set; }

        int StartTime { get; set; }

        int EndTime { get; set; }
    }
}
