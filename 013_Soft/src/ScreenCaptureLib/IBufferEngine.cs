/*
 * Generic buffer contract: Produce takes values of T, Consumed raises ConsumerEventArgs<T>, Stoped
 * is a plain EventHandler event, and Start, Pause and Stop sit beside the IsRunnig flag.
 */
using System;

namespace ScreenCaptureLib
{
    public interface IBufferEngine<T>
    {
        event EventHandler<ConsumerEventArgs<T>> Consumed;
        event EventHandler Stoped;

        bool IsRunnig { get; }
        void Produce(T data);
        void Clear();
        void Consume();
        /// <summary>
        /// 开启
        /// </summary>
        void Start();
        /// <summary>
        /// 暂停
        /// </summary>
        void Pause();
        /// <summary>
        /// 停止
        /// </summary>
        void Stop();
    }
}
