/*
 * Passes a hardware-decoding on/off flag to every subscriber of the static event; with no
 * subscribers the call does nothing.
 */
using System;
using System.Windows;
using log4net;
using Soft.Language;
using Soft.VideoBase.Manage;


namespace BraviVel.Model.Common
{
  public class ConfigHardDecoder
  {
    public static event Action<bool> OpenHardDecoderEventHandle;

    public static void OpenHardDecoder(bool flag)
    {
      if (ConfigHardDecoder.OpenHardDecoderEventHandle == null)
        return;
      ConfigHardDecoder.OpenHardDecoderEventHandle(flag);
    }
  }
}
