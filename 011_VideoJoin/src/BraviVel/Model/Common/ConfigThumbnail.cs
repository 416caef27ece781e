/*
 * Passes a boolean to one static callback through ShowThumbnailEnable. The property setter
 * replaces any earlier handler instead of adding to it, and a null handler turns the call into a
 * no-op.
 */
using System;

namespace BraviVel.Model.Common
{
    public class ConfigThumbnail
    {
        protected ConfigThumbnail()
        {
        }

        private static Action<bool> _ShowThumbnailEnableEvent;

        public static Action<bool> ShowThumbnailEnableEvent
        {
            get { return _ShowThumbnailEnableEvent; }
            set { _ShowThumbnailEnableEvent = value; }
        }


        public static void ShowThumbnailEnable(bool flag)
        {
            if (_ShowThumbnailEnableEvent != null)
            {
                _ShowThumbnailEnableEvent(flag);
            }
        }
    }
}
