/*
 * Ties the HikV3SDK lifetime to this provider: OnInitialize calls Init and OnRelease later calls
 * the matching Terminate.
 */
using System.Runtime.CompilerServices;
using Interlocked = System.Threading.Interlocked;
using Soft.SDK;
using Soft.Core;
using Soft.VideoBase;

namespace HikVisionPlugin
{
	internal class HikSdkModule : VAProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitialize()
		{
			HikV3SDK.Init();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRelease()
		{
			HikV3SDK.Terminate();
		}
	}
}
