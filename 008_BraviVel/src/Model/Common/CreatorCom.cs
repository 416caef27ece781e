/*
 * Creates objects and looks up types by name through reflection, building a full type name from
 * assembly, namespace and class names. The overloads that take two names reuse the assembly name
 * as the namespace. GetObjType builds an instance and reads its type. Any failure to resolve or
 * construct the type yields null rather than an exception.
 */
using System;
using System.Reflection;

namespace BraviVel.Model.Common
{
 /// <summary>
 /// 创建类实例
 /// </summary>
 public static class CreatorCom
 {
  /// <summary>
  /// 创建类实例
  /// </summary>
  /// <param name="assemlyName"></param>
  /// <param name="namespaceName"></param>
  /// <param name="className"></param>
  /// <returns></returns>
  public static object CreateObject(string assemlyName, string namespaceName, string className)
  {
   // A null or empty namespace is not rejected here; it produces a name such as ".Bar" that does
   // not resolve, so the call returns null.
   if (string.IsNullOrEmpty(assemlyName) || string.IsNullOrEmpty(className))
   {
    return null;
   }
   string fullClassName;
   if (assemlyName == namespaceName)//如果程序集名等于命名空间名，不用拼命名空间
   {
    fullClassName = string.Format(@"{0}.{1}", assemlyName, className);
   }
   else
   {
    fullClassName = string.Format(@"{0}.{1}", namespaceName, className);
   }

   try
   {
    // Type.GetType receives an assembly-qualified name, for example "Foo.Bar,Foo" for ("Foo",
    // "Foo", "Bar"). If the type is not found, GetType returns null, GetAssembly then throws, and
    // the catch returns null. CreateInstance with only a name uses the public parameterless
    // constructor.
    return Assembly.GetAssembly(Type.GetType(string.Format(@"{0},{1}", fullClassName, assemlyName))).CreateInstance(fullClassName);
   }
   catch (Exception)
   {
    return null;
   }
  }

  /// <summary>
  /// 创建类实例
  /// </summary>
  /// <param name="assemlyName"></param>
  /// <param name="className"></param>
  /// <returns></returns>
  public static object CreateObject(string assemlyName, string className)
  {
   // Uses the assembly name as the namespace, so the class is looked up as Assembly.Class.
   return CreateObject(assemlyName, assemlyName, className);
  }

  /// <summary>
  /// 创建类实例
  /// </summary>
  /// <param name="assemlyName"></param>
  /// <param name="namespaceName"></param>
  /// <param name="className"></param>
  /// <param name="parameters"></param>
  /// <returns></returns>
  public static object CreateObjectByParam(string assemlyName, string namespaceName, string className, object[] parameters)
  {
   if (string.IsNullOrEmpty(assemlyName) || string.IsNullOrEmpty(className))
   {
    return null;
   }
   string fullClassName;
   if (assemlyName == namespaceName)//如果程序集名等于命名空间名，不用拼命名空间
   {
    fullClassName = string.Format(@"{0}.{1}", assemlyName, className);
   }
   else
   {
    fullClassName = string.Format(@"{0}.{1}", namespaceName, className);
   }

   try
   {
    // The parameters array selects the constructor whose signature matches the argument types. If
    // no constructor matches, an exception is thrown and caught below, giving null.
    return Assembly.GetAssembly(Type.GetType(fullClassName + "," + assemlyName)).CreateInstance(fullClassName, true,
                                                                                                BindingFlags.Default, null,
                                                                                                parameters, null, null);
   }
   catch (Exception)
   {
    return null;
   }
  }

  /// <summary>
  /// 创建类实例
  /// </summary>
  /// <param name="assemlyName"></param>
  /// <param name="className"></param>
  /// <param name="parameters"></param>
  /// <returns></returns>
  public static object CreateObjectByParam(string assemlyName, string className, object[] parameters)
  {
   // Uses the assembly name as the namespace, as the two-name CreateObject does.
   return CreateObjectByParam(assemlyName, assemlyName, className, parameters);
  }

  /// <summary>
  /// 获取类型
  /// </summary>
  /// <param name="assemlyName"></param>
  /// <param name="namespaceName"></param>
  /// <param name="className"></param>
  /// <returns></returns>
  public static Type GetObjType(string assemlyName, string namespaceName, string className)
  {
   // Constructs an instance just to read its type. The class therefore needs a public
   // parameterless constructor, its constructor runs with any side effects, and any failure
   // returns null.
   var o = CreateObject(assemlyName, namespaceName, className);
   if (o != null)
   {
    return o.GetType();
   }
   return null;
  }

  /// <summary>
  /// 获取类型
  /// </summary>
  /// <param name="assemlyName"></param>
  /// <param name="className"></param>
  /// <returns></returns>
  public static Type GetObjType(string assemlyName, string className)
  {
   // Uses the assembly name as the namespace.
   return GetObjType(assemlyName, assemlyName, className);
  }
 }
}
