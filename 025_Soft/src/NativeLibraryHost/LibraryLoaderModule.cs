/*
 * Loads a fixed list of native loader modules from the Loaders folder by relative path and then
 * creates the CLSSDK system. Release deletes that system first and then frees each module. Each
 * step runs only when its own Strings.StringTable.I39sVA895b check passes. The handle fields carry
 * each LoadLibrary result from OnInitialize to OnRelease.
 */
using System;
using System.Runtime.CompilerServices;
using Interlocked = System.Threading.Interlocked;
using Soft.SDK;
using Soft.Core;
using Soft.VideoBase;

namespace NativeLibraryHost
{
	internal class LibraryLoaderModule : VAProvider
	{
		/// <summary>
		/// Each field holds the value returned for one loader path in OnInitialize and is passed
		/// back to FreeLibrary in OnRelease.
		/// </summary>
		private IntPtr handle_overnet = IntPtr.Zero;
		private IntPtr handle_dvr08 = IntPtr.Zero;
		private IntPtr handle_dvr160 = IntPtr.Zero;
		private IntPtr handle_glod160 = IntPtr.Zero;
		private IntPtr handle_528 = IntPtr.Zero;
		private IntPtr handle_nds = IntPtr.Zero;
		private IntPtr handle_toptt = IntPtr.Zero;
		private IntPtr handle_sunell132 = IntPtr.Zero;
		private IntPtr handle_jsxkjl = IntPtr.Zero;
		private IntPtr handle_default168 = IntPtr.Zero;
		private IntPtr handle_toptt11 = IntPtr.Zero;
		private IntPtr handle_gw = IntPtr.Zero;
		private IntPtr handle_jaws = IntPtr.Zero;
		private IntPtr handle_hebin = IntPtr.Zero;
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitialize()
		{
			// The whole load step depends on this check; when it returns false, no loader is
			// loaded and no CLSSDK system is created.
			if (Strings.StringTable.I39sVA895b(32))
			{
				handle_overnet = Win32API.LoadLibrary("Loaders\\Overnet.sdb");

				handle_dvr08 = Win32API.LoadLibrary("Loaders\\DVR08-H264.sdb");
				handle_dvr160 = Win32API.LoadLibrary("Loaders\\DVR160-H264.sdb");
				handle_glod160 = Win32API.LoadLibrary("Loaders\\Glo800-H264.sdb");
				handle_528 = Win32API.LoadLibrary("Loaders\\Ml528-H264.sdb");

				handle_nds = Win32API.LoadLibrary("Loaders\\NationalDS.sdb");
				handle_toptt = Win32API.LoadLibrary("Loaders\\Toptt.sdb");
				handle_sunell132 = Win32API.LoadLibrary("Loaders\\Sunell132.sdb");
				handle_jsxkjl = Win32API.LoadLibrary("Loaders\\jsxkjl.sdb");
				handle_default168 = Win32API.LoadLibrary("Loaders\\Dvr168.sdb");
				handle_toptt11 = Win32API.LoadLibrary("Loaders\\Toptt11.sdb");
				handle_gw = Win32API.LoadLibrary("Loaders\\gw.sdb");
				handle_jaws = Win32API.LoadLibrary("Loaders\\Jaws.sdb");
				handle_hebin = Win32API.LoadLibrary("Loaders\\NVR-RL.sdb");
				
				// The system is created after every loader call whatever each one returned, since
				// no handle is checked before this point.
				CLSSDK.TC_CreateSystem(IntPtr.Zero);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRelease()
		{
			// This check uses a different argument from the one in OnInitialize, so the load block
			// and the release block are guarded independently.
			if (Strings.StringTable.I39sVA895b(36))
			{
				// The system is deleted before any loader is freed, which reverses the order used
				// in OnInitialize.
				CLSSDK.TC_DeleteSystem();
				Win32API.FreeLibrary(handle_overnet);
				Win32API.FreeLibrary(handle_dvr08);
				Win32API.FreeLibrary(handle_dvr160);
				Win32API.FreeLibrary(handle_glod160);
				Win32API.FreeLibrary(handle_528);

				Win32API.FreeLibrary(handle_nds);
				Win32API.FreeLibrary(handle_toptt);
				Win32API.FreeLibrary(handle_sunell132);
				Win32API.FreeLibrary(handle_jsxkjl);
				Win32API.FreeLibrary(handle_default168);
				Win32API.FreeLibrary(handle_toptt11);
				Win32API.FreeLibrary(handle_gw);
				Win32API.FreeLibrary(handle_jaws);
				Win32API.FreeLibrary(handle_hebin);

				
			}
		}
	}
}
