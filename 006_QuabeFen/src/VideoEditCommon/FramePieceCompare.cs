/*
 * Orders frame pieces by the frame number of each piece's first mark.
 */
using System.Collections.Generic;

namespace VideoEditCommon
{
    /// <summary>
    /// FramePiece比较器-MarksArray中的标记
    /// </summary>
    public class FramePieceCompare : IComparer<FramePiece>
    {
        public int Compare(FramePiece x, FramePiece y)
        {
            // A piece with no marks counts as equal to any other piece.
            if (x.FMarks.Count == 0 || y.FMarks.Count == 0)
            {
                return 0;
            }

            return x.FMarks[0].FrameNumber.CompareTo(y.FMarks[0].FrameNumber);
        }
    }
}
