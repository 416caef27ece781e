/*
 * Broadcasts a toolbar show or hide flag to every subscriber of the static ShowToolBarEventHandle
 * event when ShowToolBar is called. Subscribing and unsubscribing rebuild the shared delegate and
 * publish it with Interlocked.CompareExchange, retrying until no other thread has changed it in
 * between.
 */
using System;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 设置工具栏显示隐藏
    /// </summary>
    public class ConfigToolBar
    {
        private static Action<bool> _ShowToolBarEventHandle;

        public static event Action<bool> ShowToolBarEventHandle
        {
            add
            {
                var newAction = _ShowToolBarEventHandle;
                Action<bool> action;
                do
                {
                    action = newAction;
                    Action<bool> newActionB = action + value;
                    newAction = System.Threading.Interlocked.CompareExchange(ref _ShowToolBarEventHandle, newActionB, action);
                } while (newAction != action);
            }

            remove
            {
                var newAction = _ShowToolBarEventHandle;
                Action<bool> action;
                do
                {
                    action = newAction;
                    Action<bool> newActionB = action - value;
                    // Removing a handler that was never added leaves the delegate as it was, so
                    // the exchange succeeds and the loop ends after one pass.
                    newAction = System.Threading.Interlocked.CompareExchange(ref _ShowToolBarEventHandle, newActionB, action);
                } while (newAction != action);
            }
        }

        public static void ShowToolBar(bool flag)
        {
            // With no subscribers the flag is silently dropped.
            if (_ShowToolBarEventHandle != null)
            {
                _ShowToolBarEventHandle(flag);
            }
        }
    }
}
