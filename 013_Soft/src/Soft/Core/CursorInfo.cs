using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
	/// <summary>
	/// 游标信息
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CursorInfo
	{
		/// <summary>
		/// 占用位数
		/// </summary>
		public Int32 cbSize; 
		/// <summary>
		/// 标识符
		/// </summary>
		public Int32 flags; 
		/// <summary>
		/// 句柄
		/// </summary>
		public IntPtr hCursor; 
		/// <summary>
		/// 游标位置
		/// </summary>
		public CursorPoint ptScreenPos;
	}

	/// <summary>
	/// 游标坐标
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CursorPoint
	{
		/// <summary>
		/// x坐标
		/// </summary>
		public Int32 X;
		/// <summary>
		/// y坐标
		/// </summary>
		public Int32 Y;
	}
}
