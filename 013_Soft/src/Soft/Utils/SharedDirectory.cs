/*
 * Wraps a directory path and lazily binds it to the Win32_Share object for that path, exposing the
 * share's settings plus create, permission and delete operations. The first read of ShareObject
 * asks DirectoryUtil.FindShareObject for a share with the exact path and caches the result in
 * managementShare. While nothing is found, the lookup repeats on every access. Most getters,
 * SetPermission and Delete call Sanity first, which throws when no share exists, and then read the
 * cached object directly.
 */
using System;
using System.Management;

namespace Soft.Utils
{
    public class SharedDirectory: IDisposable
    {
        /// <summary>
        /// The path this wrapper was built for. Lookups use it verbatim, and Path falls back to it
        /// until a share is loaded.
        /// </summary>
        protected string OriginalPath;

        /// <summary>
        /// The cached WMI share. GetShare and GetAllShares set it directly to skip the lookup, and
        /// Delete clears it on success.
        /// </summary>
        internal ManagementObject managementShare;

        public SharedDirectory(string path)
        {
            OriginalPath = path;
        }
        /// <summary>
        /// 当前共享对象环境
        /// </summary>
        protected ManagementObject ShareObject
        {
            get
            {
                // Once a share is found it stays cached and is never refreshed, so changes made
                // outside this object are not seen.
                if (null == managementShare)
                {
                    LoadShareObject();
                }
                return managementShare;
            }
        }
        /// <summary>
        /// 模式掩码。
        /// </summary>
        public UInt32 AccessMask
        {
            get
            {
                // Sanity either fills managementShare or throws, which is why the following line
                // reads the field without a null check.
                Sanity();
                return Convert.ToUInt32(managementShare["AccessMask"]);
            }
        }
        /// <summary>
        /// 是否允许最大连接数。
        /// </summary>
        public Boolean AllowMaximum
        {
            get
            {
                Sanity();
                return Convert.ToBoolean(managementShare["AllowMaximum"]);
            }
        }
        /// <summary>
        /// 描述。
        /// </summary>
        public String Description
        {
            get
            {
                Sanity();
                return Convert.ToString(managementShare["Description"]);
            }
        }

        /// <summary>
        /// 允许的最大连接数
        /// </summary>
        public UInt32 MaximumAllowed
        {
            get
            {
                Sanity();
                return Convert.ToUInt32(managementShare["MaximumAllowed"]);
            }
        }

        /// <summary>
        /// 共享名。
        /// </summary>
        public String Name
        {
            get
            {
                Sanity();
                return Convert.ToString(managementShare["Name"]);
            }
        }

        /// <summary>
        /// 共享目录
        /// </summary>
        public String Path
        {
            get
            {
                // This reads the field rather than ShareObject, so it never triggers a lookup or
                // throws. Before loading, it returns the constructor's path.
                if (null == managementShare)
                {
                    return OriginalPath;
                }
                return Convert.ToString(managementShare["Path"]);
            }
        }

        /// <summary>
        /// 共享的类型。
        /// </summary>
        protected ShareType Type
        {
            get
            {
                Sanity();
                return (ShareType)Convert.ToUInt32(managementShare["Type"]);
            }
        }
        /// <summary>
        /// 指定的目录是否已经建立共享。
        /// </summary>
        virtual public Boolean IsShared
        {
            get
            {
                // Reading this triggers the lookup, and it stays true once a share is cached.
                return !(null == ShareObject);
            }
        }
        /// <summary>
        /// 检测共享对象是否存在
        /// </summary>
        private void Sanity()
        {
            if (null == ShareObject)
            {
                throw new Exception("The specified shared directory does not exists");
            }
        }
        /// <summary>
        /// 获取共享对象
        /// </summary>
        private void LoadShareObject()
        {
            ManagementObject localShare;
            if (DirectoryUtil.FindShareObject(OriginalPath, out localShare))
            {
                managementShare = localShare;
            }
        }
        /// <summary>
        /// 指定目录建立共享目录
        /// </summary>
        /// <param name="shareName">共享名称</param>
        /// <returns>共享的状态。</returns>
        virtual public SharedStatus Create(
            String shareName)
        {
            // This creates the share but does not load it; the next ShareObject access finds it by
            // path.
            return DirectoryUtil.CreateShare(OriginalPath, shareName, "", "", 0);
        }
        /// <summary>
        /// 设置匿名用户权限 
        /// </summary>
        /// <param name="user">要添加的匿名用户名</param>
        /// <returns>共享的状态。</returns>
        virtual public SharedStatus SetPermission(
            String user)
        {
            Sanity();
            // The share's WMI name, not the path, addresses its security setting.
            return DirectoryUtil.SetPermission(Name, user);
        }
        /// <summary>
        /// 关闭指定的目录共享。
        /// </summary>
        /// <returns>共享的状态。</returns>
        virtual public SharedStatus Delete()
        {
            Sanity();
            Object obj = managementShare.InvokeMethod("Delete", null);
            // This overload of InvokeMethod returns the WMI ReturnValue, which is converted to a
            // status here.
            SharedStatus st = (SharedStatus)Convert.ToUInt32(obj);
            if ((uint)st == 0)
            {
                // Clearing the cache makes IsShared look the path up again, so it becomes false
                // unless another share uses that path.
                managementShare = null;
            }
            return st;
        }

        public void Dispose()
        {
            if (null != managementShare)
            {
                // Only a cached object is released, so a wrapper that never found a share has
                // nothing to free.
                managementShare.Dispose();
            }
        }
    }
}
