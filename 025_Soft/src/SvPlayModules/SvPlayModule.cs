/*
 * Initializes SvSDK's play SDK on the first Acquire; with no OnStop override, the inherited empty
 * one runs, so the last Release shuts nothing down.
 */
using Soft.SDK;
using Components;

namespace SvPlayModules
{
	internal class SvPlayModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			SvSDK.SV_PlaySdk_Initialize(StringTable2.StringTable2.HdUKTelkHL(414084), 4216425249u);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SvPlayModule()
		{
		}
	}
}
