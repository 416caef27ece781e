namespace Soft.Video.Windows
{
    /// <summary>
    /// 媒体播放窗口模式
    /// </summary>
    public enum MultWindowMode
    {
        /// <summary>
        /// 单窗口模式
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 4窗口模式
        /// </summary>
        FourWindow = 4,

        /// <summary>
        /// 9窗口模式
        /// </summary>
        NineWindow = 9,

        /// <summary>
        /// 16窗口模式
        /// </summary>
        SixteenWindow = 16
    }
}
