/*
 * Holds a list of FramePiece items together with a line width and colour, and stores the whole
 * collection as one file inside a given directory through Serializer. A new collection starts with
 * an empty list, width 3 and red. Load reads the file, or returns such a default collection when
 * nothing usable is read. Save creates the directory first, then writes the file. Clone builds a
 * separate collection holding a clone of each piece.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using Soft.Core;
using System.IO;

namespace QuabeFen
{
    public class FrameMarkCollection
    {
        /// <summary>
        /// Load and Save both join this name to the directory with a backslash, so they address the
        /// same file.
        /// </summary>
        private const string ConfigFileName = "FrameMarkCollection.xml";
        private List<FramePiece> _fPiece;
        private int _lineWidth;
        private Color _lineColor;

        public List<FramePiece> FPiece
        {
            get { return _fPiece; }
            set { _fPiece = value; }
        }
        /// <summary>
        /// 标注线格式
        /// </summary>
        public int LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }
        /// <summary>
        /// 标注线格式
        /// </summary>
        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        public FrameMarkCollection()
        {
            _fPiece = new List<FramePiece>();
            _lineWidth = 3;
            _lineColor = Color.Red;
        }

        /// <summary>
        /// Pieces go into the copy's own list in the same order, so adding or removing pieces in
        /// one collection leaves the other's list unchanged.
        /// </summary>
        public FrameMarkCollection Clone()
        {
            FrameMarkCollection collection = new FrameMarkCollection();
            collection.LineColor = this._lineColor;
            collection.LineWidth = this._lineWidth;
            for (int i = 0; i < this._fPiece.Count; i++)
            {
                collection.FPiece.Add(this._fPiece[i].Clone());
            }


            return collection;
        }
        public static FrameMarkCollection Load(string path)
        {
            // The 'as' cast gives null both when unpacking returns null and when it returns
            // another type, and either case falls back to the defaults.
            FrameMarkCollection markcollection = Serializer.UnpackFullPathFile(string.Format(@"{0}\{1}", path, FrameMarkCollection.ConfigFileName), typeof(FrameMarkCollection)) as FrameMarkCollection;
            if (markcollection == null)
            { markcollection = new FrameMarkCollection(); }

            return markcollection;
        }
        public void Save(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // The directory is created before packing, because the file is written inside it.
            if (!di.Exists)
            {
                di.Create();
            }
            Serializer.PackFullPathFile(string.Format(@"{0}\{1}", path, FrameMarkCollection.ConfigFileName), this);
        }
    }
}
