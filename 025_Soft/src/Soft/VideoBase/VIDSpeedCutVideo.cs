namespace Soft.VideoBase
{
    /// <summary>
    /// CutVideoAbstract.Create 为 VIDEO_TYPE_HIK_JY 文件选的剪切器。它的剪切（厂商 VidPlay 库）不在仓库中，这里只有 Create 所需的类本身：
    /// Start 沿用基类，什么也不做。
    /// </summary>
    internal class VIDSpeedCutVideo : CutVideoAbstract
    {
    }
}
