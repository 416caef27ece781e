/*
 * Writes one value, named appExe and holding appText, into the shell MuiCache key; an absent key
 * makes OpenSubKey return null, so nothing is written, and errors are only logged.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Soft.Logging;

namespace BraviVel.Model.Common
{
	public class TaskBarRegister
	{
		/// <summary>
		/// 升级注册表muicache
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateMuiCache(string appExe,string appText)
		{
			try
			{
				var registryKey = Registry.ClassesRoot.OpenSubKey(@"Local Settings\Software\Microsoft\Windows\Shell\MuiCache", true);
				registryKey?.SetValue(appExe, appText);
			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Error(ex.Message);
			}
		}
	}
}
