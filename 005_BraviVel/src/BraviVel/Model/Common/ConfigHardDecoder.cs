/*
 * Forwards a request to turn hardware decoding on or off, as a bool, to all handlers subscribed to
 * the static event; nothing else is stored.
 */
using System;
using BraviVel.Model.Common;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 硬解码全局配置
    /// </summary>
    public class ConfigHardDecoder
    {
        /// <summary>
        /// 硬解码全局事件
        /// </summary>
        public static event Action<bool> OpenHardDecoderEventHandle = null;

        /// <summary>
        /// 调用开启硬解码事件
        /// </summary>
        /// <param name="flag"></param>
        public static void OpenHardDecoder(bool flag)
        {
            // With no subscribers the request is dropped silently.
            if (ConfigHardDecoder.OpenHardDecoderEventHandle != null)
            {
                ConfigHardDecoder.OpenHardDecoderEventHandle(flag);
            }
        }
    }
}
