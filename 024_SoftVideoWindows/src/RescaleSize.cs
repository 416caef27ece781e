namespace Soft.Video.Windows
{
    /// <summary>
    /// RescaleSize
    /// </summary>
    public enum RescaleSize
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// X1Size
        /// </summary>
        X1Size = 1,

        /// <summary>
        /// X2Size
        /// </summary>
        X2Size = 2
    }
}
