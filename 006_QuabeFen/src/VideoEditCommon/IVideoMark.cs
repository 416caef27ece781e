/*
 * Contract for a dialog configured from merger event arguments and a date.
 */
using System;

namespace VideoEditCommon
{
    public interface IVideoMark
    {
        void SetVideoMarkWindow(VideoMarkMergerEventArgs args, DateTime date);

        bool? ShowDialog();
    }
}
