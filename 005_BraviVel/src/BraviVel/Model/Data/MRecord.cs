using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BraviVel.Model.Data
{
    /// <summary>
    /// One entry of the play history: the file, when it was added and when its play began, and its calibration time.
    /// </summary>
    [Serializable]
    public class MRecord
    {
        public string FilePath { get; set; }

        public string Name { get; set; }

        public DateTime AddDateTime { get; set; }

        public DateTime BeginDateTime { get; set; }

        public string CalibrateTime { get; set; }

        public bool IsShowCalibrateTime { get; set; }
    }

    /// <summary>
    /// The play history list, read from its file when created and written back by SaveData.
    /// </summary>
    public class MRecordAssist
    {
        private readonly string _path;

        public List<MRecord> RecordList { get; private set; }

        public MRecordAssist(string path)
        {
            _path = path;
            RecordList = XmlListFile.Load<MRecord>(path);
        }

        public void SaveData()
        {
            XmlListFile.Save(_path, RecordList);
        }
    }

    /// <summary>
    /// Reads and writes a list as an XML file; a missing or unreadable file gives an empty list.
    /// </summary>
    internal static class XmlListFile
    {
        public static List<T> Load<T>(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (var stream = File.OpenRead(path))
                        return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException ex)
            {
                Soft.Logging.SoftLogger.Logger.Info(ex.Message);
            }
            return new List<T>();
        }

        public static void Save<T>(string path, List<T> list)
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(List<T>)).Serialize(stream, list);
        }
    }
}
