/*
 * Calls MbfSDK.NET_POSAPLAY_Init when the first reference is taken and NET_POSAPLAY_Cleanup when
 * the last one is released, so repeated acquires share one SDK initialization.
 */
using Soft.SDK;
using Components;

namespace PosPlayModules
{
	internal class PosPlayModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			MbfSDK.NET_POSAPLAY_Init();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			MbfSDK.NET_POSAPLAY_Cleanup();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PosPlayModule()
		{
		}
	}
}
