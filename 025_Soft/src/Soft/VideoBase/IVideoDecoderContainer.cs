using System;

namespace Soft.VideoBase
{
    /// <summary>
    /// 接口 IVideoDecoderContainer 定义了视频解码器容器类型的功能
    /// </summary>
    public interface IVideoDecoderContainer : IVideoDecoderProvider, IDisposable
    {
        /// <summary>
        /// 添加一个视频解码器实例至容器中
        /// </summary>
        /// <param name="decoderType">
        /// 解码器类型，不应为 IVideoDecoderContainer 及其子类派生类
        /// </param>
        /// <param name="decoderInstance">要添加的解码器实例</param>
        void AddDecoder(Type decoderType, object decoderInstance);
        /// <summary>
        /// 添加一个视频解码器实例创建者到容器中
        /// </summary>
        /// <param name="decoderType">
        /// 解码器类型，不应为 IVideoDecoderContainer 及其子类派生类
        /// </param>
        /// <param name="callback">要添加的解码器创建者</param>
        void AddDecoder(Type decoderType, CreateDecoderCallback callback);
        /// <summary>
        /// 从容器中移除一个视频解码器
        /// </summary>
        /// <param name="decoderType">要移除的解码器类型</param>
        void RemoveDecoder(Type decoderType);
        /// <summary>
        /// 容器中包含的视频解码器类型列表
        /// </summary>
        Type[] DecoderTypes { get; }
    }

    /// <summary>
    /// 接口 IVideoDecoderProvider 定义了视频解码器提供者的功能
    /// </summary>
    public interface IVideoDecoderProvider
    {
        /// <summary>
        /// 获取指定类型的视频解码器
        /// </summary>
        /// <param name="controllerType">要获取的视频解码器类型，</param>
        /// <returns>返回指定类型的视频解码器，如果解码器类型不存在，返回为 null</returns>
        IVideoDecoder GetDecoder(Type controllerType);
    }
}
