/*
 * Static facade over an ISystemInfo object that DALFactory.Create_SystemInfo builds on first use
 * and the shared systemInfo field then holds. Each of the seven getters creates the object if the
 * field is null, checks it again, then forwards. When the factory yields null, string getters
 * return an empty string and the CPU, memory and time getters return their type's default; the
 * field stays null, so the next call retries the factory.
 */
using System.Runtime.CompilerServices;

namespace ICommon
{
    public class SystemInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCPUId()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            // The factory itself may return null; without this second check the forwarding call
            // would throw NullReferenceException.
            if (systemInfo == null)
            {
                return "";
            }
            return systemInfo.GetCPUId();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMainHardDiskId()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            if (systemInfo == null)
            {
                return "";
            }
            return systemInfo.GetMainHardDiskId();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetWinDirectory()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            if (systemInfo == null)
            {
                return "";
            }
            return systemInfo.GetWinDirectory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSysDirectory()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            if (systemInfo == null)
            {
                return "";
            }
            return systemInfo.GetSysDirectory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CPUInfo GetCPUInfo()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            if (systemInfo == null)
            {
                // default(CPUInfo) is null for a class and zero-filled for a struct, so callers
                // should not treat it as real hardware data.
                return default(CPUInfo);
            }
            return systemInfo.GetCPUInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MemoryInfo GetMemoryInfo()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            if (systemInfo == null)
            {
                return default(MemoryInfo);
            }
            return systemInfo.GetMemoryInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SystemTimeInfo GetSystemTimeInfo()
        {
            if (systemInfo == null)
            {
                systemInfo = DALFactory.Create_SystemInfo();
            }
            if (systemInfo == null)
            {
                return default(SystemTimeInfo);
            }
            return systemInfo.GetSystemTimeInfo();
        }

        /// <summary>
        /// Assigned only while it is null, so the first non-null object from the factory serves
        /// every getter for the rest of the process.
        /// </summary>
        private static ISystemInfo systemInfo = null;
    }
}
