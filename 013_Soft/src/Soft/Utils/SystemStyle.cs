namespace Soft.Utils
{

    /// <summary>
	/// 系统样式
	/// </summary>
    public enum SystemStyle
    {
        /// <summary>
        /// Default is zero, so an unset field selects it.
        /// </summary>
        Default = 0,
        PE = 1,
        Cape = 2
    }

}
