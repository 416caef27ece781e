/*
 * Holds the list of frame pieces plus the line width and color used for marking, which default to
 * 3 and red. Clone copies each piece through the piece's own Clone. Load and Save read and write
 * the whole collection as a single vmark.dat file inside a given directory through Serializer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Soft.Core;

namespace VideoEditCommon
{
    public class FrameMarkCollection
    {
        private List<FramePiece> _fPiece;
        private int _lineWidth;
        private Color _lineColor;

        public FrameMarkCollection()
        {
            _fPiece = new List<FramePiece>();
            _lineWidth = 3;
            _lineColor = Color.Red;
        }

        public List<FramePiece> FPiece
        {
            get { return _fPiece; }
            set { _fPiece = value; }
        }

        public int LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        public FrameMarkCollection Clone()
        {
            var result = new FrameMarkCollection {LineColor = _lineColor, LineWidth = _lineWidth};

            for (var i = 0; i < _fPiece.Count; i++)
            {
                result.FPiece.Add(_fPiece[i].Clone());
            }

            return result;
        }


        public static FrameMarkCollection Load(string path)
        {
            // The file name is the directory plus a backslash and vmark.dat, so "D:\work" gives
            // "D:\work\vmark.dat".
            var collection = Serializer.UnpackFullPathFile(string.Format(@"{0}{1}vmark.dat", path, @"\"), typeof (FrameMarkCollection)) as FrameMarkCollection;

            // If the result is null or an object of another type, a fresh default collection is
            // returned instead.
            return collection ?? new FrameMarkCollection();
        }

        public void Save(string path)
        {
            var info = new DirectoryInfo(path);
            if (!info.Exists)
            {
                // The directory is created before writing so that packing into a new folder has a
                // target.
                info.Create();
            }
            Serializer.PackFullPathFile(string.Format(@"{0}{1}vmark.dat", path, @"\"), this);
        }
    }
}
