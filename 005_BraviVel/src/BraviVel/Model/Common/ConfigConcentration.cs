/*
 * Passes a show-or-hide request for focus display, as a bool, to every handler subscribed to the
 * static event; the subscriber list is the only state.
 */
using System;
using BraviVel.Model.Common;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 聚焦显示、隐藏全局配置
    /// </summary>
    public class ConfigConcentration
    {
        /// <summary>
        /// 聚焦事件
        /// </summary>
        public static event Action<bool> ShowConcentrationEventHandle = null;

        /// <summary>
        /// 设置窗口聚焦
        /// </summary>
        /// <param name="flag"></param>
        public static void ShowConcentration(bool flag)
        {
            // With no subscribers the call does nothing.
            if (ConfigConcentration.ShowConcentrationEventHandle != null)
            {
                ConfigConcentration.ShowConcentrationEventHandle(flag);
            }
        }
    }
}
