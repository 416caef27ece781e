/*
 * Gives the application static, typed access to settings kept in one INI file, config.ini inside a
 * PVI folder under the user's local application data. The IniFile property builds a single
 * IniFiles instance on first use, and every getter and setter goes through it. Each setting is a
 * fixed key inside a section named by a ConfigSectionName member's ToString text, so
 * ConfigSectionName.FaceDetect reads from [FaceDetect]. Because IniFiles reads write a missing
 * key's default back, calling any getter also records that setting in the file.
 */
using System;
using System.IO;


namespace Soft.Configuration
{
    /// <summary>
    /// 配置分节名称枚举
    /// </summary>
    public enum ConfigSectionName
    {
        /// <summary>
        /// Members are used only through ToString as section names, so renaming one moves its
        /// settings to a different section; their numeric values play no part here.
        /// </summary>
        Global,
        /// <summary>
        /// 音视频分析平台
        /// </summary>
        APE,
        /// <summary>
        /// Central logSrv
        /// </summary>
        CLS,
        /// <summary>
        /// 内容分析服务器与应用层交互
        /// </summary>
        DORMEVAN,
        /// <summary>
        /// 播放器
        /// </summary>
        PEPlaye,
        /// <summary>
        /// 状态监控服务http
        /// </summary>
        ICP,
        /// <summary>
        /// 视频分析模块中包含的配置参数如下
        /// </summary>
        ViderAnalysis,
        /// <summary>
        /// 人脸检测模块中包含的配置参数如下
        /// </summary>
        FaceDetect,
        /// <summary>
        /// 图像匹配模块中包含的配置参数如下
        /// </summary>
        ImageMatch,
        /// <summary>
        /// 视频切分指纹模块中包含的配置参数如下
        /// </summary>
        VideoIndex
    }
    /// <summary>
    /// Every member is static; the class keeps no per-instance state.
    /// </summary>
    public class SoftConfiguration
    {
        /// <summary>
        /// Null until IniFile is first read; after that the same instance serves every call.
        /// </summary>
        private static IniFiles _iniFile = null;
        /// <summary>
        /// Starts as the bare file name and is replaced by the full path when IniFile first builds
        /// the instance.
        /// </summary>
        private static string _FullFileName = "config.ini";
        /// <summary>
        /// Starts as the folder name and is replaced by the full folder path in the same step.
        /// </summary>
        private static string _SoftAppDate = "PVI";

        /// <summary>
        /// For example, with local application data at &lt;LocalAppData&gt;, the file becomes
        /// &lt;LocalAppData&gt;\PVI\config.ini; both path fields are overwritten only in the branch
        /// that runs while _iniFile is null.
        /// </summary>
        public static IniFiles IniFile {
            get {

                if (_iniFile == null)
                {
                    _SoftAppDate = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _SoftAppDate);

                    _FullFileName = Path.Combine(_SoftAppDate, _FullFileName);

                    // The folder must exist before IniFiles creates config.ini in it, because
                    // File.WriteAllText does not create missing directories.
                    if (!Directory.Exists(_SoftAppDate))
                    {
                        Directory.CreateDirectory(_SoftAppDate);
                    }
                    // The path is already rooted, so the Path.Combine in IniFiles keeps it and
                    // ignores the assembly folder.
                    _iniFile = new IniFiles(_FullFileName);                    
                }
                return _iniFile;

            }
        }      
      

        #region 全局配置
       
        /// <summary>
        /// 拿到VSS分析服务的监听端口全局配置
        /// </summary>
        /// <returns></returns>
        public static int GetVSSListenerPort()
        {
            // On the first call with no entry, VSSListenerPort=7077 is written under [Global] and
            // 7077 is returned.
            return IniFile.ReadInteger(ConfigSectionName.Global.ToString(), "VSSListenerPort", 7077);
        }

        public static string GetVSSListenerIP()
        {
            // Returned as stored text, trimmed; no address check is made.
            return IniFile.ReadString(ConfigSectionName.Global.ToString(), "VSSListenerIP", "127.0.0.1");
        }

        /// <summary>
        /// 全局配置
        /// </summary>
        /// <returns></returns>
        public static string GetNetNamedPipeName()
        {
            string str = IniFile.ReadString(ConfigSectionName.Global.ToString(), "NamePipeName", "localhost/Soft_VSS_Summary");
            // A stored value of exactly localhost/Soft/VSS/Summary, compared case-sensitively, is
            // rewritten in the file to the underscore form and that form is returned; any other
            // value, including the default written on first read, comes back unchanged.
            if (str == "localhost/Soft/VSS/Summary")
            {
                IniFile.WriteString(ConfigSectionName.Global.ToString(), "NamePipeName","localhost/Soft_VSS_Summary");
                return "localhost/Soft_VSS_Summary";
            }
            else return str;
        }

