/*
 * Reference-counts shared per-type modules: GetOrCreate builds or reuses one instance per type,
 * Acquire runs the subclass's OnStart on the first reference, and Release runs OnStop when the
 * count falls back to zero. For example, two Acquire calls start the module with a count of 2, two
 * Release calls bring it to 0 and stop it, and a later Acquire starts it again.
 */
using System;

namespace Components
{
	internal class ModuleBase : IDisposable
	{
		private static readonly ModuleBase instance;

		private static readonly WeakCollections.TypeHandleCache<RuntimeTypeHandle, ModuleBase> cache;

		private volatile bool disposed;

		private volatile bool started;

		private volatile int refCount;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ModuleBase()
		{
			instance = new ModuleBase();
			cache = new WeakCollections.TypeHandleCache<RuntimeTypeHandle, ModuleBase>();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal static ModuleBase GetInstance()
		{
			return instance;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static ModuleBase GetOrCreate(Type type)
		{
			// The first check skips the lock on a hit, and the check under the lock makes sure
			// racing callers create only one instance per type.
			ModuleBase result = cache[type.TypeHandle];
			if (result == null)
			{
				lock (cache)
				{
					result = cache[type.TypeHandle];
					if (result == null)
					{
						// The true argument allows a non-public constructor; the cast throws if
						// the type is not a ModuleBase.
						result = (ModuleBase)Activator.CreateInstance(type, true);
						cache.Add(type.TypeHandle, result);
					}
				}
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected ModuleBase()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		~ModuleBase()
		{
			Dispose(false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Acquire()
		{
			if (!started)
			{
				// started is set only after OnStart returns, so if OnStart throws, the count is
				// unchanged and the next Acquire retries it.
				OnStart();
				started = true;
			}
			refCount++;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Release()
		{
			if (started)
			{
				refCount--;
				if (refCount == 0)
				{
					OnStop();
					started = false;
				}
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnStart()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnStop()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// This is set before Release, so later Dispose or finalizer calls drop no further
				// reference.
				disposed = true;
				Release();
			}
		}
	}
}
