/*
 * Reads board serial numbers through a native DLL, converts between those serials and a single ID
 * string, and stores a key-value set of license options that is copied into or out of a
 * LicenseGenerator. GetBoardSerial runs the native calls in init, load, uninit order and parses
 * the filled buffer into SerialItemList. BuildOurID and ParseOurID join and split a hardware ID
 * and a serial string. Shield keeps keys and values in two parallel lists that CreateLicense and
 * LoadLicense copy by index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ShieldOne
{
    public class Shield
    {
        const string DllName = "BoardSerial.dll";
        [DllImport(DllName, EntryPoint="InitBoardSerial")]
        public static extern int InitSerials();
        [DllImport(DllName, EntryPoint="UinitBoardSerial")]
        public static extern int UinitSerials();
        [DllImport(DllName, EntryPoint="LoadBoardSerial")]
        public static extern int LoadSerials(IntPtr ptr, int count);

        [DllImport("EnCore.dll", EntryPoint = "Encrypt")]
        public static extern int EncryptBytes(String serial, IntPtr buffer, int length);

        [DllImport("EnCore.dll", EntryPoint = "CheckEncrypt")]
        public static extern bool CheckEncrypt(string serial, int serialLength, IntPtr entBytes, int entLength);

        /// <summary>
        /// One fixed-size native record of Size bytes: two 4-byte unsigned fields, then a 16-byte
        /// serial area.
        /// </summary>
        public struct SerialItem
        {
            const int SERIALNO_LEN = 16;
            public const int Size = 8+SERIALNO_LEN;

            uint boardNo; 
            uint channelN;  //running channels on this board
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNO_LEN)]
            public string serial;
            /// <summary>
            /// Reads the two uints in order, then takes the serial as an ANSI string read from
            /// offset 8 up to its null terminator.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr ptr)
            {
                byte* readptr = (byte*)ptr;
                boardNo = *(uint*)readptr;
                readptr += 4;
                channelN = *(uint*)readptr;
                readptr += 4;
                serial = Marshal.PtrToStringAnsi((IntPtr)readptr);
            }
        }
        public struct SerialItemList
        {
            public const int MaxBoards = 4;
            public List<SerialItem> items;
            /// <summary>
            /// Reads count records laid out back to back, moving Size bytes each time; with Size 24
            /// the third record starts at byte 48.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr ptr, int count)
            {
                items = new List<SerialItem>();
                byte* readptr = (byte*)ptr;
                for (int i = 0; i < count; i++)
                {
                    SerialItem ite = new SerialItem();
                    ite.FromIntPtr((IntPtr)readptr);
                    items.Add(ite);
                    readptr += SerialItem.Size;
                }
            }
            /// <summary>
            /// Joins serials with '-', so serials "A" and "B" give "A-B"; gives an empty string
            /// when items was never filled.
            /// </summary>
            public string ToStringEx()
            {
                string output = "";
                if (items == null) {
                    return output;
                }
                for (int i = 0; i < items.Count; i++) {
                    output += items[i].serial;
                    if (i < items.Count - 1) {
                        output += "-";
                    }
                }
                return output;
            }
            /// <summary>
            /// Reverses ToStringEx by splitting on '-'; "A-B" gives two items that carry only a
            /// serial, with both numeric fields left at zero.
            /// </summary>
            public void FromString(string serialStr)
            {
                string[] splitS = serialStr.Split('-');
                items = new List<SerialItem>();

                if (splitS == null) {
                    return;
                }
                for (int i = 0; i < splitS.Length; i++) {
                    SerialItem ite = new SerialItem();
                    ite.serial = splitS[i];
                    items.Add(ite);
                }
            }
        }

        /// <summary>
        /// The buffer has 1024 bytes, well above the 96 bytes that MaxBoards (4) records of 24
        /// bytes need. It is parsed before it is freed because the serial strings are read straight
        /// from it, and UinitSerials runs last to pair with InitSerials.
        /// </summary>
        public static SerialItemList GetBoardSerial()
        {
            SerialItemList sl = new SerialItemList();
            InitSerials();
            IntPtr ptr = Marshal.AllocHGlobal(1024);
            int count = LoadSerials(ptr, SerialItemList.MaxBoards);
            sl.FromIntPtr(ptr, count);
            Marshal.FreeHGlobal(ptr);
            UinitSerials();
            return sl;
        }

        // 将硬件ID及序列号组合成一个的ID
        public static string BuildOurID(string hid, string serialStr) {
            return string.Format("{0}_{1}", hid, serialStr);
        }
        /// <summary>
        /// Returns false, with both outputs left empty, unless the ID holds exactly one '_'; an hid
        /// that contains '_' therefore cannot be parsed back.
        /// </summary>
        public static bool ParseOurID(string ourID, out string hid, out string serialStr) {
            string[] splitS = ourID.Split('_');
            hid = "";
            serialStr = "";
            // 应该只被'_'分成两份
            if (splitS == null || splitS.Length != 2) {
                return false;
            }
            hid = splitS[0];
            serialStr = splitS[1];
            return true;
        }

        public static string[] KeyNames = { "sd_region", "sd_line", "sd_lost", "sd_abandon", "sd_failure", "sd_face", "sd_fire", "sd_wander", "sd_crowd", 
             "sd_fight",    "sd_frogTrack",    "sd_run",    "sd_flow", "sd_jam", "sd_parking", "sd_retrograde"};
             
        /// <summary>
        /// Creates both key lists here so SetKey and GetKeyValue can be used at once;
        /// ExpirationDate stays at its default value until it is set.
        /// </summary>
        public Shield()
        {
            Keys = new List<object>();
            KeyValues = new List<object>();
            this.Hid = "";
            this.BoardSerial = "";
        }

        // 保存
        string _hid;
        string _boardSerial;
        DateTime _expirationData;
        bool _expiration_Date_Enabled;
        List<object> _keyValues;
        List<object> _keys;
        public string Hid
        {
            get { return _hid; }
            set { _hid = value; }
        }
        public string BoardSerial
        {
            get { return _boardSerial; }
            set { _boardSerial = value; }
        }
        public DateTime ExpirationDate
        {
            get { return _expirationData; }
            set { _expirationData = value; }
        }
        public bool Expiration_Date_Enabled
        {
            get { return _expiration_Date_Enabled; }
            set { _expiration_Date_Enabled = value; }
        }
        public List<object> KeyValues
        {
            get { return _keyValues; }
            set { _keyValues = value; }
        }
        public List<Object> Keys
        {
            get { return _keys; }
            set { _keys = value; }
        }

        
        /// <summary>
        /// Adds a new pair or overwrites the pair whose key has the same ToString text, which keeps
        /// Keys and KeyValues the same length and index-aligned.
        /// </summary>
        public void SetKey(object key, object keyValue) {
            int i = FindKeyIndex(key);
            if (i < 0) {
                Keys.Add(key);
                KeyValues.Add(keyValue);
            } else {
                Keys[i] = key;
                KeyValues[i] = keyValue;
            }
        }

        /// <summary>
        /// Returns null when the key is absent, so a missing key looks the same as a key stored
        /// with a null value.
        /// </summary>
        public Object GetKeyValue(object key) {
            Object o = null;
            int i = FindKeyIndex(key);
            if (i < 0) {
                return o;
            }
            o = KeyValues[i];
            return o;
        }

        /// <summary>
        /// Linear search that compares keys by their ToString text, so the string "5" matches the
        /// int 5; key must not be null, because ToString is called on it.
        /// </summary>
        private int FindKeyIndex(object key) {
            int i = -1;
            for (int j = 0; j < Keys.Count; j++) {
                if (key.ToString() == Keys[j].ToString()) {
                    i = j;
                    break;
                }
            }
            return i;
        }

        // 打包成一个Licence
        public LicenseGenerator CreateLicense(string project)
        { 
            LicenseGenerator license = new LicenseGenerator(project);
            
            license.Individual_Licensing_Behaviour = true;
            license.Hardware_Enabled = true;
            // 使用带有序列号的ID
            license.HardwareID = this.Hid;
            if (this.Expiration_Date_Enabled) {
                license.Expiration_Date_Enabled = true;
                license.ExpirationDate = this.ExpirationDate;
            } else {
                license.Expiration_Date_Enabled = false;
            }
            
            for (int i = 0; i < Keys.Count; i++) {
                license.KeyValueTable.Add(Keys[i], KeyValues[i]);
            }

            return license;
        }

        /// <summary>
        /// Replaces the hardware ID, the expiration settings and every key, but leaves BoardSerial
        /// unchanged; it returns true on every path that completes.
        /// </summary>
        public bool LoadLicense(LicenseGenerator license)
        {
            this.Hid = license.HardwareID;
            this.Expiration_Date_Enabled = license.Expiration_Date_Enabled;
            this.ExpirationDate = license.ExpirationDate;
            Keys = new List<object>();
            KeyValues = new List<object>();
            // Each name is read by index from the table's Keys seen as a List<string>, and its
            // value is then looked up by that name.
            for (int i = 0; i < license.KeyValueTable.Count; i++) {
                object tableKeys = license.KeyValueTable.Keys;
                List<string> names = tableKeys as List<string>;
                string name = names[i];
                Keys.Add(name);
                KeyValues.Add(license.KeyValueTable[name]);
            }
            return true;
        }
    }
}
