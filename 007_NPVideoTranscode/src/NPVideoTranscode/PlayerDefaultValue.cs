namespace NPVideoTranscode
{
    /// <summary>
    /// Key names of the user's own settings (CustomConfig.CustomModle).
    /// </summary>
    public class PlayerDefaultValue
    {
        /// <summary>
        /// The folder that the add-file dialog opened last.
        /// </summary>
        public const string CacheFolder = "CacheFolder";
    }
}
