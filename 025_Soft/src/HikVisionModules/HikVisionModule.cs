/*
 * Runs HikV3SDK.Init when the module gains its first reference and HikV3SDK.Terminate when the
 * last reference is released, so the SDK stays initialized only while some caller holds the
 * module.
 */
using Soft.SDK;
using Components;

namespace HikVisionModules
{
	internal class HikVisionModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			HikV3SDK.Init();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			HikV3SDK.Terminate();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public HikVisionModule()
		{
		}
	}
}
