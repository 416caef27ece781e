/*
 * Carries play records as event data: the constructor keeps the given sequence reference, and
 * Records returns that same reference without copying or enumerating it.
 */
using System;
using System.Collections.Generic;

namespace BraviVel.ViewModel
{
    /// <summary>通知播放记录。</summary>
    public class PlayRecordsEventArgs : EventArgs
    {
        /// <summary>获取播放记录。</summary>
        public IEnumerable<string> Records
        {
            get
            {
                return _records;
            }
        }

        /// <summary>初始化事件参数。</summary>
        public PlayRecordsEventArgs(IEnumerable<string> records)
        {
            // Nothing checks the argument, so a null passed in comes back from Records unchanged.
            _records = records;
        }

        private readonly IEnumerable<string> _records;
    }
}
