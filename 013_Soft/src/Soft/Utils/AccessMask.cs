using System;

namespace Soft.Utils
{
	/// <summary>
	/// 访问权限
	/// </summary>
	[Flags]
	public enum AccessMask : uint
	{
        /// <summary>
        /// 读权限
        /// </summary>
		FILE_READ_DATA = 0x00000001u,
        /// <summary>
        /// 写权限
        /// </summary>
		FILE_WRITE_DATA = 0x00000002u,
		FILE_APPEND_DATA = 0x00000004u,
		FILE_READ_EA = 0x00000008u,
		FILE_WRITE_EA = 0x00000010u,
		/// <summary>
        /// 执行权限
        /// </summary>
		FILE_EXECUTE = 0x00000020u,
		FILE_DELETE_CHILD = 0x00000040u,
		FILE_READ_ATTRIBUTES = 0x00000080u,
		FILE_WRITE_ATTRIBUTES = 0x00000100u,
        /// <summary>
        /// 删除权限
        /// </summary>
		DELETE = 0x00010000u,
        /// <summary>
        /// 读权限控制
        /// </summary>
		READ_CONTROL = 0x00020000u,
		WRITE_DAC = 0x00040000u,
		WRITE_OWNER = 0x00080000u,
		SYNCHRONIZE = 0x00100000u,
		ACCESS_SYSTEM_SECURITY = 0x01000000u,
		MAXIMUM_ALLOWED = 0x02000000u,
		/// <summary>
		/// The GENERIC_ bits occupy the top nibble. GENERIC_READ is the sign bit, which is why the
		/// underlying type is uint.
		/// </summary>
		GENERIC_ALL = 0x10000000u,
        /// <summary>
        /// 执行设置权限
        /// </summary>
		GENERIC_EXECUTE = 0x20000000u,
        /// <summary>
        /// 写执行权限
        /// </summary>
		GENERIC_WRITE = 0x40000000u,
        /// <summary>
        /// 读执行权限
        /// </summary>
		GENERIC_READ = 0x80000000u,

		/// <summary>
		/// 0x1F01FF is the nine FILE_ bits (0x1FF) plus DELETE, READ_CONTROL, WRITE_DAC,
		/// WRITE_OWNER and SYNCHRONIZE (0x1F0000).
		/// </summary>
		FULL_CONTROL = 0x1F01FFu //完全控制
	}
}
