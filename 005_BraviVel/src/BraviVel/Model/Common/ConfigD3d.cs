/*
 * Keeps a single static callback for the automatic D3D result and forwards a bool to it: callers
 * assign the callback through the property, then invoke it through AutoD3dEnable.
 */
using System;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// D3d全局配置
    /// </summary>
    public class ConfigD3d
    {
        /// <summary>
        /// 设置静态类型构造函数
        /// </summary>
        protected ConfigD3d()
        {

        }

        /// <summary>
        /// 自动D3d成功全局事件
        /// </summary>
        private static Action<bool> _autoD3dEnableEvent;

        /// <summary>
        /// 获取或设置自动D3d成功全局事件
        /// </summary>
        public static Action<bool> AutoD3dEnableEvent
        {
            get { return ConfigD3d._autoD3dEnableEvent; }
            // Setting the property replaces the stored delegate, and assigning null clears it, so
            // AutoD3dEnable then does nothing.
            set { ConfigD3d._autoD3dEnableEvent = value; }
        }

        /// <summary>
        /// 调用自动D3d成功全局事件
        /// </summary>
        /// <param name="flag"></param>
        public static void AutoD3dEnable(bool flag)
        {
            // Skips the call while no callback is assigned.
            if (ConfigD3d._autoD3dEnableEvent != null)
            {
                ConfigD3d._autoD3dEnableEvent(flag);
            }
        }
    }
}
