using System;
using System.Collections.Generic;

namespace VideoEditCommon
{
    public class FramePiece
    {

        private string _pieceName;
        private List<FrameMark> _fMarks;

        public string PieceName
        {
            get { return _pieceName; }
            set { _pieceName = value; }
        }
        public List<FrameMark> FMarks
        {
            get { return _fMarks; }
            set { _fMarks = value; }
        }

        public FramePiece()
        {
            _fMarks = new List<FrameMark>();
        }

        public FramePiece Clone()
        {
            FramePiece framePiece = new FramePiece();
            framePiece.PieceName = this._pieceName;
            for (int i = 0; i < this._fMarks.Count; i++)
            {
                framePiece.FMarks.Add(this._fMarks[i].Clone());
            }

            return framePiece;
        }
        /// <summary>
        /// Zero doubles as "not yet set", so a mark at frame 0 is skipped and a later mark replaces
        /// the minimum; frames 0, 5, 3 give 3.
        /// </summary>
        public int GetMinFrame()
        {
           // With no marks the result is 0.
           int min= 0;
            foreach(FrameMark mark in _fMarks)
            {
                if(min==0)
                {
                    min = mark.FrameNumber;
                }
                else
                {
                    min=Math.Min(min,mark.FrameNumber);
                }
            }
            return min;
        }
        /// <summary>
        /// Starts from 0, so with no marks, or only negative frame numbers, the result is 0.
        /// </summary>
        public int GetMaxFrame()
        {
            int max = 0;
            foreach (FrameMark mark in _fMarks)
            {
                max=Math.Max(max,mark.FrameNumber);
            }
            return max;
        }
    }
}
