/*
 * Holds one static, settable callback and passes a flag to it through AutoD3dEnable, which does
 * nothing while no callback is assigned.
 */
using System;

namespace BraviVel.Model.Common
{
 public class ConfigD3d
 {

  /// <summary>
  /// 自动d3d开启
  /// </summary>
  private static Action<bool> _autoD3dEnableEvent;

  protected ConfigD3d()
  {
  }

  /// <summary>
  /// 自动d3d开启
  /// </summary>
  public static Action<bool> AutoD3dEnableEvent
  {
   get
   {
    return _autoD3dEnableEvent;
   }

   set
   {
    // Assignment replaces any earlier callback instead of adding to it, so only the last one set
    // is invoked.
    _autoD3dEnableEvent = value;
   }
  }

  /// <summary>
  /// 运行权限内自动开启d3d
  /// <param name="flag">video为主流下，通过点击floatitem打开，需要关闭自动d3d，便于后面点击正常使用</param>
  /// </summary>
  public static void AutoD3dEnable(bool flag)
  {
   var handle = _autoD3dEnableEvent;
   if (handle != null)
   {
    handle(flag);
   }
  }
 }
}
