/*
 * Wraps a ConvertVideoArgs in EventArgs so handlers get the job's settings; the reference is fixed
 * at construction.
 */
using System;

namespace VideoJoin
{
    public class ConvertVideoEventArgs : EventArgs
    {
        private readonly ConvertVideoArgs _videoArgs;
        public ConvertVideoArgs VideoArgs
        {
            get
            {
                return _videoArgs;
            }
        }
        public ConvertVideoEventArgs(ConvertVideoArgs arg)
        {
            _videoArgs = arg;
        }
    }
}
