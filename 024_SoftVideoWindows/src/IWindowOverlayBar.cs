using System.Drawing;

namespace Soft.Video.Windows
{
    /// <summary>
    /// IWindowOverlayBar
    /// </summary>
    public interface IWindowOverlayBar
    {
        /// <summary>
        /// 获取或设置X
        /// </summary>
        int X { get; set; }

        /// <summary>
        /// 获取或设置Y
        /// </summary>
        int Y { get; set; }

        /// <summary>
        /// 获取或设置当前
        /// </summary>
        MediaDisplayWindow ContainerWindow { get; set; }

        /// <summary>
        /// 显示
        /// </summary>
        void Show();

        /// <summary>
        /// 隐藏
        /// </summary>
        void Hide();

        /// <summary>
        /// 设置皮肤颜色
        /// </summary>
        /// <param name="color">Color</param>
        void SetSkinColor(Color color);
    }
}
