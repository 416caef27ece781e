using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
	/// <summary>
	/// CPU基本信息 与系统中API定义一致
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)] 
	public struct CPUInfo
	{ 
		/// <summary>
		/// 处理器体系
		/// </summary>
		public uint dwOenId;
		/// <summary>
		/// 内存分页大小和页属性的粒度
		/// </summary>
		public uint dwPageSize;
		/// <summary>
		/// 指向应用程序和DLL可访问的最低内存地址的指针
		/// </summary>
		public IntPtr lpMinimumApplicationAddress;
		/// <summary>
		/// 指向应用程序和DLL可访问的最高内存地址的指针
		/// </summary>
		public IntPtr lpMaximumApplicationAddress;
		/// <summary>
		/// 一个在系统上配置的处理器掩码。
		///指针大小（64位进程中为64位），每位对应一个处理器。
		///Bit0对应0号处理器，Bit31对应第32个处理器。
		/// </summary>
		public UIntPtr dwActiveProcessorMask;
		/// <summary>
		/// 当前活动的处理器的数目
		/// </summary>
		public uint dwNumberOfProcessors;
		/// <summary>
		/// 处理器类型
		/// </summary>
		public uint dwProcessorType;
		/// <summary>
		/// 操作系统分配和释放虚拟内存的大小单位
		/// </summary>
		public uint dwAllocationGranularity;
		/// <summary>
		/// 实际处理器类型
		/// </summary>
		public ushort dwProcessorLevel;
		/// <summary>
		/// 处理器开始执行指令的微体系结构指示符
		/// </summary>
		public ushort dwProcessorRevision; 
	}
} 
