/*
 * Hands items from producer threads to one background consumer thread through two alternating
 * queues. Producers add to the current queue under a shared lock and block while it holds five
 * items. The consumer keeps swapping which queue is current, then drains the swapped-out one
 * outside the lock, raising Consumed for each item in order. Start creates the consumer thread,
 * and Stop ends it, drops anything still queued and raises Stoped. The isRunning flag and the
 * auto-reset event are the shared state that tell producers and the consumer to quit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ScreenCaptureLib;

namespace FrameBuffering
{
    internal class FrameBuffer<T> : IBufferEngine<T>
    {
        #region Constants
        /// <summary>
        /// Capacity of one queue; Produce blocks while the current queue holds this many items.
        /// </summary>
        private const int MAX_QUEUE_LENGTH = 5;
        #endregion

        #region Member fields
        /// <summary>
        /// 存储缓存区的缓冲队列
        /// </summary>
        private readonly Queue<T> queue0;

        /// <summary>
        /// 存储缓存区的缓冲队列
        /// </summary>
        private readonly Queue<T> queue1;

        /// <summary>
        /// 当前可用队列
        /// </summary>
        private Queue<T> currentQX;

        /// <summary>
        /// 线程锁对象
        /// </summary>
        readonly object queueLocker;

        /// <summary>
        /// 线程
        /// </summary>
        private Thread thrBuffer = null;

        /// <summary>
        /// Set by Stop to end the consumer loop, and reset after that thread exits so the next
        /// Start's loop keeps running.
        /// </summary>
        readonly AutoResetEvent mrevent;

        bool isRunning;

        int counter = 0;

        /// <summary>
        /// 回调处理事件
        /// </summary>
        private EventHandler<ConsumerEventArgs<T>> handlerConsumed = null;

        /// <summary>
        /// 回调处理事件
        /// </summary>
        private EventHandler handlerStoped = null;

        #endregion

        #region Constructors
        /// <summary>
        /// 默认构造
        /// </summary>
        public FrameBuffer()
            : this(MAX_QUEUE_LENGTH)
        {
        }
        public FrameBuffer(int length)
        {
            queueLocker = new object();
            mrevent = new AutoResetEvent(false);
            queue0 = new Queue<T>();
            queue1 = new Queue<T>();
            currentQX = queue0;
        }
        #endregion

        #region Mehtods

        /// <summary>
        /// 向缓冲池中添加数据
        /// </summary>
        /// <param name="data"></param>
        public void Produce(T data)
        {
            // Checked without the lock, so calls before Start or after Stop return at once and the
            // item is dropped.
            if (!IsRunnig)
                return;
            lock (queueLocker)
            {
                // Waiting releases the lock; a producer wakes when the consumer swaps queues or
                // when Stop pulses all. For example, with five items in queue0, a sixth call waits
                // until the consumer makes queue1 current, then enqueues there.
                while (currentQX.Count == MAX_QUEUE_LENGTH && isRunning)
                    Monitor.Wait(queueLocker);
                // Stop may be what woke this producer, in which case the item is discarded.
                if (!isRunning)
                    return;
                currentQX.Enqueue(data);
                // Wakes one waiter, which may be another producer; it rechecks the count and waits
                // again if the queue is still full.
                Monitor.Pulse(queueLocker);
                counter++;
            }
        }


        /// <summary>
        /// 从缓冲池中获取数据
        /// </summary>
        public void Consume()
        {

            // Each pass first waits up to one millisecond for the stop signal. The check comes
            // only between full drains, so items already swapped out are still delivered after
            // Stop signals.
            while (!mrevent.WaitOne(1, false))
            {
                bool lockTaken = false;
                Queue<T> currentQueue = default(Queue<T>);
                try
                {
                    // Only the swap runs under the lock, so producers are held up for a reference
                    // exchange and not for the handlers.
                    Monitor.Enter(queueLocker, ref lockTaken);
                    currentQueue = currentQX;
                    // The queue made current was emptied by the previous pass, so producers get an
                    // empty queue and only this thread touches the one being drained.
                    currentQX = (currentQX == queue0) ? queue1 : queue0;
                    // Releases a producer blocked on the full queue now that it has been replaced.
                    Monitor.Pulse(queueLocker);
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(queueLocker);
                }

                while (currentQueue.Count > 0)
                {
                    T data = currentQueue.Dequeue();
                    // Consumed handlers run on this background thread, one item at a time, in
                    // enqueue order.
                    OnConsumed(new ConsumerEventArgs<T>(data));
                    // Pauses one millisecond per item, so draining five items takes at least five
                    // milliseconds.
                    Thread.Sleep(1);
                }
            }
        }

        public void Start()
        {
            // Restarting stops the running consumer first, which also discards its queued items.
            if (isRunning)
                Stop();
            #region 线程
            thrBuffer = new Thread(RemoveThreadData);
            thrBuffer.IsBackground = true;
            thrBuffer.Start();
            // Set after the thread starts, so Produce calls made before this line drop their
            // items.
            isRunning = true;
            #endregion
        }

        private void RemoveThreadData()
        {
            Consume();
        }

        public void Stop()
        {
            if (!isRunning)
                return;
            // Cleared before pulsing, so woken producers see it and return instead of waiting
            // again.
            isRunning = false;
            lock (queueLocker)
            {
                // PulseAll must hold the lock; it wakes every blocked producer at once.
                Monitor.PulseAll(queueLocker);
            }
            mrevent.Set();
            // Waits for the consumer to finish its current drain and exit before the queues are
            // cleared.
            thrBuffer.Join();
            // Items not yet delivered are discarded, not handed to Consumed.
            queue0.Clear();
            queue1.Clear();
            OnStopped();
            thrBuffer = null;
            // Reset so the next consumer loop does not see a leftover signal and exit at once.
            mrevent.Reset();
        }

        public void Pause()
        {
            // Pausing is not supported; callers use Stop and Start instead.
            throw new NotSupportedException();
        }

        protected void OnConsumed(ConsumerEventArgs<T> eventArgs)
        {
            if (handlerConsumed != null)
                handlerConsumed(this, eventArgs);
        }

        protected void OnStopped()
        {
            if (handlerStoped != null)
                handlerStoped(this, EventArgs.Empty);
        }


        #endregion

        #region Events
        public event EventHandler<ConsumerEventArgs<T>> Consumed
        {
            add
            {
                // Subscribes without a lock: it combines with the delegate it read and publishes
                // only if the field still holds that delegate. If another thread changed the field
                // meanwhile, it retries with the new value.
                EventHandler<ConsumerEventArgs<T>> handler = handlerConsumed;
                EventHandler<ConsumerEventArgs<T>> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<ConsumerEventArgs<T>> newEvent =
                        (EventHandler<ConsumerEventArgs<T>>)Delegate.Combine(assumed,
                        value);
                    handler = Interlocked.CompareExchange(ref handlerConsumed,
                        newEvent, assumed);
                } while (handler != assumed);
            }
            remove
            {
                EventHandler<ConsumerEventArgs<T>> handler = handlerConsumed;
                EventHandler<ConsumerEventArgs<T>> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<ConsumerEventArgs<T>> oldEvent =
                        (EventHandler<ConsumerEventArgs<T>>)Delegate.Remove(assumed,
                        value);
                    handler = Interlocked.CompareExchange(ref handlerConsumed,
                        oldEvent, assumed);
                } while (handler != assumed);
            }
        }


        /// <summary>
        /// Uses the same compare-and-swap subscription as Consumed, for the handlers OnStopped
        /// calls at the end of Stop.
        /// </summary>
        public event EventHandler Stoped
        {
            add
            {
                EventHandler handler = handlerStoped;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(assumed,
                        value);
                    handler = Interlocked.CompareExchange(ref handlerStoped,
                        newEvent, assumed);
                } while (handler != assumed);
            }
            remove
            {
                EventHandler handler = handlerStoped;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler oldEvent = (EventHandler)Delegate.Remove(assumed,
                        value);
                    handler = Interlocked.CompareExchange(ref handlerStoped,
                        oldEvent, assumed);
                } while (handler != assumed);
            }
        }
        #endregion

        #region Property

        public bool IsRunnig
        {
            get { return isRunning; }
        }
        #endregion


        public void Clear()
        {
            lock (queueLocker)
            {
                // While the consumer thread exists, it alone drains the queue that is not currentQX.
                if (thrBuffer == null)
                {
                    queue0.Clear();
                    queue1.Clear();
                }
                // Empties the queue producers write to; a queue already swapped out is still
                // delivered by the consumer.
                currentQX.Clear();
            }
        }
    }
}
