/*
 * Picks the frame-head join only when every listed file's header carries the marker.
 */
using System.Collections.Generic;
using System.Linq;

namespace VideoCombine
{
    public partial class VideoFileCombine
    {
        /// <summary>
        /// 检查文件格式：每个文件的文件头都带有海康标识 MKHJ 时才按帧头合并
        /// </summary>
        /// <param name="files">文件名列表</param>
        /// <returns>是否都是海康文件</returns>
        private bool CheckFileFormat(List<string> files)
        {
            // The Count check keeps an empty list false, since All alone is true on no items.
            return files.Count > 0 && files.All(file => GetVideoHeader(file).Contains("MKHJ"));
        }
    }
}
