/*
 * Writes and removes a file-type-style association in the Windows registry. RegistryApp builds a
 * key named by keyName under HKEY_CLASSES_ROOT, with a description, a subkey pointing at a file
 * beside the application, and a three-level nested subkey whose default value wraps appPath in
 * fixed text. It then writes a matching key under the current-user hive. UnRegistryApp deletes the
 * whole HKEY_CLASSES_ROOT tree for keyName. Both methods end by calling the inherited
 * SHChangeNotity, and any exception is logged rather than thrown.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Soft.Logging;
using vJiGl01UUJfXfNWas3;

namespace BraviVel.Model.Common
{
	public class Register : ShellChangeNotity
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegistryApp(string keyName, string appPath)
		{
			try
			{
				using (RegistryKey classesRoot = Registry.ClassesRoot)
				{
					using (RegistryKey key = classesRoot.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
					{
						if (key != null)
						{
							// Every dot in keyName becomes a space before the fixed text is
							// appended, so a keyName of ".abc" yields " abc" followed by that
							// text.
							key.SetValue("", keyName.Replace('.', ' ') + DyyVDbaRvM1YfIq9il.KX0HrYNeb(10562), RegistryValueKind.String);
							key.SetValue(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10574), keyName);
							using (RegistryKey registryKey = key.CreateSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10590), RegistryKeyPermissionCheck.ReadWriteSubTree))
							{
								// With a null appPath this value is skipped, but the subkey itself
								// is still created.
								if (appPath != null)
								{
									// Only the directory of appPath is used here, so the value
									// names a file stored next to the application rather than the
									// application itself.
									string value = Path.Combine(Path.GetDirectoryName(appPath), DyyVDbaRvM1YfIq9il.KX0HrYNeb(10616));
									registryKey.SetValue("", value + DyyVDbaRvM1YfIq9il.KX0HrYNeb(10644), RegistryValueKind.String);
								}
								if (registryKey != null)
								{
									registryKey.Close();
								}
							}
							using (RegistryKey registryKey2 = key.CreateSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10654), RegistryKeyPermissionCheck.ReadWriteSubTree))
							{
								using (RegistryKey registryKey3 = registryKey2.CreateSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10668), RegistryKeyPermissionCheck.ReadWriteSubTree))
								{
									using (RegistryKey registryKey4 = registryKey3.CreateSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10680), RegistryKeyPermissionCheck.ReadWriteSubTree))
									{
										if (registryKey4 != null)
										{
											// A null appPath concatenates as empty text, so this
											// value is still written even when the step above was
											// skipped.
											registryKey4.SetValue("", DyyVDbaRvM1YfIq9il.KX0HrYNeb(10698) + appPath + DyyVDbaRvM1YfIq9il.KX0HrYNeb(10704), RegistryValueKind.String);
											registryKey4.Close();
										}
									}
									registryKey3.Close();
								}
								registryKey2.Close();
							}
							key.Close();
						}
					}
					classesRoot.Close();
				}
				// The key is reused if it opens with full control and created otherwise; both
				// paths append keyName to the same prefix.
				using (RegistryKey registryKey5 = (Registry.CurrentUser.OpenSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10720) + keyName, RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl) ?? Registry.CurrentUser.CreateSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10720) + keyName, RegistryKeyPermissionCheck.ReadWriteSubTree)))
				{
					if (registryKey5 != null)
					{
						registryKey5.SetValue("", keyName);
						registryKey5.SetValue(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10574), keyName);
						registryKey5.SetValue(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10844), keyName);
						// The subkey is deleted first, with a missing key tolerated, so it is
						// recreated empty rather than keeping older values.
						registryKey5.DeleteSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10872), false);
						using (RegistryKey registryKey6 = registryKey5.CreateSubKey(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10872)))
						{
							if (registryKey6 != null)
							{
								registryKey6.SetValue(DyyVDbaRvM1YfIq9il.KX0HrYNeb(10872), keyName, RegistryValueKind.String);
								registryKey6.Close();
							}
						}
						registryKey5.Close();
					}
				}
				// The notification is reached only when every registry step above succeeded,
				// because any exception jumps to the logger.
				base.SHChangeNotity();
			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Error(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnRegistryApp(string keyName)
		{
			try
			{
				using (RegistryKey classesRoot = Registry.ClassesRoot)
				{
					// Only the HKEY_CLASSES_ROOT tree is removed; the current-user key written by
					// RegistryApp is left in place.
					if (classesRoot.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree) != null)
					{
						classesRoot.DeleteSubKeyTree(keyName, false);
					}
					classesRoot.Close();
				}
				base.SHChangeNotity();
			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Error(ex);
			}
		}
	}
}
