/*
 * Builds a machine identifier from the BIOS serial number and a network adapter MAC address, both
 * read through WMI, and caches it in a file in the program's base directory. GetHardWareID returns
 * the file's text after Code.Desd when the file exists. Otherwise it computes the ID with GetID,
 * stores its Code.Dese form and returns the unconverted ID. On any failure it tries to delete the
 * file and recomputes the ID directly. Each WMI reader catches its own errors and returns an empty
 * or fixed fallback string.
 */
using System;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;

namespace BraviVel.Model.Common
{
    //获取硬件的HardwareID
    public class HardwareIDCom
    {
        #region 开放的静态方法
        //获取当前系统的硬件ID
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHardWareID()
        {
            string fileName = AppDomain.CurrentDomain.BaseDirectory + "symccl.dat";//硬件信息的文件
            string hardWareId;

            try
            {
                if (File.Exists(fileName))
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    { 
                        // Trim strips the line ending that WriteLine added on the write path
                        // before the text reaches Code.Desd.
                        hardWareId=sr.ReadToEnd().Trim();
                        hardWareId = Code.Desd(hardWareId);
                    }
                }
                else
                {
                    // false overwrites any existing content; the raw ID is kept for the return
                    // value, while the Code.Dese form is what goes to disk.
                    using (StreamWriter sw = new StreamWriter(fileName, false))
                    { string id =GetID();hardWareId = id;
                        id=Code.Dese(id);
                        sw.WriteLine(id);
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    // If the delete succeeds, the next call takes the write branch again; a failed
                    // delete is ignored and the ID is still recomputed.
                    File.Delete(fileName);
                }
                catch { }

                hardWareId = GetID();//重新获取机器码
            }
            
            return hardWareId;
        }
        #endregion

        //utility
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected HardwareIDCom()
        {
        }

        /// <summary>
        /// 获取当前硬件的ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetID()
        {
            //先主板的序列号
            string motherBoradId = GetBIOSSerialNumber();
            //网卡的序列号
            string netCardId = GetNetCardMACAddress().Replace(":", "");
            // BIOS serial then MAC with colons removed, joined with no separator; the fixed MAC
            // fallback uses hyphens, which this Replace leaves in place.
            return string.Format("{0}{1}", motherBoradId, netCardId);
        }

        /// <summary>
        /// 取BIOS的序列号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetBIOSSerialNumber()
        {
            try
            {
                ManagementObjectSearcher ms = new ManagementObjectSearcher("Select * from Win32_BIOS");
                string serialNumber = "";
                // Every Win32_BIOS instance is visited and the last serial wins. No instances
                // gives "", and a null SerialNumber throws inside the try, which returns the fixed
                // fallback.
                foreach (ManagementObject mo in ms.Get())
                {
                    serialNumber = mo["SerialNumber"].ToString().Trim();
                }
                return serialNumber;
            }
            catch
            {
                return "BIOS01";
            }
        }

        /// <summary>
        /// 取CPU的序列号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCPUSerialNumber()
        {
            try
            {
                ManagementObjectSearcher ms = new ManagementObjectSearcher("Select * from Win32_Processor");
                string serialNumber = "";
                foreach (ManagementObject mo in ms.Get())
                {
                    // Keeps the last processor's id, so only one value comes back even when
                    // several processors are listed; any error gives "".
                    serialNumber = mo["processorId"].ToString().Trim();
                }
                return serialNumber;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取硬盘的序列号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHardDiskSerialNumber()
        {
            try
            {
                ManagementObjectSearcher ms = new ManagementObjectSearcher("Select * from Win32_PhysicalMedia");
                string serialNumber = "";
                foreach (ManagementObject mo in ms.Get())
                {
                    serialNumber = mo["SerialNumber"].ToString().Trim();
                    // break keeps the first physical medium's serial; a null value or a failed
                    // query gives "".
                    break;
                }
                return serialNumber;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取本地计算机中第一块网卡的MAC地址
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNetCardMACAddress()
        {
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration");
                string serialNumber = "";
                // Every adapter configuration is visited, and the last one's value is kept;
                // adapters with no MacAddress (most virtual ones) are skipped.
                foreach (var mo in managementObjectSearcher.Get())
                {
                    if (mo["MacAddress"] == null)
                    {
                        continue;
                    }
                    serialNumber = mo["MacAddress"].ToString().Trim();
                }
                return serialNumber;
            }
            catch
            {
                // A fixed string comes back when the WMI query fails, so GetID still gets a
                // non-empty suffix; a machine where no adapter reports a MAC gives "" instead.
                return "01-08-00-E4-B9-54";
            }
        }
    }
}
