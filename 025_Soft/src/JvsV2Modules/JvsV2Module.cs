/*
 * Follows the same lifecycle as the other JVS modules but against JVSV2SDK: it initializes with a
 * true argument on the first Acquire and releases the SDK when the count returns to zero.
 */
using Soft.SDK;
using Components;

namespace JvsV2Modules
{
	internal class JvsV2Module : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			JVSV2SDK.JVSP_InitSDK(true);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			JVSV2SDK.JVSP_ReleaseSDK();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public JvsV2Module()
		{
		}
	}
}
