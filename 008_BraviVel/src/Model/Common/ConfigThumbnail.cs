/*
 * Holds one static, settable callback that receives a show-or-hide flag for the thumbnail button;
 * ShowThumbnailEnable invokes it, or does nothing when it is unset.
 */
using System;

namespace BraviVel.Model.Common
{
 public class ConfigThumbnail
 {
  private static Action<bool> _showThumbnailEnableEvent;

  protected ConfigThumbnail()
  {
  }

  public static Action<bool> ShowThumbnailEnableEvent
  {
   get
   {
    return _showThumbnailEnableEvent;
   }

   set
   {
    // Assignment replaces any earlier callback, so only one receiver is active at a time.
    _showThumbnailEnableEvent = value;
   }
  }

  /// <summary>
  /// 添加预览图按钮显示控制
  /// </summary>
  /// <param name="flag"></param>
  public static void ShowThumbnailEnable(bool flag)
  {
   var handle = _showThumbnailEnableEvent;
   if (handle != null)
   {
    handle(flag);
   }
  }
 }
}
