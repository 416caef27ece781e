/*
 * Orders frame marks by ascending FrameNumber; both arguments must be non-null.
 */
using System.Collections.Generic;

namespace VideoEditCommon
{
    public class FrameMarkCompare : IComparer<FrameMark>
    {
        #region IComparer Members

        public int Compare(FrameMark x, FrameMark y)
        {
            return x.FrameNumber.CompareTo(y.FrameNumber);
        }

        #endregion
    }
}
