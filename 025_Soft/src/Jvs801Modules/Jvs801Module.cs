/*
 * Initializes JVS801SDK with a true argument on the first Acquire and releases it on the last
 * Release; repeated acquires in between share one SDK initialization.
 */
using Soft.SDK;
using Components;

namespace Jvs801Modules
{
	internal class Jvs801Module : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			JVS801SDK.JVSP_InitSDK(true);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			JVS801SDK.JVSP_ReleaseSDK();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Jvs801Module()
		{
		}
	}
}
