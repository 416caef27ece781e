/*
 * Two event-argument types that hold data for their handlers. One holds the dropped file paths as
 * the reference it was given. The other holds a number of seconds for an interval scroll.
 */
using System;

using System.Collections.Generic;
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    public class MediaDragDropedEventArgs : EventArgs
    {
        private IEnumerable<string> _dragDropFiles;
        public IEnumerable<string> DragDropFiles
        {
            get { return _dragDropFiles; }
        }
        public MediaDragDropedEventArgs(IEnumerable<string> dragdropFiles) 
        {
            _dragDropFiles = dragdropFiles;
        }
    }

    public class SelectedIntervalScrollEventArgs : EventArgs
    {
        private int _seconds;
        public int Seconds
        {
            get { return _seconds; }
        }
        public SelectedIntervalScrollEventArgs(int seconds)
        {
            _seconds = seconds;
        }
    }
}
