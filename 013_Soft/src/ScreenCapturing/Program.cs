using System;
using System.Windows.Forms;
using ScreenCaptureLib;

namespace ScreenCapturing
{
    static class Program
    {
        /// <summary>
        /// ScreenCapturing.exe [vcs|bravivel|ape|other]: the product whose recorder opens. The main program starts the
        /// recorder without an argument, which opens its own (bravivel) skin. While a recorder runs, a new start only
        /// signals it to show its window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ScreenCaptureSoftCategory category;
            if (args.Length == 0 || !Enum.TryParse(args[0], true, out category))
            {
                category = ScreenCaptureSoftCategory.bravivel;
            }
            if (!ExitSignalHolder.Instance.IsFirstStart)
            {
                ExitSignalHolder.Instance.StartedEvent.Set();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateForm(category));
        }

        /// <summary>
        /// The product's recorder window: ape and bravivel have their own skins, vcs the one with its icon (FrmCopyScreen),
        /// any other the library's plain one.
        /// </summary>
        internal static ScreenCaptureBase CreateForm(ScreenCaptureSoftCategory category)
        {
            switch (category)
            {
                case ScreenCaptureSoftCategory.bravivel:
                    return new FrmCopyScreenBraviVel();
                case ScreenCaptureSoftCategory.ape:
                    return new FrmCopyScreenApe();
                case ScreenCaptureSoftCategory.vcs:
                    return new FrmCopyScreen();
                default:
                    return new ScreenCaptureFrm();
            }
        }
    }
}
