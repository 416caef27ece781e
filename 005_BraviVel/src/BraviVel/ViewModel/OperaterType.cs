namespace BraviVel.ViewModel
{
    /// <summary>
    /// What the cut and transcode dialogs make of a range: a re-encoded video (Avi), a converted copy, a cut or a GIF.
    /// </summary>
    public enum OperaterType
    {
        Avi,
        Convert,
        Cut,
        Gif
    }

    /// <summary>
    /// Language keys of the transcode dialog's formats and messages.
    /// </summary>
    public static class TransCodeItem
    {
        public const string Avi = "Avi";
        public const string WMV = "WMV";
        public const string MP4 = "MP4";
        public const string BSPLAYER = "BSPLAYER";
        public const string NoModify = "NoModify";
        public const string ResoltionError = "ResoltionError";
    }

    /// <summary>
    /// Language keys of the transcode dialog's button and its cancel question.
    /// </summary>
    public static class SetTrunCodeItem
    {
        public const string Save = "Save";
        public const string Complete = "Complete";
        public const string CancelTrun = "CancelTrun";
    }
}
