/*
 * Passes a boolean flag from any caller to every handler subscribed to the static
 * ShowConcentrationEventHandle event, through ShowConcentration. The add and remove accessors
 * rebuild the shared delegate and publish it with Interlocked.CompareExchange, so subscriptions
 * made from several threads at once are not lost.
 */
using System;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 设置聚焦
    /// </summary>
    public class ConfigConcentration
    {
        private static Action<bool> _ShowConcentrationEventHandle;

        public static event Action<bool> ShowConcentrationEventHandle
        {
            add
            {
                var newAction = _ShowConcentrationEventHandle;
                Action<bool> action;
                do
                {
                    action = newAction;
                    Action<bool> newActionB = action + value;
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the snapshot; otherwise it returns the newer value and the loop retries with
                    // it.
                    newAction = System.Threading.Interlocked.CompareExchange(ref _ShowConcentrationEventHandle, newActionB, action);
                } while (newAction != action);
            }

            remove
            {
                var newAction = _ShowConcentrationEventHandle;
                Action<bool> action;
                do
                {
                    action = newAction;
                    Action<bool> newActionB = action - value;
                    newAction = System.Threading.Interlocked.CompareExchange(ref _ShowConcentrationEventHandle, newActionB, action);
                } while (newAction != action);
            }
        }

        /// <summary>
        /// When no handler is attached the call does nothing.
        /// </summary>
        public static void ShowConcentration(bool flag)
        {
            if (_ShowConcentrationEventHandle != null)
            {
                _ShowConcentrationEventHandle(flag);
            }
        }
    }
}
