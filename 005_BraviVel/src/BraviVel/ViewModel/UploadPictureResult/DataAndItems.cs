/*
 * Defines Newtonsoft.Json targets for a picture record. Data maps each JSON property by the name
 * given in its attribute, and Items has no members. Fields typed object take whatever JSON value
 * arrives, such as a string, a number or null, so a caller has to check the runtime type before
 * using them. Fields typed DateTime, int or double need a JSON value that converts to that type.
 */
using Newtonsoft.Json;

namespace BraviVel.ViewModel.UploadPictureResult
{
    public class Data
    {
        /// <summary>
        /// Typed object, so this may hold a string, a number or null depending on the reply.
        /// </summary>
        [JsonProperty("CaseId")]
        public object CaseId;

        [JsonProperty("ParentId")]
        public string ParentId;

        [JsonProperty("DeviceCode")]
        public object DeviceCode;

        [JsonProperty("ImgId")]
        public object ImgId;

        [JsonProperty("ThumbnailUrl")]
        public string ThumbnailUrl;

        [JsonProperty("SavePath")]
        public string SavePath;

        [JsonProperty("ThumbnailSavePath")]
        public string ThumbnailSavePath;

        [JsonProperty("ResHashcode")]
        public object ResHashcode;

        /// <summary>
        /// DateTime is not nullable, so a JSON null here fails deserialization, while a missing
        /// property leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("ShootTime")]
        public System.DateTime ShootTime;

        [JsonProperty("Keywords")]
        public object Keywords;

        [JsonProperty("Summary")]
        public object Summary;

        [JsonProperty("Keymans")]
        public object Keymans;

        /// <summary>
        /// Both coordinates default to 0 when absent, so a real 0 cannot be told apart from a
        /// missing value.
        /// </summary>
        [JsonProperty("ShootPlaceLongitude")]
        public double ShootPlaceLongitude;

        [JsonProperty("ShootPlaceLatitude")]
        public double ShootPlaceLatitude;

        [JsonProperty("ShootDirHorizontal")]
        public int ShootDirHorizontal;

        [JsonProperty("ShootDirVertical")]
        public int ShootDirVertical;

        [JsonProperty("SecrecyCode")]
        public string SecrecyCode;

        [JsonProperty("PixelWidth")]
        public int PixelWidth;

        [JsonProperty("PixelHeight")]
        public int PixelHeight;

        [JsonProperty("DPIHorizontal")]
        public int DPIHorizontal;

        [JsonProperty("DPIVertical")]
        public int DPIVertical;

        [JsonProperty("CameraMaker")]
        public object CameraMaker;

        [JsonProperty("CameraModel")]
        public object CameraModel;

        [JsonProperty("CameraFStop")]
        public int CameraFStop;

        [JsonProperty("CameraISO")]
        public int CameraISO;

        [JsonProperty("CameraFocal")]
        public int CameraFocal;

        [JsonProperty("Picker")]
        public object Picker;

        [JsonProperty("PickerOrgName")]
        public object PickerOrgName;

        [JsonProperty("PickerIdCardCategory")]
        public string PickerIdCardCategory;

        [JsonProperty("PickerIdCardNo")]
        public object PickerIdCardNo;

        [JsonProperty("StoragePerson")]
        public object StoragePerson;

        [JsonProperty("StorageOrgName")]
        public object StorageOrgName;

        [JsonProperty("StoragePersonIdCardCategory")]
        public string StoragePersonIdCardCategory;

        [JsonProperty("StoragePersonIdCardNo")]
        public object StoragePersonIdCardNo;

        /// <summary>
        /// This is the only JSON name here that starts with a lowercase letter.
        /// </summary>
        [JsonProperty("isValid")]
        public bool IsValid;

        [JsonProperty("PictureNum")]
        public object PictureNum;

        [JsonProperty("PictureName")]
        public object PictureName;

        [JsonProperty("ParentName")]
        public object ParentName;

        [JsonProperty("ResSource")]
        public string ResSource;

        [JsonProperty("RelatedCategory")]
        public object RelatedCategory;

        [JsonProperty("FileFormat")]
        public string FileFormat;

        /// <summary>
        /// The number and its text form arrive as separate properties, and the text form may be of
        /// any JSON type.
        /// </summary>
        [JsonProperty("Quality")]
        public int Quality;

        [JsonProperty("QualityStr")]
        public object QualityStr;

        /// <summary>
        /// Like ShootTime, this and CollectTime fail deserialization on a JSON null.
        /// </summary>
        [JsonProperty("StorageTime")]
        public System.DateTime StorageTime;

        [JsonProperty("IsProcessed")]
        public bool IsProcessed;

        [JsonProperty("FileSizeStr")]
        public string FileSizeStr;

        [JsonProperty("CreateTimeStr")]
        public string CreateTimeStr;

        [JsonProperty("IsCollect")]
        public object IsCollect;

        [JsonProperty("CollectTime")]
        public System.DateTime CollectTime;

        [JsonProperty("ShootPlaceZipcode")]
        public string ShootPlaceZipcode;

        [JsonProperty("ShootPlaceAddress")]
        public string ShootPlaceAddress;

        [JsonProperty("ShootPlace")]
        public object ShootPlace;

        [JsonProperty("CaseName")]
        public object CaseName;

        [JsonProperty("Creator")]
        public string Creator;

        [JsonProperty("DbSource")]
        public string DbSource;

        [JsonProperty("PictureId")]
        public string PictureId;

        [JsonProperty("SaveUrl")]
        public string SaveUrl;

        [JsonProperty("ThumbnailSaveUrl")]
        public string ThumbnailSaveUrl;

        [JsonProperty("FileName")]
        public string FileName;

        /// <summary>
        /// A size above int.MaxValue, about 2 GB, does not fit this field and fails conversion.
        /// </summary>
        [JsonProperty("FileSize")]
        public int FileSize;

        [JsonProperty("CreateTime")]
        public System.DateTime CreateTime;
    }
    /// <summary>
    /// Has no fields, so with default settings any properties sent under this type are ignored.
    /// </summary>
    public class Items
    { 
    }
}
