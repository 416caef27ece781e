/*
 * Contract that exposes read-only RenderParams for use as an image filter.
 */
using Soft.VideoBase;

namespace VideoEditCommon
{
    public interface IFrameFilter
    {
        RenderParams ImageFilter { get; }
    }
}
