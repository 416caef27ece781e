/*
 * Shares local folders over the network through the WMI Win32_Share class and grants a user access
 * to the share. SharedDirectory wraps one Win32_Share instance, found lazily by exact folder path
 * through DirectoryUtil.FindShareObject and held in WmiShare. DirectoryUtil creates, finds and
 * lists shares, and edits share security through Win32_LogicalShareSecuritySetting. ShareDirectory
 * runs the usual sequence: create the folder, check that it is not shared, create the share (which
 * also adds a folder ACL rule), and only then add the share permission, since SetPermission needs
 * the share to exist before it can be found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace Soft.Utils
{
    /// <summary>
    /// Until a lookup finds a share, WmiShare stays null and each property access repeats the
    /// search, so a share created after construction is still picked up later.
    /// </summary>
    public class SharedDirectory : IDisposable
    {
        protected string OriginalPath;
        /// <summary>
        /// Set either by the lazy lookup or directly by GetShare and GetAllShares; Delete clears it
        /// and Dispose releases it.
        /// </summary>
        internal ManagementObject WmiShare;
        public SharedDirectory(string path)
        {
            this.OriginalPath = path;
        }
        /// <summary>
        /// Returns null when no share has this exact path; a null result is not cached, so the next
        /// access queries WMI again.
        /// </summary>
        protected ManagementObject ShareObject{
            get{
                if(this.WmiShare == null)
                {
                    this.GetShareObject();
                }
                return this.WmiShare;
            }
        }
        /// <summary>
        /// Every getter from here to Type first forces the lookup through CheckShareObject,
        /// throwing if the folder is not shared, then reads the named Win32_Share property and
        /// converts it.
        /// </summary>
        public uint AccessMask
        {
            get {
                this.CheckShareObject();
                return Convert.ToUInt32(this.WmiShare["AccessMask"]);
            }
        }
        public bool AllowMaximum {
            get {
                this.CheckShareObject();
                return Convert.ToBoolean(this.WmiShare["AllowMaximum"]);
            }
        }
        public string Description
        {
            get
            {
                this.CheckShareObject();
                return Convert.ToString(this.WmiShare["Description"]);
            }
        }
        public uint MaximumAllowed
        {
            get
            {
                this.CheckShareObject();
                return Convert.ToUInt32(this.WmiShare["MaximumAllowed"]);
            }
        }
        public string Name {
            get {
                this.CheckShareObject();
                return Convert.ToString(this.WmiShare["Name"]);
            }
        }
        public string Path{
            get
            {
                // Path never triggers a lookup: before one has happened it returns the path given
                // to the constructor, and afterwards the path WMI reports.
                return this.WmiShare == null ? this.OriginalPath : Convert.ToString(this.WmiShare[nameof(Path)]);
            }
        }
        protected ShareType Type
        {
            get
            {
                this.CheckShareObject();
                // The raw Win32_Share type number is cast to ShareType without any range check.
                return (ShareType)Convert.ToUInt32(this.WmiShare["Type"]);
            }
        }
        private void CheckShareObject()
        {
            // Reading this getter runs the lookup, so CheckShareObject both loads the share and
            // guards against a folder that is not shared.
            if (this.ShareObject == null)
                throw new Exception("对象未与共享文件夹关联，请调用Create或GetShareObject方法获取对象。");
        }
        public virtual bool IsShared{
            get{
                // Also runs the lookup, so reading IsShared loads WmiShare as a side effect.
                return this.ShareObject != null;
            }
        }
        private void GetShareObject()
        {
            ManagementObject share;
            // WmiShare is left unchanged when no share matches the path.
            if (DirectoryUtil.FindShareObject(this.OriginalPath, out share))
                this.WmiShare = share;
        }
        public virtual SharedStatus Create(string shareName)
        {
            // Creates the share with empty description and password and no connection limit;
            // WmiShare is not set here, so the new share is found by the next lazy lookup.
            return DirectoryUtil.CreateShare(this.OriginalPath, shareName, "", "", 0);
        }
        public virtual SharedStatus SetPermission(string user)
        {
            this.CheckShareObject();
            // Name is read from the WMI share object, so permissions are set on the share's actual
            // name.
            return DirectoryUtil.SetPermission(this.Name, user);
        }
        public virtual SharedStatus Delete()
        {
            this.CheckShareObject();
            // WMI returns 0 on success, and only then is the wrapped object dropped; later
            // property access looks the path up again and throws if nothing is shared there.
            var status= Convert.ToUInt32(this.WmiShare.InvokeMethod("Delete", null));
            if (status == 0)
                this.WmiShare = null;
            return (SharedStatus)status;
        }
        public void Dispose()
        {
            // Releases only the wrapped WMI object, if one was loaded.
            if(this.WmiShare!=null)
                this.WmiShare.Dispose();
        }
    }
    public static class DirectoryUtil
    {
        /// <summary>
        /// Returns true only when the folder had no share, the share was created and the permission
        /// call succeeded. An already shared folder, any failed step or any exception yields false.
        /// A share created before a failed permission step is left in place.
        /// </summary>
        public static bool ShareDirectory(string localFullDirPath, string shareName)//创建一个文件夹
        {
            try
            {

                // The folder is created first so that CreateShare finds it and adds the current
                // user's rule before sharing.
                if (!Directory.Exists(localFullDirPath))
                {
                    Directory.CreateDirectory(localFullDirPath);
                }
                SharedDirectory obj = new SharedDirectory(localFullDirPath);
                // IsShared runs the path lookup here; because a miss is not cached, SetPermission
                // below looks again and finds the share that Create just made.
                if (!obj.IsShared)
                {
                    if (obj.Create(shareName) == SharedStatus.Success)
                    {
                        if (obj.SetPermission(Environment.UserName) == SharedStatus.Success)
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
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 创建具有指定路径和共享名称的共享文件夹
        /// </summary>
        /// <param name="path">要创建共享文件夹的路径</param>
        /// <param name="shareName">文件夹共享名称</param>
        /// <returns></returns>
        public static SharedDirectory Create(string path, string shareName)
        {
            // The shorter overloads fill in an empty description and password and a limit of 0,
            // which leaves the connection limit unset.
            return Create(path, shareName, "", "");
        }

        /// <summary>
        /// 创建具有指定路径和共享名称和共享描述的共享文件夹
        /// </summary>
        /// <param name="path">要创建共享文件夹的路径</param>
        /// <param name="shareName">文件夹共享名称</param>
        /// <param name="description">共享文件夹描述</param>
        /// <returns></returns>
        public static SharedDirectory Create(string path, string shareName, string description)
        {
            return Create(path, shareName, description, "");
        }

        /// <summary>
        /// 创建具有指定路径和共享名称和共享描述和密码的共享文件夹
        /// </summary>
        /// <param name="path">要创建共享文件夹的路径</param>
        /// <param name="shareName">文件夹共享名称</param>
        /// <param name="description">共享文件夹描述</param>
        /// <param name="password">共享文件夹的访问密码（字符串类型）</param>
        /// <returns></returns>
        public static SharedDirectory Create(string path, string shareName, string description, string password)
        {
            return Create(path, shareName, description, password, 0);
        }

        /// <summary>
        /// 创建具有指定路径和共享名称和共享描述和密码和共享文件夹的访问数量的共享文件夹
        /// </summary>
        /// <param name="path">要创建共享文件夹的路径</param>
        /// <param name="shareName">文件夹共享名称</param>
        /// <param name="description">共享文件夹描述</param>
        /// <param name="password">共享文件夹的访问密码（字符串类型）</param>
        /// <param name="maximumAllowed">共享文件夹的访问数量限制，为0时不设置</param>
        /// <returns></returns>
        public static SharedDirectory Create(string path, string shareName, string description, string password, uint maximumAllowed)
        {
            // Returns null on any status other than Success; the returned wrapper holds no WMI
            // object yet and loads it by path when first used.
            if (CreateShare(path, shareName, description, password, maximumAllowed) != SharedStatus.Success)
                return null;
            return new SharedDirectory(path);
        }

        /// <summary>
        /// 获取指定共享名称的共享文件夹操作（如果文件尚未共享，则返回null）
        /// </summary>
        /// <param name="shareName"></param>
        /// <returns></returns>
        public static SharedDirectory GetShare(string shareName)
        {
            ManagementClass c = new ManagementClass("Win32_Share");
            foreach (ManagementObject m in c.GetInstances())
            {
                // Names are compared with ordinal, case-sensitive equality, and the first match is
                // returned with its WMI object already attached, so no second lookup by path is
                // needed.
                if (Convert.ToString(m["Name"]) == shareName)
                    return new SharedDirectory(m["Path"].ToString()) { WmiShare = m };
            }
            return null;
        }
        /// <summary>
        /// 获取共享文件夹操作
        /// </summary>
        /// <returns></returns>
        public static List<SharedDirectory> GetAllShares()
        {
            ManagementClass c = new ManagementClass("Win32_Share");
            ManagementObjectCollection m = c.GetInstances();
            // Every Win32_Share instance becomes one wrapper, with no filter on share type, and
            // each wrapper has its WMI object preset.
            List<SharedDirectory> shares = new List<SharedDirectory>(m.Count);
            foreach (ManagementObject i in m)
            {
                SharedDirectory directory= new SharedDirectory(i["Path"].ToString());
                directory.WmiShare = i;
                shares.Add(directory);
            }
            return shares;
        }
        /// <summary>
        /// 检查指定路径的文件夹是否已经共享
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsShared(string path)
        {
            ManagementObject share;
            // Returns true when any share has exactly this path.
            return FindShareObject(path, out share);
        }
        /// <summary>
        /// 检查指定路径的文件夹是否已经共享
        /// </summary>
        /// <param name="path"></param>
        /// <param name="share"></param>
        /// <returns></returns>
        internal static bool FindShareObject(string path, out ManagementObject share)
        {
            share = null;
            ManagementClass managementClass = new ManagementClass("Win32_Share");
            foreach (ManagementObject mo in managementClass.GetInstances())
            {
                //判断文件路径是否已经共享
                if (mo["Path"].ToString() == path)
                {
                    share = mo;
                    return true;//已经共享返回true
                }
            }
            return false;
        }
        /// <summary>
        /// 创建共享文件夹
        /// </summary>
        /// <param name="path">共享目录</param>
        /// <param name="shareName">共享名</param>
        /// <param name="description">共享描述</param>
        /// <param name="password">访问密码</param>
        /// <param name="maximumAllowed">允许的最大链接数</param>
        /// <returns></returns>
        internal static SharedStatus CreateShare(string path, string shareName, string description, string password, uint maximumAllowed)
        {
            bool isModified;
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // When the folder is missing, no ACL change is made and the WMI call alone decides the
            // result.
            if (dirInfo.Exists)
            {
                var fSecurity = dirInfo.GetAccessControl(AccessControlSections.All);
                InheritanceFlags inherits = InheritanceFlags.ObjectInherit
                | InheritanceFlags.ContainerInherit;
                // Adds an Allow FullControl rule for the current user, whom ShareDirectory grants the
                // share, that is inherited by files and subfolders. The whole descriptor is then
                // written back to the folder.
                AccessRule accrule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, inherits, PropagationFlags.None, AccessControlType.Allow);

                //添加
                fSecurity.ModifyAccessRule(AccessControlModification.Add, accrule, out isModified);
                // Writes back the descriptor read above with all its sections; an exception here
                // propagates to the caller before any share is created.
                dirInfo.SetAccessControl(fSecurity);
            }

            // Create is invoked on the Win32_Share class itself, with an input object built from
            // that method's own parameter definition.
            ManagementClass managementClass = new ManagementClass("Win32_Share");//获取ManagementClass类新实例
            ManagementBaseObject inPar = managementClass.GetMethodParameters("Create");//获取为 InvokeMethod 调用的指定方法定义输入参数

            // Set up the input parameters
            inPar["Name"] = shareName;//（Name） 需要共享的名称
            inPar["Path"] = path;//（Path） 文件路径  
            // Type 0 is the WMI disk-drive share type.
            inPar["Type"] = 0u;//（Type） 共享类型
            inPar["Description"] = description;//（Comment） 共享的描述 
            inPar["Password"] = password;//（Password） 访问密码

            //仅在指定了最大连接数时设置
            if (maximumAllowed > 0)
                inPar["MaximumAllowed"] = maximumAllowed;

            // Invoke the method on the ManagementClass object
            ManagementBaseObject outPar = managementClass.InvokeMethod("Create", inPar, null);
            // The WMI return code is cast to SharedStatus; callers treat only Success as a created
            // share.
            return (SharedStatus)Convert.ToUInt32(outPar.Properties["ReturnValue"].Value);
        }

        #region Security
        /// <summary>
        /// 为共享资源设置用户访问权限
        /// </summary>
        /// <param name="shareName"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static SharedStatus SetPermission(string shareName, string user)
        {
            // The share name is escaped because it sits inside a quoted WMI object path: a name
            // like it's becomes it\'s.
            ManagementObject share = new ManagementObject($"win32_LogicalShareSecuritySetting.Name='{EscapeWql(shareName)}'");
            ManagementBaseObject outParams = null;
            try
            {
                // Any exception while reading the current descriptor is reported as
                // UnknownFailure; a non-zero return code passes through unchanged.
                outParams = share.InvokeMethod("GetSecurityDescriptor", null, null);
            }
            catch
            {
                return SharedStatus.UnknownFailure;
            }
            SharedStatus status = (SharedStatus)Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            if (status == SharedStatus.Success)
            {
                // Get existing DACL for share.
                ManagementBaseObject mboSecurityDescriptor = (ManagementBaseObject)outParams.Properties["Descriptor"].Value;
                // The existing entries are copied so that the new entry is appended rather than
                // replacing the DACL.
                List<ManagementBaseObject> mboDacl =
                    new List<ManagementBaseObject>((ManagementBaseObject[])mboSecurityDescriptor.Properties["Dacl"].Value);

                // Get Win32_Account object for trustee.
                ManagementObject moTrustee = GetTrusteeFromAccountName(Environment.UserDomainName, user);
                ManagementObject moTrusteeObj = new ManagementObject(string.Format("Win32_Account.Domain='{0}',Name='{1}'",
                    moTrustee.Properties["Domain"].Value, moTrustee.Properties["Name"].Value));
                // Get loads the account's properties from WMI.
                moTrusteeObj.Get();
                // default(AceType) is the enum's zero value, written as ACE type 0, which
                // Win32_ACE defines as access allowed.
                ManagementObject moNewAce = CreateAce(CreateTrustee(null, user, moTrusteeObj), default(AceType));

                mboDacl.Add(moNewAce);
                mboSecurityDescriptor.Properties["Dacl"].Value = mboDacl.ToArray();

                // Set the permissions on the share.
                ManagementBaseObject inParams = share.GetMethodParameters("SetSecurityDescriptor");
                inParams["Descriptor"] = mboSecurityDescriptor;
                // The status returned by this write becomes the method's result.
                outParams = share.InvokeMethod("SetSecurityDescriptor", inParams, null);

                status = (SharedStatus)Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }

            return status;
        }
        /// <summary>
        /// 根据主机名和用户名获得Win32_Account类的实例
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="accountName"></param>
        /// <returns></returns>
        static ManagementObject GetTrusteeFromAccountName(string hostName, string accountName)
        {
            ManagementObject moAccount = null;

            // Get trustee and Domain.
            SelectQuery sqTrustee = new SelectQuery(string.Format("SELECT * FROM Win32_Account WHERE Name='{0}' AND Domain='{1}'",
                EscapeWql(accountName), EscapeWql(hostName)));
            ManagementObjectSearcher mosTrystee = new ManagementObjectSearcher(sqTrustee);
            ManagementObjectCollection moc = mosTrystee.Get();

            // Only the first matching account is used; with no match, null is returned.
            if (moc.Count > 0)
            {
                // Get first account.
                foreach (ManagementBaseObject mbo in moc)
                {
                    moAccount = (ManagementObject)mbo;
                    break;
                }
            }
            return moAccount;
        }
        /// <summary>
        /// 转义WMI查询和对象路径中的字符串值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static string EscapeWql(string value)
        {
            // Backslashes are doubled before quotes are escaped, so the backslash added before a
            // quote is not itself doubled: a'b\c becomes a\'b\\c.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        /// <summary>
        /// 根据域名和用户名创建Win32_Trustee对象
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="name"></param>
        /// <param name="moAccount"></param>
        /// <returns></returns>
        static ManagementObject CreateTrustee(string domain, string name, ManagementObject moAccount)
        {
            // Only Domain and Name are set on the new trustee.
            ManagementObject moTrustee = new ManagementClass("Win32_Trustee").CreateInstance();// ManagementClass::CreateInstance方法初始化ManagementObject类的新实例。
            moTrustee.Properties["Domain"].Value = domain;
            moTrustee.Properties["Name"].Value = name;
            return moTrustee;
        }
        /// <summary>
        /// 根据Win32_Trustee对象和访问类型创建访问ACE
        /// </summary>
        /// <param name="moTrustee"></param>
        /// <param name="privilege"></param>
        /// <returns></returns>
        static ManagementObject CreateAce(ManagementObject moTrustee, AceType privilege)
        {
            ManagementObject moAce = new ManagementClass("Win32_Ace").CreateInstance();
            // The access mask is a fixed value, and AceFlags 0 sets no inheritance flags on the
            // entry.
            moAce.Properties["AccessMask"].Value = 2032127u;
            moAce.Properties["AceFlags"].Value = 0u;
            moAce.Properties["AceType"].Value = (uint)privilege;
            moAce.Properties["Trustee"].Value = moTrustee;  // Win32_Trustee object.

            return moAce;
        }
        #endregion
    }
}
