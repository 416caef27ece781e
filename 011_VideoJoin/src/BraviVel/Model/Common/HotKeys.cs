using System.Windows.Forms;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 播放快捷键: the keys the settings page (PlayHotKey.NoticeHotKey) parses from text such as
    /// "Control+Up" and hands to the player through ConfigPlayHotkey.SetHotKey.
    /// </summary>
    public class HotKeys
    {
        public Keys PlayKey { get; set; }

        public Keys QuickKey { get; set; }

        public Keys SlowKey { get; set; }

        public Keys FrameForwardKey { get; set; }

        public Keys FrameBackKey { get; set; }

        public Keys ReversePlayKey { get; set; }

        public Keys CaptureImageKey { get; set; }
    }
}
