/*
 * Forwards a boolean to one static callback through AutoD3dEnable; assigning AutoD3dEnableEvent
 * replaces any earlier handler, and a null handler makes the call a no-op.
 */
using System;

namespace BraviVel.Model.Common
{
    public class ConfigD3d
    {
        protected ConfigD3d()
        {
        }

        private static Action<bool> _autoD3dEnableEvent;

        public static Action<bool> AutoD3dEnableEvent
        {
            get { return _autoD3dEnableEvent; }
            set { _autoD3dEnableEvent = value; }
        }


        public static void AutoD3dEnable(bool flag)
        {
            if (_autoD3dEnableEvent != null)
            {
                _autoD3dEnableEvent(flag);
            }
        }
    }
}
