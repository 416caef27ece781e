/*
 * Initializes the VID play SDK in OnInitialize with an empty string and a fixed numeric argument;
 * OnRelease makes no matching release call.
 */
using System.Runtime.CompilerServices;
using Interlocked = System.Threading.Interlocked;
using Soft.SDK;
using Soft.Core;
using Soft.VideoBase;

namespace VideoPlaySdkPlugin
{
	internal class VideoPlaySdkModule : VAProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitialize()
		{
			VIDSDK.VID_PlaySdk_Initialize("", 0xfb518b21);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRelease()
		{

		}
	}
}
