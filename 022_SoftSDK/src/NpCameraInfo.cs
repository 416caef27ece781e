/*
 * Holds one camera's name and integer status, recording, motion and video flags.
 */
namespace Soft.SDK
{
    public class NpCameraInfo
    {
        public int IsRecording;
        public int MotionDetected;
        public string Name;
        public int Status;
        public int VideoHide;
        public int VideoLost;
    }
}
