/*
 * Holds one static, settable callback that receives a HotKeys value; SetHotKey invokes it, or does
 * nothing while no callback is assigned.
 */
using System;

namespace BraviVel.Model.Common
{
 public class ConfigPlayHotkey
 {
  private static Action<HotKeys> _setHotKeyEvent;

  protected ConfigPlayHotkey()
  {
  }

  public static Action<HotKeys> SetHotKeyEvent
  {
   get
   {
    return _setHotKeyEvent;
   }

   set
   {
    // Assignment replaces any earlier callback, so only the last one set receives hotkey changes.
    _setHotKeyEvent = value;
   }
  }

  /// <summary>
  /// 设置热键
  /// </summary>
  /// <param name="hotKeyConfig"></param>
  public static void SetHotKey(HotKeys hotKeyConfig)
  {
   var handle = _setHotKeyEvent;
   if (handle != null)
   {
    handle(hotKeyConfig);
   }
  }
 }
}
