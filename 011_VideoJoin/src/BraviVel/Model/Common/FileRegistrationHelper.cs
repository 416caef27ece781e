/*
 * Associates a file extension with the running assembly under HKEY_CLASSES_ROOT, then tells the
 * shell to refresh. The extension's default value names a ProgID, and that ProgID's open command
 * and icon both name the assembly's path. SetFileAssociation does every write through the SetValue
 * overloads, each of which creates a subkey, writes one value and closes the key.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using System.IO;

namespace BraviVel.Model.Common
{
	public class FileRegistrationHelper
	{
		[DllImport("Shell32.dll")]
		public static extern void SHChangeNotify(int eventID, int flag, IntPtr p1, IntPtr p2);

		/// <summary>
		/// 注册文件关联
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetFileAssociation(string extension, string progID)
		{
			FileRegistrationHelper.SetValue(Registry.ClassesRoot, extension, progID);
			// Each backslash in the path is doubled, e.g. C:\App\a.exe becomes C:\\App\\a.exe, and
			// this doubled form is what the command and icon values receive.
			string str = Assembly.GetExecutingAssembly().Location.Replace("\\", "\\\\");
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("\"{0}\"  \"%1\"", str);
			FileRegistrationHelper.SetValue(Registry.ClassesRoot, string.Concat(progID, "\\Shell\\Open\\command"), stringBuilder.ToString());
			StringBuilder stringBuilder1 = new StringBuilder();
			stringBuilder1.AppendFormat("{0},0", str);
			FileRegistrationHelper.SetValue(Registry.ClassesRoot, string.Concat(progID, "\\DefaultIcon"), stringBuilder1.ToString());
			// Writes an empty string value named NoOpenWith; the key name uses only the file name,
			// so a.exe gives Applications\a.exe.
			FileRegistrationHelper.SetValue(Registry.ClassesRoot, string.Concat("Applications\\", Path.GetFileName(str)), "", "NoOpenWith");
			FileRegistrationHelper.SHChangeNotify(134217728, 0, IntPtr.Zero, IntPtr.Zero);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetValue(RegistryKey root, string subKey, object keyValue)
		{
			FileRegistrationHelper.SetValue(root, subKey, keyValue, (string)null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetValue(RegistryKey root, string subKey, object keyValue, string valueName)
		{
			// Only a subkey opened here gets closed; with an empty subKey the value goes on root
			// itself, which the caller keeps open.
			bool flag = !string.IsNullOrEmpty(subKey);
			RegistryKey registryKey = root;
			try
			{
				if (flag)
				{
					registryKey = root.CreateSubKey(subKey);
				}
				if (registryKey != null)
				{
					registryKey.SetValue(valueName, keyValue);
				}
			}
			finally
			{
				if (flag && registryKey != null)
				{
					registryKey.Close();
				}
			}
		}
	}
}
