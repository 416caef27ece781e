using Soft.SDK;

namespace Soft.VideoBase
{
    /// <summary>
    /// SDK载入的过滤规则
    /// </summary>
    public class SdkRule
    {
        /// <summary>
        /// 判断文件是否可以载入SDK
        /// </summary>
        /// <param name="file">文件名</param>
        /// <param name="header">文件头数据</param>
        /// <returns>可以返回true,不可返回false</returns>
        public virtual bool Support(string file, byte[] header) { return false; }
    }
}
