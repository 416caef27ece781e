/*
 * Broadcasts an on-or-off flag through a static event; calling with no subscribers does nothing.
 */
using System;

namespace BraviVel.Model.Common
{
 public class ConfigHardDecoder
 {
  public static event Action<bool> OpenHardDecoderEventHandle;

  public static void OpenHardDecoder(bool flag)
  {
   var handle = OpenHardDecoderEventHandle;
   if (handle != null)
   {
    handle(flag);
   }
  }
 }
}
