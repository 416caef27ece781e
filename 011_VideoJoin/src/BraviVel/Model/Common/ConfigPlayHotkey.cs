/*
 * Forwards a HotKeys value to a single static callback. Setting SetHotKeyEvent replaces the
 * previous handler, and SetHotKey does nothing while the callback is null.
 */
using System;

namespace BraviVel.Model.Common
{
    public class ConfigPlayHotkey
    {
        protected ConfigPlayHotkey()
        {
        }

        private static Action<HotKeys> _setHotKeyEventEvent;

        public static Action<HotKeys> SetHotKeyEvent
        {
            get { return _setHotKeyEventEvent; }
            set { _setHotKeyEventEvent = value; }
        }

        public static void SetHotKey(HotKeys hotKeyConfig)
        {
            if (_setHotKeyEventEvent != null)
            {
                _setHotKeyEventEvent(hotKeyConfig);
            }
        }
    }
}
