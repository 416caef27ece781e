using System;
using BraviVel.Model.Common;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 工具栏显示、隐藏全局配置
    /// </summary>
    public class ConfigToolBar
    {
        /// <summary>
        /// 工具栏事件
        /// </summary>
        public static event Action<bool> ShowToolBarEventHandle = null;

        /// <summary>
        /// 显示工具栏
        /// </summary>
        /// <param name="flag"></param>
        public static void ShowToolBar(bool flag)
        {
            // With no subscribers the event is null, and invoking it would throw; handlers run
            // synchronously here.
            if (ConfigToolBar.ShowToolBarEventHandle != null)
            {
                ConfigToolBar.ShowToolBarEventHandle(flag);
            }
        }
    }
}
