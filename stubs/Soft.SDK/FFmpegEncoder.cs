// Stand-in for the vendor's FFmpeg encoder SDK wrapper (FFmpegEncoder), which is not in the repo. Only the members that the
// built code uses are here: its two enums, which FFmpegEncodeParam carries into Soft.VideoBase's transcoder (the output
// kind that picks MovFileWriter, and the rate control that MovFileWriter hands to the MOV encoder).
namespace Soft.SDK
{
    public static class FFmpegEncoder
    {
        /// <summary>The output kinds the transcoder writes through MovFileWriter.</summary>
        public enum FFOutFileType
        {
            ROW,
            FILE
        }

        /// <summary>
        /// Rate control: BitRate takes bits per second, PicQuality a quantizer; the values match VIDSDK.VID_FFEncodeQuality's
        /// and NPVideoTranscode's quality index (0 bit rate, 1 quantizer), which is cast to this type.
        /// </summary>
        public enum FFEncodeQuality
        {
            UnKnown = -1,
            BitRate,
            PicQuality
        }
    }
}
