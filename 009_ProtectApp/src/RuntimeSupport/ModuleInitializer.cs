/*
 * Defines an internal class whose Initialize method, instance constructor and static constructor
 * all have empty bodies, each marked NoInlining so the JIT keeps them as real calls.
 */
using System.Runtime.CompilerServices;
namespace RuntimeSupport
{
    internal class ModuleInitializer
    {
        #region 字段
        private static bool initialized;
        #endregion

        #region 构造器
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleInitializer() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleInitializer() { }
        #endregion
    }
}
