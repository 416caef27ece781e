/*
 * Contract for reading CPU and main disk identifiers, the Windows and system folders, and CPU,
 * memory and clock details as structs.
 */
namespace ICommon
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public interface ISystemInfo
    {
        string GetCPUId();
        string GetMainHardDiskId();
        string GetWinDirectory();
        string GetSysDirectory();
        CPUInfo GetCPUInfo();
        MemoryInfo GetMemoryInfo();
        SystemTimeInfo GetSystemTimeInfo();
    }
}
