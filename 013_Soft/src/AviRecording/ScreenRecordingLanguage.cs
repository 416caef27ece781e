using Soft.Language;

namespace AviRecording
{
    /// <summary>
    /// The recorder's messages, read through the caption lookup under their own names (a name with no caption reads as null).
    /// </summary>
    internal static class ScreenRecordingLanguage
    {
        public static string Msg_ErrorRecordFilePath
        {
            get { return Language.GetText("Msg_ErrorRecordFilePath"); }
        }
    }
}
