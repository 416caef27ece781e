/*
 * Broadcasts a show-or-hide flag through a static event; calling with no subscribers does nothing.
 */
using System;

namespace BraviVel.Model.Common
{
 public class ConfigConcentration
 {
  public static event Action<bool> ShowConcentrationEventHandle;

  public static void ShowConcentration(bool flag)
  {
   var handle = ShowConcentrationEventHandle;
   if (handle != null)
   {
    handle(flag);
   }
  }
 }
}
