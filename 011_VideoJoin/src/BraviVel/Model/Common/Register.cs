/*
 * Registers and unregisters a file extension for an application in the registry, then notifies the
 * shell through the inherited SHChangeNotity. RegistryApp writes the class under
 * HKEY_CLASSES_ROOT\keyName, with its description, icon and open command, and then writes the
 * per-user FileExts entry under HKEY_CURRENT_USER. UnRegistryApp removes only the
 * HKEY_CLASSES_ROOT tree. Both methods catch every exception and only log it, so a failure midway
 * leaves the earlier writes in place.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Security.AccessControl;
using Soft.Logging;
using System.IO;

namespace BraviVel.Model.Common
{
	public class Register : ShellChangeNotity
	{
		/// <summary>
		/// 注册文件
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegistryApp(string keyName, string appPath)
		{
			try
			{
				using (RegistryKey classesRoot = Registry.ClassesRoot)
				{
					using (RegistryKey registryKey = classesRoot.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
					{
						if (registryKey != null)
						{
							// The description is the key with dots turned into spaces plus a
							// suffix, e.g. ".mp4" gives " mp4 media file".
							registryKey.SetValue("", string.Concat(keyName.Replace('.', ' '), " media file"), RegistryValueKind.String);
							registryKey.SetValue("EditFlags", keyName);
							using (RegistryKey registryKey1 = registryKey.CreateSubKey("DefaultIcon", RegistryKeyPermissionCheck.ReadWriteSubTree))
							{
								// The icon is favicon.ico in the application's folder, index 0; a
								// null appPath writes no icon value.
								if (appPath != null)
								{
									string str = Path.Combine(Path.GetDirectoryName(appPath), "favicon.ico");
									registryKey1.SetValue("", string.Concat(str, ",0"), RegistryValueKind.String);
								}
								if (registryKey1 != null)
								{
									registryKey1.Close();
								}
							}
							using (RegistryKey registryKey2 = registryKey.CreateSubKey("shell", RegistryKeyPermissionCheck.ReadWriteSubTree))
							{
								using (RegistryKey registryKey3 = registryKey2.CreateSubKey("open", RegistryKeyPermissionCheck.ReadWriteSubTree))
								{
									using (RegistryKey registryKey4 = registryKey3.CreateSubKey("command", RegistryKeyPermissionCheck.ReadWriteSubTree))
									{
										if (registryKey4 != null)
										{
											// The command quotes both the executable and the
											// clicked file, e.g. "C:\App\v.exe" "%1"; a null
											// appPath concatenates as an empty string.
											registryKey4.SetValue("", string.Concat("\"", appPath, "\" \"%1\""), RegistryValueKind.String);
											registryKey4.Close();
										}
									}
									registryKey3.Close();
								}
								registryKey2.Close();
							}
							registryKey.Close();
						}
					}
					classesRoot.Close();
				}
				// Opens the per-user FileExts key for writing, and creates it when OpenSubKey
				// returns null because the key does not exist yet.
				using (RegistryKey currentUser = Registry.CurrentUser.OpenSubKey(string.Concat("Software\\Microsoft\\Windows\\Roaming\\OpenWith\\FileExts\\", keyName), RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl) ?? Registry.CurrentUser.CreateSubKey(string.Concat("Software\\Microsoft\\Windows\\Roaming\\OpenWith\\FileExts\\", keyName), RegistryKeyPermissionCheck.ReadWriteSubTree))
				{
					if (currentUser != null)
					{
						currentUser.SetValue("", keyName);
						currentUser.SetValue("EditFlags", keyName);
						currentUser.SetValue("OpenWithList", keyName);
						// The old UserChoice is deleted before it is recreated; passing false
						// means no exception is thrown when it is absent.
						currentUser.DeleteSubKey("UserChoice", false);
						using (RegistryKey registryKey5 = currentUser.CreateSubKey("UserChoice"))
						{
							if (registryKey5 != null)
							{
								registryKey5.SetValue("UserChoice", keyName, RegistryValueKind.String);
								registryKey5.Close();
							}
						}
						currentUser.Close();
					}
				}
				SHChangeNotity();
			}
			catch (Exception exception)
			{
				SoftLogger.Logger.Error(exception);
			}
		}

		/// <summary>
		/// 取消注册
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnRegistryApp(string keyName)
		{
			try
			{
				using (RegistryKey classesRoot = Registry.ClassesRoot)
				{
					if (classesRoot.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree) != null)
					{
						classesRoot.DeleteSubKeyTree(keyName, false);
					}
					classesRoot.Close();
				}
				SHChangeNotity();
			}
			catch (Exception exception)
			{
				SoftLogger.Logger.Error(exception);
			}
		}
	}

}
