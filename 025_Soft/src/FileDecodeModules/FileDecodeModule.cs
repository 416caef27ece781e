/*
 * On the first Acquire, starts two SDKs, the file-decode one and then the VID play one, passing
 * both the same string-table entry and number; OnStop is empty, so the last Release shuts neither
 * down.
 */
using Soft.SDK;
using Components;

namespace FileDecodeModules
{
	internal class FileDecodeModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			FileDecodeSDK.Initialize(StringTable2.StringTable2.HdUKTelkHL(414084), 4216425249u);
			VIDSDK.VID_PlaySdk_Initialize(StringTable2.StringTable2.HdUKTelkHL(414084), 4216425249u);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FileDecodeModule()
		{
		}
	}
}
