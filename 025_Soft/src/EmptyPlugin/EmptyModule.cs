/*
 * A provider whose initialize and release hooks are both empty, so it starts and frees no native
 * SDK.
 */
using System.Runtime.CompilerServices;
using Interlocked = System.Threading.Interlocked;
using Soft.SDK;
using Soft.Core;
using Soft.VideoBase;

namespace EmptyPlugin
{
	internal class EmptyModule : VAProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnInitialize()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnRelease()
		{
		}
	}
}
