// Stand-in for the Windows Script Host shell object (WScript.Shell, wshom.ocx), a COM part of Windows that is not here.
// It only lets ShortcutDetector run: a shortcut it opens names no target or icon, and Save writes nothing.
namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut();
        }

        private class Shortcut : IWshShortcut
        {
            public string IconLocation { get; set; }

            public string TargetPath { get; set; }

            public void Save()
            {
            }
        }
    }
}
