using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// IMediaParameter
    /// </summary>
    public interface IMediaParameter
    {
        /// <summary>
        /// MediaPlayer
        /// </summary>
        MediaPlayerBase MediaPlayer { get; set; }


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="renderParams">RenderParams</param>
        void Init(RenderParams renderParams);

        /// <summary>
        /// ShowDialog
        /// </summary>
        /// <returns>DialogResult</returns>
        DialogResult ShowDialog();

        /// <summary>
        /// Close
        /// </summary>
        void Close();
    }
}
