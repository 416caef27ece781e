/*
 * Orders frame pieces by the frame number of their first mark and treats a piece with no marks as
 * equal to any other piece. Frame marks are ordered by frame number.
 */
using System;
using System.Collections.Generic;
namespace QuabeFen
{
    internal class FramePieceCompare : IComparer<FramePiece>
    {
        public int Compare(FramePiece x, FramePiece y)
        {
            if (x.FMarks.Count == 0 || y.FMarks.Count == 0)
            {
                return 0;
            }
            return x.FMarks[0].FrameNumber.CompareTo(y.FMarks[0].FrameNumber) ;
        }
    }
    internal class FrameMarkCompare : IComparer<FrameMark>
    {

        public int Compare(FrameMark x, FrameMark y)
        {
            return x.FrameNumber.CompareTo(y.FrameNumber);
        }
    }
}
