/*
 * Models the JSON reply of a video upload for Newtonsoft.Json, which fills each public field from
 * the key named in its JsonProperty attribute. The envelope carries a success flag, a message, a
 * Data record describing the stored video and an Items object. Fields typed Object accept whatever
 * JSON token arrives, while value-typed fields need a matching number, boolean or date.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;

namespace BraviVel.ViewModel.UploadVideoResult
{
    /// <summary>
    /// A reply without a Data key leaves Data null, so read it only after checking IsSucceed and
    /// testing for null.
    /// </summary>
    public class UploadVideoResult
    {
        [JsonProperty("Data")]
        public Data Data;
        [JsonProperty("IsSucceed")]
        public Boolean IsSucceed;
        [JsonProperty("Message")]
        public String Message;
        [JsonProperty("Items")]
        public Items Items;
    }

    /// <summary>
    /// Record of one stored video; keys absent from the JSON keep the field's default, such as 0,
    /// false, null or DateTime.MinValue.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Object-typed fields such as this one hold the parsed token, either a boxed primitive or
        /// a JSON.NET JObject or JArray, so callers must convert them before use.
        /// </summary>
        [JsonProperty("UploadId")]
        public Object UploadId;
        [JsonProperty("ResHashcode")]
        public String ResHashcode;
        /// <summary>
        /// A JSON null cannot be stored in an Int32 and makes Newtonsoft.Json throw during
        /// deserialization; the same holds for the other Int32, Double, Boolean and DateTime
        /// fields.
        /// </summary>
        [JsonProperty("HasAudio")]
        public Int32 HasAudio;
        [JsonProperty("HasAudioName")]
        public Object HasAudioName;
        [JsonProperty("AudioFormat")]
        public String AudioFormat;
        [JsonProperty("Keywords")]
        public String Keywords;
        [JsonProperty("Summary")]
        public String Summary;
        [JsonProperty("Keyman")]
        public String Keyman;
        [JsonProperty("ShootPlaceZipcode")]
        public String ShootPlaceZipcode;
        [JsonProperty("ShootPlaceAddress")]
        public String ShootPlaceAddress;
        /// <summary>
        /// Coordinates are read as doubles, and a missing key leaves 0, which cannot be told apart
        /// from a real value of 0.
        /// </summary>
        [JsonProperty("ShootPlaceLongitude")]
        public Double ShootPlaceLongitude;
        [JsonProperty("ShootPlaceLatitude")]
        public Double ShootPlaceLatitude;
        [JsonProperty("ShootDirHorizontal")]
        public Int32 ShootDirHorizontal;
        [JsonProperty("ShootDirHorizontalName")]
        public Object ShootDirHorizontalName;
        [JsonProperty("ShootDirVertical")]
        public Int32 ShootDirVertical;
        [JsonProperty("ShootDirVerticalName")]
        public Object ShootDirVerticalName;
        [JsonProperty("SecrecyCode")]
        public String SecrecyCode;
        [JsonProperty("TimeError")]
        public Int32 TimeError;
        [JsonProperty("Width")]
        public Int32 Width;
        [JsonProperty("Height")]
        public Int32 Height;
        [JsonProperty("Quality")]
        public Int32 Quality;
        [JsonProperty("QualityName")]
        public Object QualityName;
        [JsonProperty("Picker")]
        public String Picker;
        [JsonProperty("PickerOrgName")]
        public String PickerOrgName;
        [JsonProperty("PickerIdCardCategory")]
        public String PickerIdCardCategory;
        [JsonProperty("PickerIdCardNo")]
        public String PickerIdCardNo;
        [JsonProperty("StoragePerson")]
        public String StoragePerson;
        [JsonProperty("StorageOrgName")]
        public String StorageOrgName;
        [JsonProperty("StoragePersonIdCardCategory")]
        public String StoragePersonIdCardCategory;
        [JsonProperty("StoragePersonIdCardNo")]
        public String StoragePersonIdCardNo;
        /// <summary>
        /// Newtonsoft.Json parses DateTime fields from date strings, and a string it cannot read as
        /// a date makes deserialization throw.
        /// </summary>
        [JsonProperty("StorageTime")]
        public DateTime StorageTime;
        [JsonProperty("IsProcessed")]
        public Boolean IsProcessed;
        [JsonProperty("UpdatedTime")]
        public DateTime UpdatedTime;
        [JsonProperty("TimeErrorSign")]
        public Object TimeErrorSign;
        [JsonProperty("TimeErrorValue")]
        public Object TimeErrorValue;
        [JsonProperty("CameraId")]
        public String CameraId;
        [JsonProperty("CameraName")]
        public Object CameraName;
        [JsonProperty("ParentId")]
        public String ParentId;
        [JsonProperty("CaseName")]
        public Object CaseName;
        [JsonProperty("VideoNum")]
        public Object VideoNum;
        [JsonProperty("VideoName")]
        public Object VideoName;
        [JsonProperty("ResSource")]
        public String ResSource;
        [JsonProperty("ResSourceName")]
        public Object ResSourceName;
        [JsonProperty("DbSource")]
        public String DbSource;
        [JsonProperty("ShortVideoName")]
        public Object ShortVideoName;
        /// <summary>
        /// The creation time appears twice: here as raw text and in CreatedTime as a parsed
        /// DateTime, each filled independently.
        /// </summary>
        [JsonProperty("CreatedTimeSrc")]
        public String CreatedTimeSrc;
        [JsonProperty("StartTime")]
        public DateTime StartTime;
        [JsonProperty("EndTime")]
        public DateTime EndTime;
        [JsonProperty("FileSizeStr")]
        public String FileSizeStr;
        [JsonProperty("TimeDuration")]
        public Int32 TimeDuration;
        [JsonProperty("TimeDurationStr")]
        public String TimeDurationStr;
        [JsonProperty("CollectTime")]
        public DateTime CollectTime;
        [JsonProperty("CreateTimeStr")]
        public String CreateTimeStr;
        [JsonProperty("SavePath")]
        public String SavePath;
        /// <summary>
        /// ProcessState and DownLoadState are integer codes whose text forms arrive separately in
        /// the matching Str and Name fields, and nothing here keeps the two consistent.
        /// </summary>
        [JsonProperty("ProcessState")]
        public Int32 ProcessState;
        [JsonProperty("DownLoadState")]
        public Int32 DownLoadState;
        [JsonProperty("DownLoadStr")]
        public String DownLoadStr;
        [JsonProperty("DownLoadAndProcessStateStr")]
        public String DownLoadAndProcessStateStr;
        [JsonProperty("DownLoadAndProcessStateWarn")]
        public String DownLoadAndProcessStateWarn;
        [JsonProperty("IsValid")]
        public Boolean IsValid;
        [JsonProperty("ProcessStateStr")]
        public String ProcessStateStr;
        [JsonProperty("ProcessStateName")]
        public String ProcessStateName;
        [JsonProperty("FirstFramePictureSavePath")]
        public String FirstFramePictureSavePath;
        [JsonProperty("FirstFramePictureSaveUrl")]
        public String FirstFramePictureSaveUrl;
        [JsonProperty("FilePathTemp")]
        public Object FilePathTemp;
        [JsonProperty("FileFormat")]
        public String FileFormat;
        [JsonProperty("DeviceCode")]
        public String DeviceCode;
        [JsonProperty("CodeFormat")]
        public String CodeFormat;
        [JsonProperty("IsCollect")]
        public Object IsCollect;
        [JsonProperty("ShootPlace")]
        public Object ShootPlace;
        [JsonProperty("Creator")]
        public String Creator;
        [JsonProperty("VideoId")]
        public String VideoId;
        [JsonProperty("FileName")]
        public String FileName;
        [JsonProperty("CaseId")]
        public Object CaseId;
        /// <summary>
        /// A value above 2,147,483,647 overflows Int32 and makes deserialization fail.
        /// </summary>
        [JsonProperty("FileSize")]
        public Int32 FileSize;
        [JsonProperty("SaveUrl")]
        public String SaveUrl;
        [JsonProperty("CreatedTime")]
        public DateTime CreatedTime;
    }

    /// <summary>
    /// This class has no members, so Newtonsoft.Json's default settings ignore any properties
    /// inside the Items JSON object.
    /// </summary>
    public class Items
    {
    }
}
