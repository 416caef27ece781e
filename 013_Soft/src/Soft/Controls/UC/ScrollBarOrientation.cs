namespace Soft.Controls.UC
{
    /// <summary>
    /// 滚动条类型
    /// </summary>
    public enum ScrollBarOrientation
    {
        /// <summary>
        /// 水平
        /// </summary>
        Horizontal,
        /// <summary>
        /// 垂直
        /// </summary>
        Vertical
    }
}
