/*
 * Keeps decoder usage statistics as one cached instance that persists between runs. Load reads the
 * packed file through Serializer.Unpack, or creates and saves a fresh instance, and rebuilds the
 * module dictionary from its encoded string. Save and Update go the other way. Both turn the
 * dictionary into JSON and pass it through Encryption.Dese into DecoderModuleStatisticsData. Then
 * they pack the whole object, Save to the main file and Update to a yearly backup.
 */
using System;
using Soft.Core;
using System.Xml.Serialization;
using Soft.Logging;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace BraviVel.Client.INet
{
    /// <summary>
    /// The dictionary fields are [NonSerialized] and their properties [XmlIgnore], so only the
    /// DecoderModuleStatisticsData string carries the module counts into the packed file.
    /// </summary>
    [Serializable]
    public class DecoderStatisticData
    {
        /// <summary>
        /// 子模块统计字典
        /// </summary>
        [NonSerialized]
        private Dictionary<string, int> _decoderModuleStatistics;

        /// <summary>
        /// 用户编码方式统计字典
        /// </summary>
        [NonSerialized]
        private Dictionary<string, string> _encodeMethodStatistics;

        /// <summary>
        /// 存储用户子模块调用情况编码后
        /// </summary>
        private string _decoderModuleStatisticsData;

        /// <summary>
        /// 上次记录时间
        /// </summary>
        private DateTime _lastLog;

        /// <summary>
        /// 上次发送日志时间
        /// </summary>
        private DateTime _lastSendTime;

        /// <summary>
        /// 用户外网IP
        /// </summary>
        private string _ip;

        /// <summary>
        /// 版本号
        /// </summary>
        private string _decoderVersion;

        [XmlIgnore]
        public Dictionary<string, int> DecoderModuleStatistics
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _decoderModuleStatistics; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _decoderModuleStatistics = value; }
        }

        [XmlIgnore]
        public Dictionary<string, string> EncodeMethodStatistics
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _encodeMethodStatistics; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _encodeMethodStatistics = value; }
        }

        public string DecoderModuleStatisticsData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _decoderModuleStatisticsData; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _decoderModuleStatisticsData = value; }
        }

        public DateTime LastLog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lastLog; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _lastLog = value; }
        }
        public DateTime LastSendTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lastSendTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _lastSendTime = value; }
        }
        public string IP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ip; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ip = value; }
        }

        public string DecoderVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _decoderVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _decoderVersion = value; }
        }

        /// <summary>
        /// Result of the first Load; once set, later Load calls return it without reading the file
        /// again.
        /// </summary>
        private static DecoderStatisticData AutoGoGo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DecoderStatisticData Load()
        {
            if (AutoGoGo != null)
            {
                return AutoGoGo;
            }

            // A null result from Unpack counts as no stored data and leads to a fresh instance
            // that is saved at once.
            AutoGoGo = (DecoderStatisticData)Serializer.Unpack("rjmhjx.dll", typeof(DecoderStatisticData));

            if (AutoGoGo == null)
            {
                AutoGoGo = new DecoderStatisticData();
                AutoGoGo.Save();
            }
            else
            {
                try
                {
                    // The stored string goes through Encryption.Desd and is parsed as JSON into
                    // DecoderModuleStatistics; EncodeMethodStatistics is not restored here. A
                    // decode or parse failure is logged, and a fresh empty instance replaces the
                    // stored one and is saved.
                    var tempDesStr = Encryption.Desd(AutoGoGo.DecoderModuleStatisticsData);
                    AutoGoGo.DecoderModuleStatistics = JsonConvert.DeserializeObject<Dictionary<string, int>>(tempDesStr);
                }
                catch (Exception e)
                {
                    SoftLogger.Logger.Error(e.Message);
                    AutoGoGo = new DecoderStatisticData();
                    AutoGoGo.Save();
                }
            }

            return AutoGoGo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // Only Save updates LastLog; Update leaves it unchanged.
            LastLog = DateTime.Now;
            var jsonStr = JsonConvert.SerializeObject(DecoderModuleStatistics);
            var desStr = Encryption.Dese(jsonStr);
            DecoderModuleStatisticsData = desStr;
            Serializer.Pack("rjmhjx.dll", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(DateTime date)
        {
            // Writes the same encoded form as Save, but to a file whose name adds the four-digit
            // year of date and ".bak". So calls with dates in the same year use the same backup
            // name.
            var jsonStr = JsonConvert.SerializeObject(DecoderModuleStatistics);
            var desStr = Encryption.Dese(jsonStr);
            DecoderModuleStatisticsData = desStr;
            Serializer.Pack("rjmhjx.dll" + date.ToString("yyyy") + ".bak", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DecoderStatisticData()
        {
            DecoderModuleStatistics = new Dictionary<string, int>();
            EncodeMethodStatistics = new Dictionary<string, string>();
            DecoderModuleStatisticsData = string.Empty;
            LastLog = DateTime.Now;
            LastSendTime = DateTime.MinValue;
            IP = "0.0.0.0";
            DecoderVersion = "1.0.0.0";
        }
    }
}
