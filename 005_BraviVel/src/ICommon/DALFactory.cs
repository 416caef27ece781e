/*
 * Builds implementation objects by reflection: each Create_ method joins an Interop assembly name
 * with a type-name suffix, and CreateObject loads that assembly, instantiates the type and stores
 * it through DataCache under the type name. Several Create_ methods attach an AssemblyResolve
 * handler that serves assembly bytes from DLLCache and detach it as soon as CreateObject returns.
 * Callers cast the result to their interface, so a failed load reaches them as null.
 */
using System;
using System.Collections;
using System.Management;

namespace ICommon
{
    public sealed class DALFactory
    {
        /// <summary>
        /// Maps Interop.DLLCmm keys to assembly images held as byte arrays; it must be filled
        /// before any Create_ method whose resolve handler reads it runs.
        /// </summary>
        public static Hashtable DLLCache;
        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="assemblyPath">The assembly path.</param>
        /// <param name="classNamespace">The class namespace.</param>
        /// <returns></returns>
        public static object CreateObject(string assemblyPath, string classNamespace)
        {
            // A non-null cache entry skips loading entirely and is returned as is.
            object objType = DataCache.GetCache(classNamespace);//从缓存读取
            if (objType == null)
            {
                // Any exception from loading or instantiating is swallowed and leaves objType
                // null; CreateInstance also returns null when the type name is not found in the
                // assembly.
                try
                {
                    System.Reflection.Assembly asm = System.Reflection.Assembly.Load(assemblyPath);

                    objType = asm.CreateInstance(classNamespace);//创建类的实例 
                    DataCache.SetCache(classNamespace, objType);// 写入缓存
                }
                catch
                { }
            }
            return objType;
        }

        /// <summary>
        /// Ignores args.Name, so every assembly the runtime cannot resolve while this handler is
        /// attached is answered with this one image.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve1(object sender, ResolveEventArgs args)
        {
            object o = DLLCache[Interop.DLLCmm.DLLLOG];
            return System.Reflection.Assembly.Load((byte[])o);
        }

        /// <summary>
        /// Reads the DLLWIN entry instead; Create_Win32API, Create_PingNet and Create_SystemInfo
        /// all attach this handler.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve3(object sender, ResolveEventArgs args)
        {
            object o = DLLCache[Interop.DLLCmm.DLLWIN];
            return System.Reflection.Assembly.Load((byte[])o);
        }

        public static ILogPrinter Create_LogPrinter()
        {
            // Attaching only around CreateObject limits the byte-array fallback to this one load;
            // removing it with a new delegate works because delegates to the same static method
            // compare equal.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve1);

            string path = Interop.DLLCmm.DLLLPath;
            string classPath = path + Interop.ICommonCmm.m1; //命名空间
            
            Object o = CreateObject(path, classPath);

            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve1);
            
            // Null passes through the cast, but an object that does not implement ILogPrinter
            // throws InvalidCastException here.
            return (ILogPrinter)o;
        }


        /// <summary>
        /// Like Create_UserMethod, Create_CHSPinYin and Create_EnvironmentDetect, this attaches no
        /// resolve handler, so its load depends on normal assembly probing.
        /// </summary>
        public static ISerializer Create_Serializer()
        {
            string path = Interop.DLLCmm.DLLSPath;
            string classPath = path + Interop.ICommonCmm.m2; //命名空间
            Object o = CreateObject(path, classPath);

            return (ISerializer)o;
        }

        public static IWin32API Create_Win32API()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve3);

            string path = Interop.DLLCmm.DLLWPath;
            string classPath = path + Interop.ICommonCmm.m5; //命名空间
            
            Object o = CreateObject(path, classPath);

            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve3);
            
            return (IWin32API)o;
        }

        public static IPingNet Create_PingNet()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve3);


            string path = Interop.DLLCmm.DLLPPath;
            string classPath = path + Interop.ICommonCmm.m7; //命名空间
            
            Object o = CreateObject(path, classPath);

            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve3);
            
            return (IPingNet)o;
        }

        public static ISystemInfo Create_SystemInfo()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve3);


            string path = Interop.DLLCmm.DLLSPath2;
            string classPath = path + Interop.ICommonCmm.m9; //命名空间
            
            Object o = CreateObject(path, classPath);

            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve3);

            return (ISystemInfo)o;
        }

        public static IUserMethod Create_UserMethod()
        {
            string path = Interop.DLLCmm.DLLUSPath;
            string classPath = path + Interop.ICommonCmm.m10; //命名空间
            Object o = CreateObject(path, classPath);

            return (IUserMethod)o;
        }


        public static ICHSPinYin Create_CHSPinYin () {

            string path = Interop.DLLCmm.DLLCHPath;
            string classPath = path + Interop.ICommonCmm.m11; //命名空间
            Object o = CreateObject(path, classPath);
            return (ICHSPinYin)o;
        }

        public static IEnvironmentDetect Create_EnvironmentDetect()
        {
            string path = Interop.DLLCmm.DLLVIPath;
            string classPath = path + Interop.ICommonCmm.m12; //命名空间
            Object o = CreateObject(path, classPath);

            return (IEnvironmentDetect)o;
        }

    }
}
