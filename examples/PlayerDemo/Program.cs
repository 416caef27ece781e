using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soft.Video.Windows;

namespace PlayerDemo
{
    /// <summary>
    /// A host for the MediaPlayer control (the main program will host it the same way): one window with the player and
    /// its play bar, which opens the video files named on the command line, one per display window (1, 4, 9 or 16
    /// windows, the fewest that hold them).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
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
            Application.Run(form);
        }
    }
}
