/*
 * Creates, finds and configures Windows file shares through WMI. It uses Win32_Share to create and
 * list shares, and Win32_LogicalShareSecuritySetting, Win32_Trustee and Win32_ACE to add a user to
 * a share's access list. ShareDirectory is the one-call path: it makes sure the folder exists,
 * creates a share only if the path has none, grants Everyone access, and reports the outcome as
 * one bool. The Create overloads fill in blank text and no connection limit before calling
 * CreateShare, which also grants the local Users group full NTFS control of the folder. Lookups
 * scan every Win32_Share instance, and SharedDirectory resolves its own path through
 * FindShareObject.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

namespace Soft.Utils
{
    /// <summary>
    /// Windows文件共享与取消共享操作的方法类。
    /// </summary>
    public static class DirectoryUtil
    {
        /// <summary>
        /// Returns true only when the share is newly created and the Everyone entry is added. An
        /// already shared path, a nonzero status from either step, or any exception all return
        /// false, so callers cannot tell these cases apart.
        /// </summary>
        public static bool ShareDirectory(string localFullDirPath, string shareName)
        {
            try
            {
                if (!Directory.Exists(localFullDirPath))
                {
                    Directory.CreateDirectory(localFullDirPath);
                }

                // The wrapper looks up an existing share for this exact path lazily, when IsShared
                // is read.
                SharedDirectory folder = new SharedDirectory(localFullDirPath);

                if (!folder.IsShared)
                { //如果文件夹没有共享
                    SharedStatus rs = folder.Create(shareName);
                    if ((uint)rs == 0)
                    {
                        // This runs only after Create succeeded, because the wrapper's
                        // SetPermission looks the share up again and throws if it is absent. That
                        // throw would land in the catch below.
                        rs = folder.SetPermission("Everyone");
                        if ((uint)rs == 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }             
        }

        #region 建立共享的重载方法
        /// <summary>
        /// 指定目录建立共享
        /// </summary>
        /// <param name="path">目录位置</param>
        /// <param name="shareName">共享名</param>
        /// <returns>共享对象。</returns>
        static public SharedDirectory Create(
            String path,
            String shareName)
        {
            return Create(path, shareName, "", "");
        }
        /// <summary>
        /// 指定目录建立共享
        /// </summary>
        /// <param name="path">目录位置</param>
        /// <param name="shareName">共享名</param>
        /// <param name="description">共享的描述。</param>
        /// <returns>共享对象。</returns>
        static public SharedDirectory Create(
            String path,
            String shareName,
            String description)
        {
            return Create(path, shareName, description, "");
        }
        /// <summary>
        /// 指定目录建立共享
        /// </summary>
        /// <param name="path">目录位置</param>
        /// <param name="shareName">共享名</param>
        /// <param name="description">描述。</param>
        /// <param name="password">提供给用户的密码。</param>
        /// <returns>共享对象。</returns>
        static public SharedDirectory Create(
            String path,
            String shareName,
            String description,
            String password)
        {
            // Every shorter overload ends here with empty strings and a maximum of 0, and
            // CreateShare treats 0 as leaving MaximumAllowed unset.
            return Create(path, shareName, description, password, 0);
        }
        /// <summary>
        /// 指定目录建立共享
        /// </summary>
        /// <param name="path">目录位置</param>
        /// <param name="shareName">共享名</param>
        /// <param name="description">描述。</param>
        /// <param name="password">提供给用户的密码。</param>
        /// <param name="maximumAllowed">允许的最大共享数，默认为0。</param>
        /// <returns>共享对象。</returns>
        static public SharedDirectory Create(
            String path,
            String shareName,
            String description,
            String password,
            UInt32 maximumAllowed)
        {
            // A nonzero status yields null and discards the code. On 0, the new SharedDirectory
            // finds its WMI object by path on first use.
            SharedStatus status = CreateShare(path, shareName, description, password, maximumAllowed);
            if ((uint)status != 0)
            {
                return null;
            }
            return new SharedDirectory(path);
        }
        #endregion

        /// <summary>
        /// 获取指定名称的共享。
        /// </summary>
        /// <param name="shareName">指定的共享名称</param>
        /// <returns>共享对象。</returns>
        static public SharedDirectory GetShare(
            String shareName)
        {
            ManagementClass share = new ManagementClass("Win32_Share");
            ManagementObjectCollection col = share.GetInstances();
            foreach (ManagementObject obj in col)
            {
                // Name is compared with ordinal, case-sensitive equality, and the first match
                // wins. With no match, the method returns null.
                if (Convert.ToString(obj["Name"]) == shareName)
                {
                    // The found WMI object is attached up front, so the wrapper's properties need
                    // no second lookup by path.
                    return new SharedDirectory(obj["Path"].ToString()) { managementShare = obj };
                }
            }
            return null;
        }
        /// <summary>
        /// 获取所有共享目录。
        /// </summary>
        /// <returns>共享对象的列表。</returns>
        static public List<SharedDirectory> GetAllShares()
        {
            ManagementClass share = new ManagementClass("Win32_Share");
            ManagementObjectCollection col = share.GetInstances();
            // Count is only the initial capacity. Each instance becomes one entry with its WMI
            // object already attached.
            List<SharedDirectory> list = new List<SharedDirectory>(col.Count);
            SharedDirectory folder;
            foreach (ManagementObject obj in col)
            {
                folder = new SharedDirectory(obj["Path"].ToString());
                folder.managementShare = obj;
                list.Add(folder);
            }
            return list;
        }
        /// <summary>
        /// 指定的路径是否已被用来建立共享。
        /// </summary>
        /// <param name="path">路径位置。</param>
        /// <returns>如果已经建立返回真，否则返回假。</returns>
        static public Boolean IsShared(
            String path)
        {
            ManagementObject obj;
            return FindShareObject(path, out obj);
        }
        /// <summary>
        /// 获取指定目录的共享对象
        /// </summary>
        /// <param name="path">路径位置。</param>
        /// <param name="share">输出共享对象。</param>
        /// <returns>如果已经建立返回真，否则返回假。</returns>
        internal static Boolean FindShareObject(
            String path,
            out ManagementObject share)
        {
            share = null;
            ManagementClass cls = new ManagementClass("Win32_Share");
            ManagementObjectCollection col = cls.GetInstances();
            foreach (ManagementObject obj in col)
            {
                // Paths must match character for character, so "C:\Share" finds neither "c:\share"
                // nor "C:\Share\".
                if (obj["Path"].ToString() == path)
                {
                    share = obj;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 建立共享
        /// </summary>
        /// <param name="path">目录位置</param>
        /// <param name="shareName">共享名</param>
        /// <param name="description">共享的描述。</param>
        /// <param name="password">提供给用户的密码。</param>
        /// <param name="maximumAllowed">允许的最大共享数，默认为0。</param>
        /// <returns>共享是否成功</returns>
        internal static SharedStatus CreateShare(
            String path,
            String shareName,
            String description,
            String password,
            UInt32 maximumAllowed)
        {
            var aa = false;
            DirectoryInfo info = new DirectoryInfo(path);
            // A missing folder skips the NTFS step and goes straight to the share call, which
            // returns its own status.
            if (info.Exists)
            {
                // ContainerInherit plus ObjectInherit with PropagationFlags.None makes the rule
                // apply to the folder, its subfolders and its files.
                var inherits = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                FileSystemAccessRule fsa = new FileSystemAccessRule("Users", FileSystemRights.FullControl, inherits, PropagationFlags.None, AccessControlType.Allow);
                DirectorySecurity ds = info.GetAccessControl(AccessControlSections.All);
                // Add merges the rule into the existing access list rather than replacing it.
                // Nothing changes on disk until SetAccessControl writes the descriptor back.
                ds.ModifyAccessRule(AccessControlModification.Add, fsa, out aa);  //加载Users组对各个文件夹访问权限控制
                info.SetAccessControl(ds);
            }
            #region 建立新文件共享过程
            ManagementClass shareClass = new ManagementClass("Win32_Share");
            ManagementBaseObject inputArgs = shareClass.GetMethodParameters("Create");
            inputArgs["Name"] = shareName;
            inputArgs["Path"] = path;
            // Type 0 requests a disk-drive share.
            inputArgs["Type"] = (UInt32)0;
            inputArgs["Description"] = description;
            inputArgs["Password"] = password;
            // With 0, the MaximumAllowed argument is left out of the call.
            if (maximumAllowed > 0)
            {
                inputArgs["MaximumAllowed"] = maximumAllowed;
            }
            var obj = shareClass.InvokeMethod("Create", inputArgs, null);
            // The WMI ReturnValue is cast straight to SharedStatus, so 0 means success, as every
            // caller checks.
            return (SharedStatus)Convert.ToUInt32(obj.Properties["ReturnValue"].Value);
            #endregion
        }
        /// <summary>
        /// 指定共享目录设置匿名用户写权限 
        /// </summary>
        /// <param name="shareName">Win32_Share共享目录名称</param>
        /// <param name="user">要添加的匿名用户名</param>
        /// <returns>共享的状态。</returns>
        public static SharedStatus SetPermission(string shareName, string user)
        {
            // The share name is escaped because it sits inside single quotes in the WMI object
            // path.
            ManagementObject tableObj = new ManagementObject(string.Format("Win32_LogicalShareSecuritySetting.Name='{0}'", EscapeWql(shareName)));
            ManagementBaseObject outParams = null;
            try
            {
                // Any exception while reading the descriptor, such as no share with that name,
                // becomes UnknownFailure instead of propagating.
                outParams = tableObj.InvokeMethod("GetSecurityDescriptor",null, null);
            }
            catch
            {
                return SharedStatus.UnknownFailure;
            }
            
            SharedStatus ret = (SharedStatus)Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            //0–Success 2–Access Denied 8–Unknown failure 9–Privilege Missing 21–Invalid Parameter

            if ((uint)ret == 0)
            {
                ManagementBaseObject objSD = (ManagementBaseObject)outParams.Properties["Descriptor"].Value;
                // The existing DACL entries are copied into a list, so the new entry is appended
                // and the old ones are kept.
                ManagementBaseObject[] arrObjACE = (ManagementBaseObject[])objSD.Properties["DACL"].Value;
                List<ManagementBaseObject> acl = new List<ManagementBaseObject>(arrObjACE);

                string domain = Environment.UserDomainName;
                ManagementObject usr = GetUser(domain, user);
                // The SID comes from a Win32_UserAccount in the current user's domain when one
                // exists. Otherwise NTAccount translation supplies it, which covers built-in names
                // such as Everyone that have no account record. An unknown name throws here,
                // outside the try.
                string sid = usr != null ? (string)usr.Properties["SID"].Value : new NTAccount(user).Translate(typeof(SecurityIdentifier)).Value;

                ManagementObject win32AccObj = new ManagementObject(string.Format("Win32_SID.SID='{0}'", sid));
                // Get fetches this Win32_SID instance's properties from WMI.
                win32AccObj.Get();

                // The trustee is identified by name with a null domain.
                ManagementObject win32TrusteeObj = SetTrustee(null, user, win32AccObj);
                // default(...) passes the enum's zero value as the ACE type.
                ManagementObject win32ACEObj = Setpermission(win32TrusteeObj, default(AccessModel.AccessFlags));
                acl.Add(win32ACEObj);
                // The whole DACL is written back as the original entries plus one new entry, so
                // each call adds another entry for the user.
                objSD.Properties["DACL"].Value = acl.ToArray();
                ManagementBaseObject inputParams = tableObj.GetMethodParameters("SetSecurityDescriptor");
                inputParams["Descriptor"] =objSD;
                outParams = tableObj.InvokeMethod("SetSecurityDescriptor", inputParams, null);
                // The result is SetSecurityDescriptor's status. If reading the descriptor failed
                // instead, that earlier status is returned unchanged.
                ret = (SharedStatus)Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
                //0–Success  2–Access Denied  8–Unknown failure  9–Privilege Missing  21–Invalid Parameter

            }


            return ret;
        }


        static ManagementObject GetUser(string domain, string username)
        {
            ManagementObject result = null;
            // Both values go through EscapeWql because they sit inside quoted WQL string literals.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("select * from Win32_UserAccount where name='{0}' and domain='{1}'", EscapeWql(username), EscapeWql(domain)));
            ManagementObjectCollection col = searcher.Get();
            if (col.Count > 0)
            {
                // Only the first matching account is returned, and no match gives null.
                foreach (ManagementObject mobj in col)
                {
                    result = mobj;
                    break;
                }
            }
            return result;
        }

        private static string EscapeWql(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Backslashes are doubled before quotes are escaped, because in the other order the
            // backslash added for a quote would itself be doubled. For example, a'b becomes a\'b,
            // and a\b becomes a\\b.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        /// <summary>
        /// 设置Trustee对象信息
        /// </summary>
        /// <param name="domain">域名</param>
        /// <param name="name">用户名</param>
        /// <param name="accObj">系统用户对象</param>
        /// <returns></returns>
        private static ManagementObject SetTrustee(string domain, string name, ManagementObject accObj)
        {
            // CreateInstance gives an unsaved in-memory object, which reaches WMI only inside the
            // descriptor passed to SetSecurityDescriptor.
            ManagementObject trusteeObj = new ManagementClass("Win32_Trustee").CreateInstance();
            trusteeObj.Properties["Domain"].Value = domain;
            trusteeObj.Properties["Name"].Value = name;
            return trusteeObj;
        }
        /// <summary>
        /// 设置权限信息
        /// </summary>
        /// <param name="trusteeObj"></param>
        /// <param name="type">0:匿名写，1:匿名读写</param>
        /// <returns></returns>
        private static ManagementObject Setpermission(ManagementObject trusteeObj, AccessModel.AccessFlags type)
        {
            ManagementObject aceObj = new ManagementClass("Win32_ACE").CreateInstance();
            // The access mask is fixed and does not depend on the type argument.
            aceObj.Properties["AccessMask"].Value = 2032127u;
            aceObj.Properties["AceFlags"].Value = 0u;
            // The enum value is stored as a raw number in AceType.
            aceObj.Properties["AceType"].Value = (uint)type;
            aceObj.Properties["Trustee"].Value = trusteeObj;
            return aceObj;
        }
    }
}
