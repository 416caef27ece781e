using System;
using System.Collections.Generic;

namespace Soft.Video.Windows
{
    /// <summary>
    /// IMediaPlayControls
    /// </summary>
    public interface IMediaPlayControls
    {
        /// <summary>
        /// PlaySpeed
        /// </summary>
        SpeedType PlaySpeed { get; set; }

        /// <summary>
        /// Next
        /// </summary>
        void Next();

        /// <summary>
        /// NextFrame
        /// </summary>
        void NextFrame();

        /// <summary>
        /// Pause
        /// </summary>
        void Pause();

        /// <summary>
        /// PauseAll
        /// </summary>
        void PauseAll();

        /// <summary>
        /// Play
        /// </summary>
        void Play();

        /// <summary>
        /// PlayMedia
        /// </summary>
        /// <param name="sourceURLS">sourceURLS</param>
        void PlayMedia(IEnumerable<string> sourceURLS);

        /// <summary>
        /// PlayMedia
        /// </summary>
        /// <param name="sourceURL">sourceURL</param>
        void PlayMedia(string sourceURL);

        /// <summary>
        /// PlayMedia
        /// </summary>
        /// <param name="sourceURLS">sourceURLS</param>
        /// <param name="windowIndex">windowIndex</param>
        void PlayMedia(IEnumerable<string> sourceURLS, int windowIndex);

        /// <summary>
        /// 截取视频播放
        /// </summary>
        /// <param name="sourceURL">sourceURL</param>
        /// <returns>bool</returns>
        bool SegmentPlayMedia(string sourceURL);

        /// <summary>
        /// Previous
        /// </summary>
        void Previous();

        /// <summary>
        /// PreviousFrame
        /// </summary>
        void PreviousFrame();

        /// <summary>
        /// ReversePlay
        /// </summary>
        void ReversePlay();

        /// <summary>
        /// Stop
        /// </summary>
        void Stop();

        /// <summary>
        /// Stop
        /// </summary>
        /// <param name="url">url</param>
        void Stop(string url);

        /// <summary>
        /// StopAll
        /// </summary>
        void StopAll();

        /// <summary>
        /// StopAllClear
        /// </summary>
        void StopAllClear();

        /// <summary>
        /// 设置当前播放的指针位置
        /// </summary>
        /// <param name="postion">postion</param>
        void SetPostion(int postion);

        /// <summary>
        /// SelectedLeftIntervalScroll
        /// </summary>
        event EventHandler<SelectedIntervalScrollEventArgs> SelectedLeftIntervalScroll;

        /// <summary>
        /// SelectedRightIntervalScroll
        /// </summary>
        event EventHandler<SelectedIntervalScrollEventArgs> SelectedRightIntervalScroll;
    }
}
