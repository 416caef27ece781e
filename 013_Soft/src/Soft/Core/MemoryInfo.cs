using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
	/// <summary>
	/// 内存基本
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MemoryInfo
	{
		/// <summary>
		/// 大小
		/// </summary>
		public uint dwLength;
		/// <summary>
		/// 使用率
		/// </summary>
		public uint dwMemoryLoad;
		/// <summary>
		/// 总的物理内存大小
		/// </summary>
		public UIntPtr dwTotalPhys;
		/// <summary>
		/// 现可使用的物理内存大小
		/// </summary>
		public UIntPtr dwAvailPhys;
		/// <summary>
		/// 可提交的内存总数
		/// </summary>
		public UIntPtr dwTotalPageFile;
		/// <summary>
		/// 预留最大内存总数
		/// </summary>
		public UIntPtr dwAvailPageFile;
		/// <summary>
		/// 进程可以使用的虚拟内存总数
		/// </summary>
		public UIntPtr dwTotalVirtual;
		/// <summary>
		/// 尚未使用的虚拟内存总数
		/// </summary>
		public UIntPtr dwAvailVirtual;
	}

	/// <summary>
	/// 矩形坐标
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Rect
	{
		/// <summary>
		/// 左上角x坐标
		/// </summary>
		public int Left;
		/// <summary>
		/// 左上角y坐标
		/// </summary>
		public int Top;
		/// <summary>
		/// 右上角x坐标
		/// </summary>
		public int Right;
		/// <summary>
		/// 右上角y坐标
		/// </summary>
		public int Bottom;
	}

    /// <summary>
    /// 系统时间
    /// </summary>
    public struct SystemTimeInfo
    {
        /// <summary>
        /// 年
        /// </summary>
        public ushort wYear;
        /// <summary>
        /// 月
        /// </summary>
        public ushort wMonth;
        /// <summary>
        /// 星期
        /// </summary>
        public ushort wDayOfWeek;
        /// <summary>
        /// 日
        /// </summary>
        public ushort wDay;
        /// <summary>
        /// 时
        /// </summary>
        public ushort wHour;
        /// <summary>
        /// 分
        /// </summary>
        public ushort wMinute;
        /// <summary>
        /// 秒
        /// </summary>
        public ushort wSecond;
        /// <summary>
        /// 毫秒
        /// </summary>
        public ushort wMilliseconds;
    }
}
