/*
 * Event data for InstallCompleted, holding the installer path that Install ran; it cannot be
 * changed after construction.
 */
using System;

namespace Com.Environment
{
    public class VCInstallCompletedEventArgs : EventArgs
    {
        private string _installFileName;

        public VCInstallCompletedEventArgs(string fileName)
        {
            _installFileName = fileName;
        }

        public string InstallFileName
        {
            get { return _installFileName; }
        }
    }
}
