namespace Soft.VideoBase
{
    /// <summary>
    /// 转码整个文件时逐帧交给它的分析器（VideoTranscoder 的 _volumeAnalyse）。没有调用方读取分析结果，所以它不保留任何数据；
    /// 交来的帧仍归调用方所有。
    /// </summary>
    internal class FrameProcessor
    {
        public void AddData(FrameData frame)
        {
        }
    }
}
