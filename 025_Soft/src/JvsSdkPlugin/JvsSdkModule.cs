/*
 * Binds the JVS SDK to the provider lifecycle: OnInitialize starts it with JVSP_InitSDK(true) and
 * OnRelease tears it down with JVSP_ReleaseSDK.
 */
using System.Runtime.CompilerServices;
using Interlocked = System.Threading.Interlocked;
using Soft.SDK;
using Soft.Core;
using Soft.VideoBase;

namespace JvsSdkPlugin
{
	internal class JvsSdkModule : VAProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitialize()
		{
			JVSV2SDK.JVSP_InitSDK(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRelease()
		{
			JVSV2SDK.JVSP_ReleaseSDK();
		}
	}
}
