/*
 * Both lifecycle hooks are empty, so Acquire and Release on this module only change its reference
 * count and started flag, touching no SDK.
 */
using Components;

namespace IdleModules
{
	internal class IdleModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IdleModule()
		{
		}
	}
}
