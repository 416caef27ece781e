namespace Soft.VideoBase
{
    /// <summary>
    /// 转码的目标类型。FileDecodeSDK.Transfer_StartWithRef 以它为参数，所以与 SDK 同在本程序集（命名空间仍是调用方所写的 Soft.VideoBase）。
    /// </summary>
    public enum TranscoderType
    {
        /// <summary>按目标文件的扩展名编码</summary>
        Normal,
        /// <summary>不重新编码，复制原有的流</summary>
        Copy,
        MP4,
        Mpeg2,
        MPEG2 = Mpeg2,
        WMV,
        Flv,
        /// <summary>由 FFmpeg 按目标文件的扩展名编码</summary>
        FFmpeg,
        /// <summary>不重新编码的转封装</summary>
        XDSO,
        /// <summary>保持原始编码</summary>
        OTHER,
        /// <summary>厂商自有的 .soft 格式</summary>
        SoftMp4,
        NPMp4Ver,
        KylinFlv,
        Efficeo4MP4,
        /// <summary>厂商播放器自有的 .bsf 格式</summary>
        BSPLAYER
    }
}
