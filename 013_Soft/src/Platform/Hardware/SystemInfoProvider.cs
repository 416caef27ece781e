using System.Runtime.InteropServices;
using System.Text;
using Soft.Core;
using System.Management;


namespace Platform.Hardware
{
	/// <summary>
	/// Class exposing local machine information -- obtained through WMI and unmanaged code where appropriate -- as static methods.
	/// </summary>
    internal class SystemInfoProvider
	{		
		#region Constants
		/// <summary>
		/// One constant sizes both the StringBuilder and the length handed to the native call, so
		/// the two always agree. The buffer holds at most 127 characters plus the terminating null.
		/// </summary>
		private const int BufferLength = 128;
		#endregion //#Constants
		#region ExternMethods
		/// <summary>
		/// Retrieves the path of the Windows directory. This is typically "C:\Windows"
		/// </summary>
		/// <param name="buffer">The buffer that receives the path.</param>
		/// <param name="size">The size of the buffer.</param>
		[DllImport("kernel32", EntryPoint = "GetWindowsDirectory")]
		private static extern void GetWindowsDirectory(System.Text.StringBuilder buffer, int size);
		
		/// <summary>
		/// Retrieves the path of the system directory. This is typically 'C:\Windows\System32'
		/// </summary>
		/// <param name="buffer">The buffer that receives the path.</param>
		/// <param name="size">The size of the buffer.</param>
		[DllImport("kernel32", EntryPoint = "GetSystemDirectory")]
		private static extern void GetSystemDirectory(System.Text.StringBuilder buffer, int size);
		
		/// <summary>
		/// The unmanaged GetSystemInfo function.
		/// </summary>
		/// <param name="info">The structure that receives the information.</param>
		[DllImport("kernel32", EntryPoint = "GetSystemInfo")]
		private static extern void GetSystemInfo(ref Soft.Core.CPUInfo info);
		
		/// <summary>
		/// The unmanaged GlobalMemoryStatus function.
		/// </summary>
		/// <param name="info">The structure that receives the information.</param>
		[DllImport("kernel32", EntryPoint = "GlobalMemoryStatus")]
		private static extern void GlobalMemoryStatus(ref Soft.Core.MemoryInfo info);
		
		/// <summary>
		/// The unmanaged GetSystemTime function.
		/// </summary>
		/// <param name="info">The structure that receives the information.</param>
		[DllImport("kernel32", EntryPoint = "GetSystemTime")]
		private static extern void GetSystemTime(ref Soft.Core.SystemTimeInfo info);
		#endregion //#ExternMethods
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the SystemInfoProvider class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SystemInfoProvider()
		{
		}
		#endregion //#Constructor
		#region Methods
		
		/// <summary>
		/// Returns a property value of the first instance of a WMI class.
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetFirstWmiInstanceValue() {
			// Only the first instance from the class enumeration is read, because the loop breaks
			// after it. With no instances the method returns null.
			System.Management.ManagementClass managementClass = new System.Management.ManagementClass(StringTable.Strings.Get(23654));
			ManagementObjectCollection instances = managementClass.GetInstances();
			string result = null;
			foreach (ManagementObject instance in instances) {
				// If the property value is null, ToString throws NullReferenceException here
				// instead of the method returning null.
				result = instance.Properties[StringTable.Strings.Get(23688)].Value.ToString();
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Returns a property value of the first object found by a WMI query.
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetFirstWmiQueryValue() {
			// Same first-match rule as GetFirstWmiInstanceValue: later results are ignored, and an
			// empty result set yields null.
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringTable.Strings.Get(23714));
			string result = null;
			foreach (ManagementObject instance in searcher.Get()) {
				// Trim strips leading and trailing whitespace from the value before it is
				// returned.
				result = instance[StringTable.Strings.Get(23784)].ToString().Trim();
				break;
			}
			return result;
		}


		
		/// <summary>
		/// Returns the local Windows directory path. This is typically "C:\Windows".
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ReadWindowsDirectory() {
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(BufferLength);
			GetWindowsDirectory(buffer, BufferLength);
			return buffer.ToString();
		}
		
		/// <summary>
		/// Retrieves the path of the operating system system directory. This is typically 'C:\Windows\System32'
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ReadSystemDirectory() {
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(BufferLength);
			GetSystemDirectory(buffer, BufferLength);
			return buffer.ToString();
		}
		
		/// <summary>
		/// Gets a <code>SYSTEM_INFO</code> structure for the operating system.
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Soft.Core.CPUInfo ReadCpuInfo() {
			Soft.Core.CPUInfo info;
			// C# requires the struct to be definitely assigned before it is passed by ref, so it
			// starts zeroed and the native call overwrites its fields.
			info = default(Soft.Core.CPUInfo);
			GetSystemInfo(ref info);
			return info;
		}
		
		/// <summary>
		/// Gets a <code>GlobalMemoryStatus</code> structure for the Windows operating system.
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Soft.Core.MemoryInfo ReadMemoryInfo() {
			Soft.Core.MemoryInfo info;
			// Zeroed first for the same reason as in ReadCpuInfo. GlobalMemoryStatus fills the
			// structure in place, and the struct is returned by value.
			info = default(Soft.Core.MemoryInfo);
			GlobalMemoryStatus(ref info);
			return info;
		}
		
		/// <summary>
		/// Retrieves the current system date and time, expressed in Coordinated Universal Time (UTC).
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Soft.Core.SystemTimeInfo ReadSystemTime() {
			Soft.Core.SystemTimeInfo info;
			// The fields are UTC, not local time, so convert them before comparing with local
			// clock values.
			info = default(Soft.Core.SystemTimeInfo);
			GetSystemTime(ref info);
			return info;
		}

		#endregion //#Methods
	}
}
