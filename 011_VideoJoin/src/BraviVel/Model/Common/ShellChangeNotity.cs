/*
 * Base class that gives subclasses one protected call to notify the Windows shell through
 * SHChangeNotify, passing 0x8000000 and no item pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BraviVel.Model.Common
{
	public class ShellChangeNotity
	{
		[DllImport("Shell32.dll")]
		public static extern void SHChangeNotify(int eventID, int flag, IntPtr p1, IntPtr p2);

		/// <summary>
		/// 外壳程序通知
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SHChangeNotity()
		{
			SHChangeNotify(0x8000000, 0, IntPtr.Zero, IntPtr.Zero);
		}
	}
}
