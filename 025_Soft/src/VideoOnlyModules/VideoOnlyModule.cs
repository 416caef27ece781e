/*
 * Initializes only the VID play SDK on the first Acquire, with the same string-table entry and
 * number the other play modules pass; OnStop is empty, so the last Release leaves it initialized.
 */
using Soft.SDK;
using Components;

namespace VideoOnlyModules
{
	internal class VideoOnlyModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			VIDSDK.VID_PlaySdk_Initialize(StringTable2.StringTable2.HdUKTelkHL(414084), 4216425249u);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VideoOnlyModule()
		{
		}
	}
}
