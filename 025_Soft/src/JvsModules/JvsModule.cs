/*
 * Calls JVSSDK.JVSP_InitSDK, with no argument, on the first reference and JVSP_ReleaseSDK once the
 * reference count drops back to zero.
 */
using Soft.SDK;
using Components;

namespace JvsModules
{
	internal class JvsModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			JVSSDK.JVSP_InitSDK();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			JVSSDK.JVSP_ReleaseSDK();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public JvsModule()
		{
		}
	}
}
