using System;
using Soft.VideoBase;

namespace Soft.VideoBase
{
    #region DelegateDefinitions
    /// <summary>
    /// 回调委托 FrameDataDecodedCallback 用于通知视频帧数据解码完成
    /// </summary>
    /// <param name="index">
    /// 用于索引视频帧的参数，此参数有实际的两种意义。
    /// 此参数可以表示已解析完成的帧的索引(Picture Order Count)
    /// 也表示已解析完成的帧(Decoding Order Count)
    /// </param>
    /// <param name="data">视频解码数据</param>
    public delegate void FrameDataDecodedCallback(int index, FrameData data);
    /// <summary>
    /// 回调委托 DecodeCompletedCallback 用于通知解码过程的完成
    /// </summary>
    public delegate void DecodeCompletedCallback();
    #endregion

    /// <summary>
    /// 回调委托 CreateDecoderCallback 用于通知视频解码器容器时更要添加的解码器实例
    /// </summary>
    /// <param name="container">
    /// 要添加解码器实例的解码器容器
    /// </param>
    /// <param name="decoderType">
    /// 要创建的解码器类型，不应为 IVideoDecoderContainer 及其子类派生类
    /// </param>
    /// <returns>
    /// 创建的解码器实例
    /// </returns>
    public delegate IVideoDecoder CreateDecoderCallback(IVideoDecoderContainer container, Type decoderType);
}
