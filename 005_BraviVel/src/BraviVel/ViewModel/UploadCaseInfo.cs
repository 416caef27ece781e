/*
 * Defines the JSON body for one uploaded case: UploadCaseInfo holds the case ID, name and creation
 * time plus arrays of persons, motor vehicles, things, scenes and videos, and each person,
 * vehicle, thing and scene carries its own image array. Every member is a public field whose
 * JsonProperty name matches the field name except VideoList.StoragePa, so Newtonsoft reads and
 * writes most of them under the same keys. Person images use PicutreList, which adds FileSize;
 * vehicles, things and scenes use PicutreList2, PicutreList3 and PicutreList4, which have only
 * ImageID, ImageSource and StoragePath.
 */
using Newtonsoft.Json;

namespace BraviVel.ViewModel
{
    public class UploadCaseInfo
    {
        /// <summary>
        /// Fields left unset stay null, and Newtonsoft writes a null field as a JSON null by
        /// default; an empty array is written as [].
        /// </summary>
        [JsonProperty("CaseID")]
        public string CaseID;

        [JsonProperty("CaseName")]
        public string CaseName;

        /// <summary>
        /// 创建时间格式yyyyMMddHHmmss
        /// </summary>
        [JsonProperty("CreateTime")]
        public string CreateTime;

        [JsonProperty("PersonList")]
        public PersonList[] PersonList;

        [JsonProperty("MotorVehicleList")]
        public MotorVehicleList[] MotorVehicleList;

        [JsonProperty("ThingList")]
        public ThingList[] ThingList;

        [JsonProperty("SceneList")]
        public SceneList[] SceneList;

        [JsonProperty("VideoList")]
        public VideoList[] VideoList;
    }

    /// <summary>
    /// 图片信息，原图或者标注图
    /// </summary>
    public class PicutreList
    {
        /// <summary>
        /// 图片唯一ID 
        /// </summary>
        [JsonProperty("ImageID")]
        public string ImageID;

        /// <summary>
        /// Image来源，原图，标注图 
        /// </summary>
        [JsonProperty("ImageSource")]
        public string ImageSource;

        /// <summary>
        /// 图片存储地址，不带根目录 
        /// </summary>
        [JsonProperty("StoragePath")]
        public string StoragePath;

        /// <summary>
        /// 文件大小，单位Kb
        /// </summary>
        [JsonProperty("FileSize")]
        public int FileSize;
    }

    /// <summary>
    /// One person in a case; GenderCode and IDType are plain strings holding labels such as those
    /// listed in their comments, not numeric codes.
    /// </summary>
    public class PersonList
    {
        /// <summary>
        /// 人员ID 
        /// </summary>
        [JsonProperty("PersonID")]
        public string PersonID;

        /// <summary>
        /// 姓名 
        /// </summary>
        [JsonProperty("Name")]
        public string Name;

        /// <summary>
        /// 曾用名 
        /// </summary>
        [JsonProperty("UsedName")]
        public string UsedName;

        /// <summary>
        /// 性别：男，女，性别不明 
        /// </summary>
        [JsonProperty("GenderCode")]
        public string GenderCode;

        /// <summary>
        /// 证件类型，身份证、居住证、军官证CN、护照PSD、港澳通行证、台胞证、回乡证、自定义 
        /// </summary>
        [JsonProperty("IDType")]
        public string IDType;

        /// <summary>
        /// 证件号码 
        /// </summary>
        [JsonProperty("IDNumber")]
        public string IDNumber;

        /// <summary>
        /// 图片，包括原图，标注图 
        /// </summary>
        [JsonProperty("PicutreList")]
        public PicutreList[] PicutreList;
    }

    /// <summary>
    /// Same three keys as PicutreList but no FileSize, so vehicle images go out without a size.
    /// </summary>
    public class PicutreList2
    {
        [JsonProperty("ImageID")]
        public string ImageID;

        [JsonProperty("ImageSource")]
        public string ImageSource;

        [JsonProperty("StoragePath")]
        public string StoragePath;
    }

    public class MotorVehicleList
    {
        /// <summary>
        /// 机动车ID 
        /// </summary>
        [JsonProperty("MotorVehicleID")]
        public string MotorVehicleID;

        /// <summary>
        /// 图片：原图，标注图 
        /// </summary>
        [JsonProperty("PicutreList")]
        public PicutreList2[] PicutreList;
    }

    /// <summary>
    /// Used for thing images; the same shape as PicutreList2.
    /// </summary>
    public class PicutreList3
    {
        [JsonProperty("ImageID")]
        public string ImageID;

        [JsonProperty("ImageSource")]
        public string ImageSource;

        [JsonProperty("StoragePath")]
        public string StoragePath;
    }

    public class ThingList
    {
        /// <summary>
        /// 物品ID 
        /// </summary>
        [JsonProperty("ThingID")]
        public string ThingID;

        /// <summary>
        /// 物品名称 
        /// </summary>
        [JsonProperty("Name")]
        public string Name;

        /// <summary>
        /// 图片：原图，标注图 
        /// </summary>
        [JsonProperty("PicutreList")]
        public PicutreList3[] PicutreList;
    }

    /// <summary>
    /// Used for scene images; the same shape as PicutreList2 and PicutreList3.
    /// </summary>
    public class PicutreList4
    {
        [JsonProperty("ImageID")]
        public string ImageID;

        [JsonProperty("ImageSource")]
        public string ImageSource;

        [JsonProperty("StoragePath")]
        public string StoragePath;
    }

    public class SceneList
    {
        /// <summary>
        /// 场景唯一ID 
        /// </summary>
        [JsonProperty("SceneID")]
        public string SceneID;

        /// <summary>
        /// 道路地形类型：坡路、普通、桥隧、广场、停车场、野外、其他 
        /// </summary>
        [JsonProperty("RoadTerrainType")]
        public string RoadTerrainType;

        /// <summary>
        /// 道路路面类型：柏油、水泥、砖路、石子、土路、其他 
        /// </summary>
        [JsonProperty("RoadSurfaceType")]
        public string RoadSurfaceType;

        /// <summary>
        /// Scene images are serialized as PicutreList4 entries under the key PicutreList.
        /// </summary>
        [JsonProperty("PicutreList")]
        public PicutreList4[] PicutreList;
    }

    /// <summary>
    /// One video of a case; its storage path is written and read under the key StoragePa, so a
    /// consumer must use that key rather than StoragePath.
    /// </summary>
    public class VideoList
    {
        /// <summary>
        /// 视频标题
        /// </summary>
        [JsonProperty("Title")]
        public string Title;

        /// <summary>
        /// 视频唯一ID 
        /// </summary>
        [JsonProperty("VideoID")]
        public string VideoID;

        /// <summary>
        /// 视频源文件地址 
        /// </summary>
        [JsonProperty("VideoSource")]
        public string VideoSource;

        /// <summary>
        /// 视频存储地址，不带根目录 
        /// </summary>
        [JsonProperty("StoragePa")]
        public string StoragePa;

        /// <summary>
        /// 文件大小，单位Kb
        /// </summary>
        [JsonProperty("FileSize")]
        public int FileSize;

        /// <summary>
        /// Newtonsoft runs this constructor before applying JSON values, so a Title in the input
        /// replaces the default, while a VideoList built in code keeps the default Title unless
        /// reassigned.
        /// </summary>
        public VideoList()
        {
            //设置默认为视频描述
            this.Title = "视频描述";
        }
    }
}
