using System.Collections.Generic;
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    /// <summary>
    /// The keys that the player hands to its play bar (MediaPlayControlBase.ProcessHotkeys) instead of the focused control.
    /// The repo names no keys, so Default holds none; a host adds its own.
    /// </summary>
    public class HotKeySettings : List<Keys>
    {
        public static HotKeySettings Default
        {
            get { return new HotKeySettings(); }
        }
    }
}
