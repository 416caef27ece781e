/*
 * Builds objects and types from names through reflection. A full type name is formed from the
 * namespace, or from the assembly name when the two match, plus the class name. It is resolved
 * with Type.GetType against the given assembly and instantiated through that type's assembly. The
 * shorter overloads pass the assembly name as the namespace, and GetObjType creates an instance
 * only to read its type. Every failure returns null instead of throwing.
 */
using System;
using System.Reflection;


namespace BraviVel.Model.Common
{
    /// <summary>
    /// 反射创建对象工具类
    /// </summary>
    public static class CreatorCom
    {
        /// <summary>
        /// 根据反射创建对象
        /// </summary>
        /// <param name="assemlyName"></param>
        /// <param name="namespaceName"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public static object CreateObject(string assemlyName, string namespaceName, string className)
        {
            if (string.IsNullOrEmpty(assemlyName) || string.IsNullOrEmpty(className))
            {
                return null;
            }
            string typeStr;
            if (assemlyName == namespaceName)
            {
                typeStr = string.Format("{0}.{1}", assemlyName, className);
            }
            else
            {
                // For example, assembly "Foo", namespace "Foo.Bar" and class "Baz" give
                // "Foo.Bar.Baz".
                typeStr = string.Format("{0}.{1}", namespaceName, className);
            }
            try
            {
                // The assembly-qualified name, such as "Foo.Bar.Baz,Foo", lets Type.GetType load
                // the named assembly. If the type is not found, GetType returns null, GetAssembly
                // then throws, and the catch returns null. CreateInstance uses the type's public
                // parameterless constructor.
                return Assembly.GetAssembly(Type.GetType(string.Format("{0},{1}", typeStr, assemlyName))).CreateInstance(typeStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据反射创建对象        
        /// </summary>
        /// <param name="assemlyName"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public static object CreateObject(string assemlyName, string className)
        {
            // Assumes the class sits in a namespace named exactly like its assembly.
            return CreateObject(assemlyName, assemlyName, className);
        }

        /// <summary>
        /// 根据反射创建对象,带参数
        /// </summary>
        /// <param name="assemlyName"></param>
        /// <param name="namespaceName"></param>
        /// <param name="className"></param>
        /// <param name="parameters">参数</param>
        /// <returns></returns>
        public static object CreateObjectByParam(string assemlyName, string namespaceName, string className, Object[] parameters)
        {
            if (string.IsNullOrEmpty(assemlyName) || string.IsNullOrEmpty(className))
            {
                return null;
            }
            string typeStr;

            if (assemlyName == namespaceName)
            {
                typeStr = string.Format("{0}.{1}", assemlyName, className);
            }
            else
            {
                typeStr = string.Format("{0}.{1}", namespaceName, className);
            }
            try
            {
                // The class name lookup ignores case, and the constructor is chosen to match the
                // argument array. If no constructor fits, the call throws and the method returns
                // null.
                return Assembly.GetAssembly(Type.GetType(typeStr + "," + assemlyName)).CreateInstance(typeStr, true, BindingFlags.Default, null, parameters, null, null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据反射创建对象,带参数
        /// </summary>
        /// <param name="assemlyName"></param>
        /// <param name="className"></param>
        /// <param name="parameters">参数</param>
        /// <returns></returns>
        public static object CreateObjectByParam(string assemlyName, string className, Object[] parameters)
        {
            return CreateObjectByParam(assemlyName, assemlyName, className, parameters);
        }

        /// <summary>
        /// 根据反射获取对象类型
        /// </summary>
        /// <param name="assemlyName"></param>
        /// <param name="namespaceName"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public static Type GetObjType(string assemlyName, string namespaceName, string className)
        {
            // The type is obtained by building an instance, so the class's parameterless
            // constructor runs as a side effect, and any creation failure gives null.
            object obj = CreateObject(assemlyName, namespaceName, className);
            if (obj != null)
            {
                return obj.GetType();
            }
            return null;
        }

        /// <summary>
        /// 根据反射获取对象类型
        /// </summary>
        /// <param name="assemlyName"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public static Type GetObjType(string assemlyName, string className)
        {
            return GetObjType(assemlyName, assemlyName, className);
        }
    }
}
