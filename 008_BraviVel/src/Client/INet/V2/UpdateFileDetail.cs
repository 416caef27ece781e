using BraviVel.Model.Common;

namespace BraviVel.Client.INet.V2
{
    public partial class UpdateFileDetail
    {
        /// <summary>
        /// The file's size as text ("850 KB", "3 MB"), shown beside each file while it downloads.
        /// </summary>
        public string ExactSizeString
        {
            get { return ConfigCom.FileCountSize(Length); }
        }
    }
}
