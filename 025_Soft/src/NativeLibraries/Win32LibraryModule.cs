/*
 * Loads fourteen native libraries on the first Acquire and then creates the CLSSDK system; on the
 * last Release it deletes that system and frees the libraries. The handles are kept in fields so
 * that OnStop frees exactly the handles OnStart loaded. Each library name comes from a fixed
 * string-table key.
 */
using System;
using Soft.Core;
using Soft.SDK;
using Components;

namespace NativeLibraries
{
	internal class Win32LibraryModule : ModuleBase
	{
		/// <summary>
		/// Holds the handle from the matching LoadLibrary call in OnStart; it is zero until then,
		/// and Win32 LoadLibrary also returns zero when a load fails.
		/// </summary>
		private IntPtr library1Handle;

		private IntPtr library2Handle;

		private IntPtr library3Handle;

		private IntPtr library4Handle;

		private IntPtr library5Handle;

		private IntPtr library6Handle;

		private IntPtr library7Handle;

		private IntPtr library8Handle;

		private IntPtr library9Handle;

		private IntPtr library10Handle;

		private IntPtr library11Handle;

		private IntPtr library12Handle;

		private IntPtr library13Handle;

		private IntPtr library14Handle;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStart()
		{
			library1Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413458));
			library2Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413502));
			library3Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413546));
			library4Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413590));
			library5Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413632));
			library6Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413670));
			library7Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413714));
			library8Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413764));
			library9Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413808));
			library10Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413858));
			library11Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413908));
			library12Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(413948));
			library13Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(414002));
			library14Handle = Win32API.LoadLibrary(StringTable2.StringTable2.HdUKTelkHL(414042));
			// Runs after all fourteen loads have been attempted, so any library that loaded is
			// already present when the system is created.
			CLSSDK.TC_CreateSystem(IntPtr.Zero);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnStop()
		{
			// The system is deleted before any FreeLibrary call, reversing OnStart's order so it
			// is gone before the libraries loaded ahead of it are released.
			CLSSDK.TC_DeleteSystem();
			Win32API.FreeLibrary(library1Handle);
			Win32API.FreeLibrary(library2Handle);
			Win32API.FreeLibrary(library3Handle);
			Win32API.FreeLibrary(library4Handle);
			Win32API.FreeLibrary(library5Handle);
			Win32API.FreeLibrary(library6Handle);
			Win32API.FreeLibrary(library7Handle);
			Win32API.FreeLibrary(library8Handle);
			Win32API.FreeLibrary(library9Handle);
			Win32API.FreeLibrary(library10Handle);
			Win32API.FreeLibrary(library11Handle);
			Win32API.FreeLibrary(library12Handle);
			Win32API.FreeLibrary(library13Handle);
			Win32API.FreeLibrary(library14Handle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Win32LibraryModule()
		{
			// All handles start at zero. OnStart overwrites them, and since it runs only while the
			// module is stopped, each set of handles is freed by one OnStop before the next load.
			library1Handle = IntPtr.Zero;
			library2Handle = IntPtr.Zero;
			library3Handle = IntPtr.Zero;
			library4Handle = IntPtr.Zero;
			library5Handle = IntPtr.Zero;
			library6Handle = IntPtr.Zero;
			library7Handle = IntPtr.Zero;
			library8Handle = IntPtr.Zero;
			library9Handle = IntPtr.Zero;
			library10Handle = IntPtr.Zero;
			library11Handle = IntPtr.Zero;
			library12Handle = IntPtr.Zero;
			library13Handle = IntPtr.Zero;
			library14Handle = IntPtr.Zero;
		}
	}
}
