#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

namespace Soft.Video.Windows
{
    /// <summary>
    /// Handles the display windows contained by the media container.
    /// </summary>
    [ToolboxItem(false)]
    class WindowContainer : MediaWindowContainer
    {

        #region Designer Variables

        private FlowLayoutPanel containerPanel;  // Panel displaying the video windows.
        private System.ComponentModel.IContainer components = null;  // Required designer variable.

        #endregion Designer Variables

        #region Constructors

        /// <summary>
        /// Creates a new instance of the Video.Windows.WindowContainer class.
        /// </summary>
        /// <param name="player">VideoBase.MediaPlayer</param>
        public WindowContainer(MediaPlayerBase player)
            : base(player)

        {
            this.InitializeComponent();
            // This must follow InitializeComponent, which creates containerPanel; before that the
            // field is null.
            this.containerPanel.Resize += new EventHandler(this.containerPanel_Resize);
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Calls the ResizeMedia method on every video window contained by the panel
        /// displaying the windows.
        /// </summary>
        /// <param name="sender">Reference to the event source.</param>
        /// <param name="e">An EventArgs containing the event data.</param>
        private void containerPanel_Resize(Object sender, EventArgs e)
        {
            // Any change to the panel's size re-runs the sizing so the grid keeps filling the
            // panel.
            this.ResizeMediaDisplayWindow(null);
        }
        #endregion Private Methods

        #region Overrides

        /// <summary>
        /// Creates a new display window bound to the player.
        /// </summary>
        /// <returns>The new display window.</returns>
        protected override MediaDisplayWindow CreateMediaDisplayWindow()
        {
            // Every window shares this container's player.
            return new DisplayWindow(this.Player);
        }

        /// <summary>
        /// Called when a new Window is added to the window list.
        /// </summary>
        /// <param name="e">Arguments containing the event data.</param>
        protected override void OnMediaDisplayWindowAdded(MediaDisplayWindowEventArgs e)
        {
            // The window becomes a child of the flow panel here, which places it in the row
            // layout.
            this.containerPanel.Controls.Add(e.DisplayWindow);
            base.OnMediaDisplayWindowAdded(e);
        }

        /// <summary>
        /// Called when an Window is going to be removed from the window list.
        /// </summary>
        /// <param name="e">Arguments containing the event data.</param>
        protected override void OnMediaDisplayWindowRemoved(MediaDisplayWindowEventArgs e)
        {
            // The window leaves the panel before the base handler runs.
            this.containerPanel.Controls.Remove(e.DisplayWindow);
            base.OnMediaDisplayWindowRemoved(e);
        }

        /// <summary>
        /// Resizes the Window to use for the media preview.
        /// </summary>
        /// <param name="e">Arguments containing the event data.</param>
        protected override void OnMediaDisplayWindowResizing(MediaDisplayWindowResizingEventArgs e)
        {
            // Only active windows count toward the grid; inactive ones still in the list are
            // ignored.
            int mediaWindows = 0;

            //find out how many video windows are active
            foreach (MediaDisplayWindow w in this.MediaDisplayWindows)
            {
                if (w.Active)
                    mediaWindows++;
            }

            //Get the truncated square root of this number
            int maxSquare = Math.Max(1, (int)Math.Sqrt(mediaWindows));

            //Calculate the width the window
            //this will be equal to the size of the panel minus the margins
            //of the windows in a row, divided by the number of windows in a row
            int maxWidth = (this.containerPanel.Width - (WindowMargin.Size.Width * maxSquare)) / maxSquare;

            //Calculate the height the window
            int maxHeight = (this.containerPanel.Height - (WindowMargin.Size.Height * maxSquare)) / maxSquare;

            // With 4 active windows maxSquare is 2, so each window takes half the panel's width
            // and height after two margins. With 5 to 8 active windows it stays 2, so sizes still
            // follow a 2x2 grid and the flow panel wraps the extra windows. The extra 2 pixels are
            // taken off each side of the size.
            e.WindowSize = new Size(maxWidth - 2, maxHeight - 2);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Overrides

        #region Designer

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.containerPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // containerPanel
            // 
            this.containerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerPanel.Location = new System.Drawing.Point(0, 0);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.Size = new System.Drawing.Size(829, 512);
            this.containerPanel.TabIndex = 0;
            // 
            // WindowContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.containerPanel);
            this.Name = "WindowContainer";
            this.Size = new System.Drawing.Size(829, 512);
            this.ResumeLayout(false);

        }
        #endregion Designer
    }
}
