namespace Soft.Video.Windows
{
    /// <summary>
    /// IContextMenu接口
    /// </summary>
    public interface IContextMenu
    {
        /// <summary>
        /// 获取或设置
        /// </summary>
        bool IsOpen { get; set; }
    }
}
