/*
 * Produces a machine identifier from WMI data and caches it, encrypted, in a file in the
 * application base directory. GetHardWareID decrypts that file with Code.Desd when it exists.
 * Otherwise it builds the value with GetID, which joins the BIOS serial with the colon-free MAC
 * address, and writes it encrypted with Code.Dese. If reading, decrypting or writing fails, the
 * file is deleted and the value is rebuilt from hardware without caching. The CPU and disk helpers
 * are not called by GetID, and every WMI helper returns a fallback string from its catch instead
 * of throwing.
 */
namespace BraviVel.Model.Common
{
    using System;
    using System.Management;
    using System.Text;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// CPU信息类、
    /// 包含系统的相关函数属性
    /// </summary>
    public class HardwareIDCom
    {
        /// <summary>
        /// Initializes a new instance of the HardwareIDCom class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected HardwareIDCom()
        {
        }

        /// <summary>
        /// 加密获取加密校验码
        /// </summary>
        /// <returns>返回加密校验码</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHardWareID()
        {
             string IdFile=AppDomain.CurrentDomain.BaseDirectory+"id.upk";
             string strHwid = "";
             try
             {
                 if (File.Exists(IdFile))
                 {
                     using (StreamReader sr = new StreamReader(IdFile))
                     {
                         // Trim removes the line break that WriteLine added, so only the hex text
                         // reaches Desd.
                         string line = sr.ReadToEnd().Trim();
                         strHwid = Code.Desd(line);
                     }
                 }
                 else
                 {
                    
                     // The file is created or truncated before GetID runs, so if GetID or Dese
                     // throws, the catch below deletes the partial file.
                     using (StreamWriter sw = new StreamWriter(IdFile, false))
                     {
                         string id = GetID();
                         strHwid = id;
                         string did = Code.Dese(id);
                         sw.WriteLine(did);
                     }
                 }
                
             }
             catch (Exception)
             {
                 try
                 {
                     // Deleting the file makes the next call rebuild it. A failed delete is
                     // ignored so a value is still returned.
                     File.Delete(IdFile);
                 }
                 catch
                 { 
                 
                 }
                 // This value is plain and is not written back, so the next call starts again from
                 // a missing or leftover file.
                 strHwid = GetID();
             }
             return strHwid;      
        }

        /// <summary>
        /// 获得硬件ID
        /// </summary>
        /// <returns>返回硬件校验ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetID()
        {
            string strBIOSSerialNumber = GetBIOSSerialNumber();
            string strMac = GetNetCardMACAddress();
            // Removes the ':' separators, turning 00:1A:2B:3C:4D:5E into 001A2B3C4D5E. The
            // fallback value has no colons and passes through unchanged.
            string[] s = strMac.Split(':');

            StringBuilder strbuBuilder = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                strbuBuilder.Append(s[i]);
            }
            // The BIOS serial and the joined MAC fill placeholders 0 and 1 of a localized format.
            string str =string.Format(PELocalization.GetString(2542),strBIOSSerialNumber,strbuBuilder.ToString());
            return str;
        }

        /// <summary>
        ///获得BIOS序列号
        /// </summary>
        /// <returns>返回BIOS序列号</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetBIOSSerialNumber()
        {
            try
            {
                ManagementObjectSearcher mosSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
                string strNumber = "";
                // With several BIOS instances the last one's serial is kept, and with none the
                // result stays empty. A null SerialNumber throws inside the try and yields empty.
                foreach (ManagementObject moBios in mosSearcher.Get())
                {
                    strNumber = moBios["SerialNumber"].ToString().Trim();
                }

                return strNumber;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获得CPU序列号
        /// </summary>
        /// <returns>返回CPU序列号</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCPUSerialNumber()
        {
            try
            {
               string  strNumber = "";
                ManagementObjectSearcher mosSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
                foreach (ManagementObject moCPU in mosSearcher.Get())
                {
                    // As with the BIOS query, the last processor enumerated supplies the ID.
                    strNumber = moCPU["ProcessorID"].ToString().Trim();
                }

                return strNumber;

            }
            catch
            {
                return "";
            }
           
        }

        /// <summary>
        /// 硬盘序列号
        /// </summary>
        /// <returns>返回硬盘序列号</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHardDiskSerialNumber()
        {
            try
            {
                ManagementObjectSearcher mosSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
                string strNumber = "";
                foreach (ManagementObject moCD in mosSearcher.Get())
                {
                    strNumber = moCD["SerialNumber"].ToString().Trim();
                    // The break keeps the first drive's serial, unlike the BIOS and CPU loops,
                    // which keep the last.
                    break;
                }

                return strNumber;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 查找mac
        /// </summary>
        /// <returns>返回MAC地址</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNetCardMACAddress()
        {
            try
            {
                // Only adapters with IP enabled are listed, and the last one in WMI's enumeration
                // order supplies the MAC. No such adapter leaves an empty string.
                ManagementObjectSearcher mosSearcher = new ManagementObjectSearcher(
   "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
                string mac = "";
                foreach (ManagementObject moMAC in mosSearcher.Get())
                {
                    mac = moMAC["MACAddress"].ToString().Trim();
                }

                return mac;
            }
            catch
            {
                // Any WMI failure returns this fixed string instead of empty, so the MAC part of
                // GetID is never blank on that path.
                return "152154180087";
            }
        }
       
    }
}
