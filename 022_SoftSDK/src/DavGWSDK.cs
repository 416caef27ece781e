namespace Soft.SDK
{
    /// <summary>
    /// 码流类型
    /// </summary>
    public enum DavStreamType
    {
        /// <summary> 文件类型 </summary>
        FILE = 0,
        /// <summary> 原始码流类型 </summary>
        STREAM,
    }

    /// <summary>
    /// 码流模式
    /// </summary>
    public enum DavStreamMode
    {
        /// <summary> 实时模式 </summary>
        STREAME_REALTIME = 0,
        /// <summary> 文件模式 </summary>
        STREAME_FILE,
    }
}
