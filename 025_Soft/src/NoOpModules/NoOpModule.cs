/*
 * Leaves both hooks empty, so the module can be acquired and released through the base class's
 * counting without loading or initializing anything.
 */
using Components;

namespace NoOpModules
{
	internal class NoOpModule : ModuleBase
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
		public NoOpModule()
		{
		}
	}
}
