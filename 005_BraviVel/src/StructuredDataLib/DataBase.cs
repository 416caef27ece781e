/*
 * Abstract serializable base holding the fields shared by the attribute records: source file,
 * target name, time, coordinates and features, all stored as plain strings with no validation or
 * parsing.
 */
using System;

namespace StructuredDataLib
{
    [Serializable]
    public abstract class DataBase
    {
        private string _sourceFileName;
        private string _targetname;
        private string _occurTime;
        private string _longitude;
        private string _latitude;
    
        private string _features;

        public string SourceFileName { get => _sourceFileName; set => _sourceFileName = value; }
        public string TargetName { get => _targetname; set => _targetname = value; }
        public string OccurTime { get => _occurTime; set => _occurTime = value; }
        public string Longitude { get => _longitude; set => _longitude = value; }
        public string Latitude { get => _latitude; set => _latitude = value; }
        public string Features { get => _features; set => _features = value; }

        /// <summary>
        /// Each subclass defines its own copy; the base provides none.
        /// </summary>
        public abstract DataBase Clone();
    }
}
