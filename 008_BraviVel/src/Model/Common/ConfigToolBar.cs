/*
 * Broadcasts a show-or-hide flag through a static event; calling with no subscribers does nothing.
 */
using System;

namespace BraviVel.Model.Common
{
 public class ConfigToolBar
 {
  public static event Action<bool> ShowToolBarEventHandle;

  public static void ShowToolBar(bool flag)
  {
   var handle= ShowToolBarEventHandle;
   if (handle != null)
   {
    handle(flag);
   }
  }
 }
}
