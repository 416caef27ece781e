/*
 * Each Admin value is its base value with the top bit 0x80000000 set; for example, DeviceAdmin is
 * Device | 0x80000000.
 */
namespace Soft.Utils
{
	/// <summary>
	/// 共享类型
	/// </summary>
	public enum ShareType : uint
	{
		DiskDrive		= 0x00000000u,
		PrintQueue		= 0x00000001u,
		Device			= 0x00000002u,
		IPC				= 0x00000003u,
		DiskDriveAdmin	= 0x80000000u,
		PrintQueueAdmin	= 0x80000001u,
		DeviceAdmin		= 0x80000002u,
		IpcAdmin		= 0x80000003u
	}
}
