/*
 * Ties the LMSDK DirectX layer to the shared reference count: the first Acquire initializes it
 * with a zero handle, and the last Release frees it.
 */
using System;
using Soft.SDK;
using Components;

namespace DirectXModules
{
	internal class DirectXModule : ModuleBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			LMSDK.LM_InitDirectX(IntPtr.Zero);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			LMSDK.LM_ReleaseDirectX();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DirectXModule()
		{
		}
	}
}
