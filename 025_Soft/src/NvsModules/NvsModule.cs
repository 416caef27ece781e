/*
 * Starts NVSSDK with NVS_Init on the first Acquire and shuts it down with NVS_Fini when the last
 * Release brings the count back to zero.
 */
using Soft.SDK;
using Components;

namespace NvsModules
{
	internal class NvsModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			NVSSDK.NVS_Init();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			NVSSDK.NVS_Fini();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NvsModule()
		{
		}
	}
}
