using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    /// <summary>
    /// Holds the display windows of a MediaPlayerBase in order: window i shows player i. A subclass creates the windows and
    /// lays them out (WindowContainer); this class numbers them, keeps the selected one (its border in the player's press
    /// colour, the others in the normal colour) and sizes them through OnMediaDisplayWindowResizing.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class MediaWindowContainer : UserControl
    {
        private readonly List<MediaDisplayWindow> windows = new List<MediaDisplayWindow>();
        private MediaDisplayWindow selectedWindow;

        protected MediaWindowContainer(MediaPlayerBase player)
        {
            Player = player;
            WindowMargin = new Padding(1);
        }

        public event MediaPlayerSelectedWindowChangedEventHandler SelectedWindowChanged;

        /// <summary>The player whose windows these are.</summary>
        protected MediaPlayerBase Player { get; private set; }

        /// <summary>The margin around each window.</summary>
        public Padding WindowMargin { get; set; }

        /// <summary>The windows in index order.</summary>
        public IList<MediaDisplayWindow> MediaDisplayWindows
        {
            get { return windows.AsReadOnly(); }
        }

        public MediaDisplayWindow SelectedWindow
        {
            get { return selectedWindow; }
        }

        protected abstract MediaDisplayWindow CreateMediaDisplayWindow();

        protected virtual void OnMediaDisplayWindowAdded(MediaDisplayWindowEventArgs e)
        {
        }

        protected virtual void OnMediaDisplayWindowRemoved(MediaDisplayWindowEventArgs e)
        {
        }

        /// <summary>Sets e.WindowSize to the size each window gets.</summary>
        protected virtual void OnMediaDisplayWindowResizing(MediaDisplayWindowResizingEventArgs e)
        {
        }

        /// <summary>Adds a window at the next index; the first window becomes the selected one.</summary>
        public MediaDisplayWindow AddWindow()
        {
            MediaDisplayWindow window = CreateMediaDisplayWindow();
            window.containerControl = this;
            window.Index = windows.Count;
            window.Margin = WindowMargin;
            window.BorderColor = Player.NormalDisplayWindowBorderColor;
            window.MouseDown += (sender, e) => SetSelectedMediaDisplayWindow((MediaDisplayWindow)sender);
            windows.Add(window);
            OnMediaDisplayWindowAdded(new MediaDisplayWindowEventArgs(window));
            if (selectedWindow == null)
                SetSelectedMediaDisplayWindow(window);
            return window;
        }

        /// <summary>Removes the last window; if it was selected, the first window is selected.</summary>
        public void RemoveWindow()
        {
            MediaDisplayWindow window = windows[windows.Count - 1];
            windows.RemoveAt(windows.Count - 1);
            OnMediaDisplayWindowRemoved(new MediaDisplayWindowEventArgs(window));
            window.Dispose();
            if (window == selectedWindow)
            {
                selectedWindow = null;
                if (windows.Count > 0)
                    SetSelectedMediaDisplayWindow(windows[0]);
            }
        }

        public void SuspendWindows()
        {
            SuspendLayout();
        }

        public void ResumeWindows(bool performLayout)
        {
            ResumeLayout(performLayout);
            ResizeMediaDisplayWindow(null);
        }

        /// <summary>Shows only the selected window over the whole area (true), or all windows again (false).</summary>
        public void MaximizeSelectedMediaDisplayWindow(bool maximize)
        {
            foreach (MediaDisplayWindow window in windows)
                window.Active = !maximize || window == selectedWindow;
            ResizeMediaDisplayWindow(null);
        }

        public void SetCurrentWindow(int index)
        {
            SetSelectedMediaDisplayWindow(windows[index]);
        }

        public void SetSelectedMediaDisplayWindow(MediaDisplayWindow window)
        {
            if (window == selectedWindow)
                return;
            if (selectedWindow != null)
                selectedWindow.BorderColor = Player.NormalDisplayWindowBorderColor;
            selectedWindow = window;
            window.BorderColor = Player.PressDisplayWindowBorderColor;
            if (SelectedWindowChanged != null)
                SelectedWindowChanged(this, new MediaPlayerSelectedWindowChangedEventArgs(window, window.Index));
        }

        /// <summary>Gives the window (every window when null) the size OnMediaDisplayWindowResizing sets.</summary>
        public void ResizeMediaDisplayWindow(MediaDisplayWindow window)
        {
            if (windows.Count == 0)
                return;
            MediaDisplayWindowResizingEventArgs e = new MediaDisplayWindowResizingEventArgs(windows[0].Size);
            OnMediaDisplayWindowResizing(e);
            if (e.WindowSize.Width <= 0 || e.WindowSize.Height <= 0)
                return;
            foreach (MediaDisplayWindow w in windows)
            {
                if (window == null || w == window)
                    w.Size = e.WindowSize;
            }
        }
    }
}
