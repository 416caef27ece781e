using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soft.Controls.UC;
using Soft.Video.Windows;

namespace PlayerDemo
{
    /// <summary>
    /// A host for the MediaPlayer control (the main program will host it the same way): one window with the player and
    /// its play bar, which opens the video files named on the command line, one per display window (1, 4, 9 or 16
    /// windows, the fewest that hold them). With --condensed file it hosts OVMediaPlayer instead (see Condensed).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length == 2 && args[0] == "--condensed")
            {
                Application.Run(Condensed(args[1]));
                return;
            }
            Form form = new Form { Text = "MediaPlayer", ClientSize = new Size(900, 600) };
            MediaPlayer player = new MediaPlayer { Dock = DockStyle.Fill };
            form.Controls.Add(player);
            form.Shown += (sender, e) =>
            {
                if (args.Length > 1)
                    player.WindowMode = new[] { MultWindowMode.FourWindow, MultWindowMode.NineWindow, MultWindowMode.SixteenWindow }
                        .First(mode => (int)mode >= Math.Min(args.Length, 16));
                if (args.Length > 0)
                    player.OpenPlay(args);
            };
            form.FormClosing += (sender, e) => player.StopAll();
            Application.Run(form);
        }

        /// <summary>
        /// OVMediaPlayer playing the file, its bar holding the items its builder maps, each named by its item type: play,
        /// pause, condensed play and its exit, the position and the speed (a SpeedType, X in the middle). Condensed play
        /// watches the whole picture: while it is still the clip plays fast, while something moves in it slow.
        /// </summary>
        private static Form Condensed(string file)
        {
            Form form = new Form { Text = "OVMediaPlayer", ClientSize = new Size(900, 600) };
            OVMediaPlayer player = new OVMediaPlayer { Dock = DockStyle.Fill };
            form.Controls.Add(player);
            OVMediaPlayBar bar = (OVMediaPlayBar)player.MediaPlayBar;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            bar.Controls.Add(panel);
            OVMediaPlayBarItemBuilder builder = new OVMediaPlayBarItemBuilder(bar);
            foreach (OVMediaPlayBarItemType type in new[] { OVMediaPlayBarItemType.ButtonPlay, OVMediaPlayBarItemType.ButtonPause,
                OVMediaPlayBarItemType.ButtonConcentratePlay, OVMediaPlayBarItemType.ButtonExitConcentratePlay })
            {
                SkinButton button = new SkinButton { Caption = type.ToString(), ForeColor = Color.White, Size = new Size(200, 30) };
                panel.Controls.Add(button);
                builder.Mappings.Add(type, button);
            }
            ColorSlider position = new ColorSlider { Size = new Size(600, 30) };
            MACTrackBar speed = new MACTrackBar { Maximum = (int)SpeedType.XF64, Value = (int)SpeedType.X, Size = new Size(200, 30) };
            panel.Controls.Add(position);
            panel.Controls.Add(speed);
            builder.Mappings.Add(OVMediaPlayBarItemType.PositionBar, position);
            builder.Mappings.Add(OVMediaPlayBarItemType.SpeedBar, speed);
            bar.Items = builder.Build();
            bar.ItemClicked += (sender, e) =>
            {
                if (e.ClickedItem.ItemType == OVMediaPlayBarItemType.ButtonConcentratePlay)
                {
                    MediaRenderer.ConcentrateAreaRenderer area = new MediaRenderer.ConcentrateAreaRenderer(player) { Enabled = true };
                    area.RegionPoints = new List<PointF> { new PointF(0, 0), new PointF(1, 0), new PointF(1, 1), new PointF(0, 1) };
                    player.Provider.Renderer.FrameRenderer = area;
                    area.InitConcentratePlaySpeed();
                }
                else if (e.ClickedItem.ItemType == OVMediaPlayBarItemType.ButtonExitConcentratePlay)
                {
                    player.Provider.Renderer.FrameRenderer = null;
                    player.PlayControls.PlaySpeed = SpeedType.X;
                }
            };
            form.Shown += (sender, e) => player.PlayControls.PlayMedia(file);
            form.FormClosing += (sender, e) => player.PlayControls.StopAll();
            return form;
        }
    }
}
