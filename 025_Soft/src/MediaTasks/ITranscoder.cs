using System.ComponentModel;
using Soft.VideoBase;

namespace MediaTasks
{
    /// <summary>
    /// 转码器：VideoTranscoding.VideoTranscoder（逐帧解码再编码）与 FileTranscoding.FileTranscoder（SDK 整文件转码），由 Soft.VideoBase.VideoTranscoder 调用
    /// </summary>
    internal interface ITranscoder
    {
        bool Start(string srcFile, string destFile, TranscoderType transType);

        bool Stop();

        bool Pause(bool bPause);

        /// <summary>起止帧，-1 为整个文件</summary>
        void SetPosition(int startPos, int stopPos);

        void SetCallback(ProgressChangedEventHandler progressChanged, RunWorkerCompletedEventHandler runCompleted);
    }
}
