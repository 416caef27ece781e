/*
 * Calls VID_PlaySdk_Initialize on the first Acquire; it inherits the base class's empty OnStop, so
 * dropping the last reference does not undo it.
 */
using Soft.SDK;
using Components;

namespace VideoPlayModules
{
	internal class VideoPlayModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			VIDSDK.VID_PlaySdk_Initialize(StringTable2.StringTable2.HdUKTelkHL(414084), 4216425249u);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VideoPlayModule()
		{
		}
	}
}
