/*
 * Queries system memory status through WinAPI.GlobalMemoryStatus into a local MEMORYSTATUS
 * structure.
 */
using BraviVel.Model.Common;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 监控内存类
    /// </summary>
    public class MemeryCom
    {
        /// <summary>
        /// 监控内存
        /// </summary>
        public void DetectMemery()
        {
            WinAPI.MEMORYSTATUS memoryStatus = new WinAPI.MEMORYSTATUS();
            // The structure is passed by ref so the call can write its fields into it.
            WinAPI.GlobalMemoryStatus(ref memoryStatus);
        }
    }
}
