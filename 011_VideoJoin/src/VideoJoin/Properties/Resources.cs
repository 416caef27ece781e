using System.Drawing;

namespace VideoJoin.Properties
{
    /// <summary>
    /// The program's resources. Its picture for a clip without a readable first frame (nophoto) is not in the repo:
    /// it stands here as a blank picture.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap nophoto
        {
            get { return new Bitmap(160, 120); }
        }
    }
}
