using System;
using System.Windows.Forms;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// Update.exe &lt;program name without .exe&gt; &lt;update folder&gt; &lt;backup folder&gt;; both folders are relative to
        /// this program's folder, which is the folder that is updated.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmUpdate form = new frmUpdate();
            if (args.Length >= 3)
            {
                form.AppName = args[0];
                form.DirUpdate = args[1];
                form.DirTemp = args[2];
            }
            form.ShowDialog();
        }
    }
}
