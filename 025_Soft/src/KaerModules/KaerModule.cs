/*
 * Initializes KaerSDK with argument 0 when the first reference is taken and calls KE_Free when the
 * last is released, pairing each start with one free.
 */
using Soft.SDK;
using Components;

namespace KaerModules
{
	internal class KaerModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			KaerSDK.KE_Initial(0);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			KaerSDK.KE_Free();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KaerModule()
		{
		}
	}
}
