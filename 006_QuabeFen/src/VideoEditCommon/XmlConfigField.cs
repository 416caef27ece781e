namespace VideoEditCommon
{
    /// <summary>Keys of Local's config.xml that the screens read.</summary>
    public class XmlConfigField
    {
        /// <summary>The date stamp's colour code, as DateTimePreviewViewModel's SelectColorCmd stores it.</summary>
        public const string OsdColorNode = "OSD";
    }
}