        #endregion

        #region 音视频分识别配置

        /// <summary>
        /// 最大浏览器进程数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxBrowserProcessor()
        {
            // Parses by hand instead of through ReadInteger, with the same outcome: 3 is written
            // when the key is missing and returned when the stored text is not an integer.
            int num = 3;
            string str = IniFile.ReadString(ConfigSectionName.ViderAnalysis.ToString(), "MaxBrowserProcessor", num.ToString());
            int result = 0;
            if (!int.TryParse(str, out result))
            {
                return num;
            }
            return result;
        }
        public static void SetMaxBrowserProcessor(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.ViderAnalysis.ToString(), "MaxBrowserProcessor", value);
        }

        /// <summary>
        /// 最大浏览器线程数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxBrowserThreadsForOneProcessor()
        {
            // The key is MaxBrowserThreads, not the method's name; default 1 under
            // [ViderAnalysis].
            return IniFile.ReadInteger(ConfigSectionName.ViderAnalysis.ToString(), "MaxBrowserThreads", 1);
        }

        public static void SetMaxBrowserThreadsForOneProcessor(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.ViderAnalysis.ToString(), "MaxBrowserThreads", value);
        }

        /// <summary>
        /// 最大视频切分指纹进程数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxVideoIndexProcessors()
        {
            // Stored under [VideoIndex], not [ViderAnalysis] like the browser counts.
            return IniFile.ReadInteger(ConfigSectionName.VideoIndex.ToString(), "MaxVideoIndexProcessors", 1);
        }
        public static void SetMaxVideoIndexProcessors(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.VideoIndex.ToString(), "MaxVideoIndexProcessors", value);
        }

        /// <summary>
        /// 最大视频切分指纹线程数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxVideoIndexThreadsForOneProcessor()
        {
            // Default of 2 threads per process, under key MaxVideoIndexThreads.
            return IniFile.ReadInteger(ConfigSectionName.VideoIndex.ToString(), "MaxVideoIndexThreads", 2);
        }
        public static void SetMaxVideoIndexThreadsForOneProcessor(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.VideoIndex.ToString(), "MaxVideoIndexThreads", value);
        }

        /// <summary>
        /// 进程优先级
        /// </summary>
        public static void SetProcessPriorityClass(int value)
        {
            // Stored as a plain integer with no range check.
            IniFile.WriteInteger(ConfigSectionName.ViderAnalysis.ToString(), "ProcessPriorityClass", value);

        }
        public static int GetProcessPriorityClass()
        {
            // Default 0 when the key is missing or its text is not an integer.
            return IniFile.ReadInteger(ConfigSectionName.ViderAnalysis.ToString(), "ProcessPriorityClass", 0);
        }

        /// <summary>
        /// 获取导入最大进程个数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxImportProcessor()
        {
            // Key MaxImportProcessor in [ViderAnalysis], default 1.
            return IniFile.ReadInteger(ConfigSectionName.ViderAnalysis.ToString(), "MaxImportProcessor", 1);

        }
        public static void SetMaxImportProcessor(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.ViderAnalysis.ToString(), "MaxImportProcessor", value);

        }


        #endregion

        #region 人脸识别配置

        /// <summary>
        /// 获取人脸相似度最小阈值   当识别到人脸时,只有人脸相似度maxSimilarity大于SIMILARITYMINVAL才做识别结果记录,以提高效率和进度
        /// </summary>
        /// <returns></returns>
        public static int GetFaceSimilarityMinValue()
        {
            // Key SimilarityMinVal under [FaceDetect], default 0; it is read as an integer, so a
            // fractional value such as 0.8 in the file fails int.TryParse and yields 0.
            return IniFile.ReadInteger(ConfigSectionName.FaceDetect.ToString(), "SimilarityMinVal", 0);

        }
        public static void SetFaceSimilarityMinValue(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.FaceDetect.ToString(), "SimilarityMinVal", value);

        }

        /// <summary>
        /// 获取人脸特征库db路径
        /// </summary>
        /// <returns></returns>
        public static string  GetFaceDbPath()
        {
            // The default path is written into the file on first read, and later reads return
            // whatever is stored; nothing here checks that the path exists.
            return IniFile.ReadString(ConfigSectionName.FaceDetect.ToString(), "FaceDbPath", @"D:\FaceLibrary\FaceFeature.db");            
        }

        /// <summary>
        /// 获取最大人脸识别进程
        /// </summary>
        /// <returns></returns>
        public static int GetMaxFaceDectector()
        {            
            // Default 3, under the key spelled MaxFaceDectector, which must match the file exactly
            // apart from case.
            return IniFile.ReadInteger(ConfigSectionName.FaceDetect.ToString(), "MaxFaceDectector", 3);
        }


        /// <summary>
        /// 数据写入缓存数量
        /// </summary>
        /// <returns></returns>
        public static int GetDBWriteCacheSize()
        {            
            // Default 100 under [FaceDetect].
            return IniFile.ReadInteger(ConfigSectionName.FaceDetect.ToString(), "DBWriteCacheSize", 100);
        }

        /// <summary>
        /// Writes the same key that GetMaxRecordsToDisplay reads, where the default is 4.
        /// </summary>
        public static void SetMaxRecordsToDisplay(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.FaceDetect.ToString(), "MaxRecordsToDisplay", value);
        }

        /// <summary>
        /// 获取最大识别记录显示
        /// </summary>
        /// <returns></returns>
        public static int GetMaxRecordsToDisplay()
        {
            return IniFile.ReadInteger(ConfigSectionName.FaceDetect.ToString(), "MaxRecordsToDisplay", 4);
        }

        /// <summary>
        /// 获取人脸识别授权ip
        /// </summary>
        /// <returns></returns>
        public static string GetFaceAuthorityIP()
        {
            return IniFile.ReadString(ConfigSectionName.FaceDetect.ToString(), "FaceAuthorityIP", "127.0.0.1");
        }

        /// <summary>
        ///  获取人脸识别授权端口
        /// </summary>
        /// <returns></returns>
        public static int GetFaceAuthorityPort()
        {
            // Default port 22350; no range check, so any integer the file holds is returned.
            return IniFile.ReadInteger(ConfigSectionName.FaceDetect.ToString(), "FaceAuthorityPort", 22350);
        }

        /// <summary>
        /// 是否入库重复人脸数据
        /// </summary>
        /// <returns></returns>
        public static bool GetFaceIsInputDuplicate()
        {
            // Key InputDuplicate; True or False in any case parse, and any other text gives false.
            return IniFile.ReadBool(ConfigSectionName.FaceDetect.ToString(), "InputDuplicate", false);
        }

        #endregion


        #region 音视频分析服务(APE)


        /// <summary>
        /// 截图间隔时间(同一时间有多个台时只截一次）单位秒
        /// </summary>
        /// <returns></returns>
        public static int GetCombinePicTime()
        {
            // Default of 4 seconds under [APE].
            return IniFile.ReadInteger(ConfigSectionName.APE.ToString(), "CombinePicTime", 4);
        }

        /// <summary>
        /// RVL视频上传地址
        /// </summary>
        /// <returns></returns>
        public static string GetRVLUploadURL()
        {
            return IniFile.ReadString(ConfigSectionName.APE.ToString(), "RVLUploadURL", "");
        }
        public static void SetRVLUploadURL(string value)
        {
            // A null value removes RVLUploadURL from [APE] instead of storing it, through the null
            // handling in WriteString.
            IniFile.WriteString(ConfigSectionName.APE.ToString(), "RVLUploadURL", value);
        }

        /// <summary>
        /// 上传端口
        /// </summary>
        /// <returns></returns>
        public static int GetRVLUploadPort()
        {
            // Default 0 under [APE].
            return IniFile.ReadInteger(ConfigSectionName.APE.ToString(), "RVLUploadPort", 0);
        }
        public static void SetRVLUploadPort(int Port)
        {
            IniFile.WriteInteger(ConfigSectionName.APE.ToString(), "RVLUploadPort", Port);
        }

        /// <summary>
        /// 视频预览路径
        /// </summary>
        /// <returns></returns>
        public static string GetNPVPPath()
        {
            // The key is PVI_VP, not a name taken from the method.
            return IniFile.ReadString(ConfigSectionName.APE.ToString(), "PVI_VP", "");
        }
        public static void SetNPVPPath(string value)
        {
            IniFile.WriteString(ConfigSectionName.APE.ToString(), "PVI_VP", value);

        }
 



        /// <summary>
        /// 获取解码方式
        /// </summary>
        /// <returns></returns>
        public static int GetDecodeFlag()
        {
            // Returned as stored with default 0; no allowed set of values is enforced.
            return IniFile.ReadInteger(ConfigSectionName.APE.ToString(), "DecodeFlag", 0);
        }
        public static void SetDecodeFlag(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.APE.ToString(), "DecodeFlag", value);
        }


        /// <summary>
        /// 获取播放解码方式
        /// </summary>
        /// <returns></returns>
        public static int GetPlayDecodeFlag()
        {
            // A separate key from DecodeFlag, so the two values are stored independently.
            return IniFile.ReadInteger(ConfigSectionName.APE.ToString(), "PlayDecodeFlag", 0);
        }
        public static void SetPlayDecodeFlag(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.APE.ToString(), "PlayDecodeFlag", value);
        }

        public static void SetIsOpenAudio(bool value)
        {
            // WriteBool stores this as True or False.
            IniFile.WriteBool(ConfigSectionName.APE.ToString(), "IsOpenAudio", value);
        }

        public static bool GetIsOpenAudio()
        {
            return IniFile.ReadBool( ConfigSectionName.APE.ToString(),"IsOpenAudio", false);
        }


        public static void SetIsOpenPlayAudio(bool value)
        {
            IniFile.WriteBool(ConfigSectionName.APE.ToString(), "IsOpenPlayAudio", value);
        }

        public static bool GetIsOpenPlayAudio()
        {
            return IniFile.ReadBool(ConfigSectionName.APE.ToString(), "IsOpenPlayAudio",false);
        }
    

        public static void SetProcessDecoder(bool value)
        {
            // Stored under [Global], not [APE] like its neighbours in this region; the getter
            // reads the same section.
            IniFile.WriteBool(ConfigSectionName.Global.ToString(),"ProcessDecoder", value);
        }

        /// <summary>
        /// 解码进程
        /// </summary>
        /// <returns></returns>
        public static bool GetProcessDecoder()
        {
            return IniFile.ReadBool(ConfigSectionName.Global.ToString(),"ProcessDecoder", false);
        }
        #endregion


        #region 图像匹配管理器
        public static void SetImageMatchMaxThreadNum(int value)
        {
            // Key MaxThreadNum under [ImageMatch]; the getter defaults to 1.
            IniFile.WriteInteger(ConfigSectionName.ImageMatch.ToString(), "MaxThreadNum", value);
        }

        public static int GetImageMatchMaxThreadNum()
        {
            return IniFile.ReadInteger(ConfigSectionName.ImageMatch.ToString(), "MaxThreadNum", 1);
        }
        public static void SetImageMatchInflateFactor(double value)
        {
            IniFile.WriteDouble(ConfigSectionName.ImageMatch.ToString(), "InflateFactor", value);
        }

        public static double GetImageMatchInflateFactor()
        {
            // Default 0.3; under a culture with a decimal comma it is stored as 0,3, and
            // ReadDouble parses with that same culture.
            return IniFile.ReadDouble(ConfigSectionName.ImageMatch.ToString(), "InflateFactor", 0.3);
        }

        public static void SetImageMatchAuthorIp(string value)
        {
            // Key IP in [ImageMatch]; keys are scoped by section, so this entry is separate from
            // the IP under [Global].
            IniFile.WriteString(ConfigSectionName.ImageMatch.ToString(), "IP", value);
        }

        public static string GetImageMatchAuthorIp()
        {
            return IniFile.ReadString(ConfigSectionName.ImageMatch.ToString(), "IP", "127.0.0.1");
        }
        public static void SetImageMatchAuthorPort(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.ImageMatch.ToString(),"Port",value);
        }
        public static int GetImageMatchAuthorPort()
        {
            // Default 5678 under [ImageMatch].
            return IniFile.ReadInteger(ConfigSectionName.ImageMatch.ToString(), "Port", 5678);
        }
        #endregion

        #region 算法授权ip和端口
        public static void SetAlgAuthorIp(int value)
        {
            // Writes the [Global] IP entry that GetAlgAuthorIp reads back as text.
            IniFile.WriteInteger(ConfigSectionName.Global.ToString(), "IP", value);
        }

        public static string GetAlgAuthorIp()
        {
            return IniFile.ReadString(ConfigSectionName.Global.ToString(), "IP", "127.0.0.1");
        }

        public static void SetAlgAuthorPort(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.Global.ToString(), "Port", value);
        }
        public static int GetAlgAuthorPort()
        {
            // Default 5678, the same number as the ImageMatch port but a separate entry under
            // [Global].
            return IniFile.ReadInteger(ConfigSectionName.Global.ToString(), "Port", 5678);
        }
        #endregion


        #region 显卡显存带下
        public static void SetAmountOfVideoMemory(int value)
        {
            IniFile.WriteInteger(ConfigSectionName.Global.ToString(), "AmountOfVideoMemory", value);
        }

        public static int GetAmountOfVideoMemory()
        {
            // Default 8 under [Global]; no unit is applied to the value here.
            return IniFile.ReadInteger(ConfigSectionName.Global.ToString(), "AmountOfVideoMemory", 8);
        }
        #endregion
    }
}
